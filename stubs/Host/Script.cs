// Stand-in for the CAD host's script engine (SpaceClaim.Api.V22.Unsupported.ScriptEnvironment),
// written from the add-in's calls only. The host runs Python scripts against its own API; the
// stand-in performs the host script functions that the add-in's command strings name, on the
// model of the active window, and answers false for anything else.
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Unsupported
{
    public class ScriptEnvironment
    {
        static ScriptEnvironment instance;

        public static ScriptEnvironment GetOrCreate(bool newEnvironment)
        {
            if (newEnvironment || instance == null)
                instance = new ScriptEnvironment();
            return instance;
        }

        /// <summary>The script lines run so far.</summary>
        public List<string> History { get; } = new List<string>();

        public bool RunCommand(string command)
        {
            bool ok = true;
            foreach (string line in command.Split(new[] { '\r', '\n' }, StringSplitOptions.RemoveEmptyEntries))
            {
                string l = line.Trim();
                if (l.Length == 0 || l.StartsWith("#"))
                    continue;
                History.Add(l);
                ok &= Run(l);
            }
            return ok;
        }

        static bool Run(string line)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return false;
            Document doc = window.Document;
            if (line.Contains("Layers.DeleteEmpties()"))
            {
                var used = new HashSet<Layer>();
                foreach (Part p in ScriptFunctions.PartsInUse(doc.MainPart))
                {
                    foreach (DesignBody b in p.bodies.Where(x => !x.IsDeleted))
                        used.Add(b.Layer);
                    // curves and notes lie on the part or on its datum planes
                    foreach (var a in p.annotations.Concat(p.annotations.OfType<DatumPlane>().SelectMany(d => d.Annotations)).Where(x => !x.IsDeleted))
                        if (a is DesignCurve c) used.Add(c.Layer);
                        else if (a is Note n) used.Add(n.Layer);
                }
                foreach (Layer layer in doc.layers.ToList())
                    if (!used.Contains(layer) && layer != doc.DefaultLayer)
                        layer.Delete();
                return true;
            }
            if (line.Contains("ComponentHelper.FlattenAssembly("))
            {
                ScriptFunctions.FlattenAssembly(doc.MainPart);
                return true;
            }
            if (line.Contains("ComponentHelper.DeleteEmptyComponents("))
            {
                ScriptFunctions.DeleteEmptyComponents(doc.MainPart);
                return true;
            }
            if (line.Contains("FixExtraEdges.FindAndFix()"))
                return true;
            if (line.Contains("SketchPlane.ActivateDatum("))
                return window.ActiveContext.ActivePart?.Master.DatumPlanes.Count > 0;
            if (line.StartsWith("datumToActivate = "))
                return window.ActiveContext.ActivePart?.Master.DatumPlanes.Count > 0;
            if (line.Contains("ConvertToFaces()") && line.EndsWith(".SetActive()"))
                return ScriptFunctions.SelectFaces(window, line);
            return false;
        }
    }
}
