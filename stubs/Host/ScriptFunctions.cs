// Part of the host stand-in: the host script functions that the add-in's script strings call,
// performed on the model.
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Unsupported
{
    static class ScriptFunctions
    {
        /// <summary>Puts every part with bodies directly under the root, keeping placements.</summary>
        public static void FlattenAssembly(Part root)
        {
            bool changed = true;
            while (changed)
            {
                changed = false;
                foreach (Component c in root.components.Where(x => !x.IsDeleted).ToList())
                {
                    Part t = c.Template;
                    var subs = t.components.Where(x => !x.IsDeleted).ToList();
                    if (subs.Count == 0)
                        continue;
                    changed = true;
                    foreach (Component s in subs)
                        Component.Create(root, s.Template).Placement = c.Placement * s.Placement;
                    if (t.bodies.Any(b => !b.IsDeleted))
                    {
                        Part keep = Part.Create(root.Document, t.Name);
                        foreach (DesignBody b in t.bodies.Where(x => !x.IsDeleted))
                            DesignBody.Create(keep, b.Name, b.Shape.Copy()).Layer = b.Layer;
                        Component.Create(root, keep).Placement = c.Placement;
                    }
                    c.Delete();
                }
            }
        }

        /// <summary>The root part and the parts its components use, at any depth (a part whose
        /// components were all deleted is no longer in the design).</summary>
        public static IEnumerable<Part> PartsInUse(Part root) =>
            new[] { root }.Concat(root.components.Where(c => !c.IsDeleted).SelectMany(c => PartsInUse(c.Template))).Distinct();

        static bool HasBodies(Part p) => p.bodies.Any(b => !b.IsDeleted) || p.components.Any(c => !c.IsDeleted && HasBodies(c.Template));

        public static void DeleteEmptyComponents(Part root)
        {
            foreach (Component c in root.components.Where(x => !x.IsDeleted).ToList())
            {
                if (!HasBodies(c.Template))
                    c.Delete();
                else
                    DeleteEmptyComponents(c.Template);
            }
        }

        /// <summary>Selection.Create(...SingleSelection).ConvertToFaces() then FilterMaxArea()
        /// and/or Head/GetTangentChain(), made the active selection.</summary>
        public static bool SelectFaces(Window window, string line)
        {
            IDocObject single = window.ActiveContext.SingleSelection;
            if (single == null)
                return false;
            List<IDesignFace> faces = single is IDesignFace f ? new List<IDesignFace> { f }
                : single.GetAncestor<IDesignBody>()?.Faces.ToList() ?? new List<IDesignFace>();
            if (faces.Count == 0)
                return false;
            if (line.Contains("FilterMaxArea()"))
            {
                double max = faces.Max(x => x.Area);
                faces = faces.Where(x => x.Area >= max - 1e-12).ToList();
            }
            if (line.Contains("GetTangentChain()"))
            {
                IDesignFace head = faces[0];
                IDesignBody body = head.Parent;
                var chain = Face.GetTangentChain(head.Master.Shape);
                faces = body.Faces.Where(x => chain.Contains(x.Master.Shape)).ToList();
            }
            window.ActiveContext.Selection = faces.Cast<IDocObject>().ToList();
            return true;
        }
    }
}
