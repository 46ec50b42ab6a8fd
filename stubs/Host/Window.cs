// Stand-in for the CAD host's windows, selection, tools and export (SpaceClaim.Api.V22), written
// from the add-in's calls only. A window shows a part (or drawing sheet) of a document; its
// context holds the active part and the selection; Export writes a real file.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22
{
    public enum InteractionMode
    {
        Solid,
        Design,
        Section
    }

    public enum WindowExportFormat
    {
        Dxf = 0,
        // The flat pattern's outline only.
        DxfFlat = 1,
        // No format chosen: what the add-in keeps when its export dialog is cancelled.
        None = 2
    }

    /// <summary>The active part and selection of a window.</summary>
    public class SelectionContext
    {
        internal SelectionContext(Window window)
        {
            this.window = window;
        }

        readonly Window window;
        List<IDocObject> selection = new List<IDocObject>();

        /// <summary>The part the window shows (its scene), as the root of its occurrences; for a
        /// drawing sheet, its document's main part.</summary>
        public IPart ActivePart => window.Scene as Part ?? window.Document.MainPart;

        public ICollection<IDocObject> Selection
        {
            get
            {
                selection.RemoveAll(o => ((IDeletable)o).IsDeleted);
                return selection.ToList();
            }
            set => selection = value?.Distinct().ToList() ?? new List<IDocObject>();
        }

        public IDocObject SingleSelection
        {
            get
            {
                var s = Selection;
                return s.Count == 1 ? s.First() : null;
            }
            set => Selection = value == null ? null : new[] { value };
        }

        public ICollection<T> GetSelection<T>() where T : class, IDocObject => Selection.OfType<T>().ToList();

        internal readonly Dictionary<IDocObject, Point> pickPoints = new Dictionary<IDocObject, Point>();

        /// <summary>Where the selected object was picked: the point of the pick, else its centre.</summary>
        public Point? GetSelectionPoint(IDocObject obj)
        {
            if (pickPoints.TryGetValue(obj, out Point picked))
                return picked;
            if (obj is IDesignFace f)
                return f.Shape.Geometry.Evaluate(f.Shape.BoxUV.Center).Point;
            if (obj is IDesignEdge e)
                return e.Shape.Geometry.Evaluate(e.Shape.Bounds.Mid).Point;
            return null;
        }
    }

    /// <summary>The units a window shows values in: lengths in millimetres.</summary>
    public class WindowUnits
    {
        public LengthUnit Length { get; } = new LengthUnit();
        public AreaUnit Area { get; } = new AreaUnit();
    }

    public class AreaUnit
    {
        /// <summary>A model area (square metres) as the user reads it.</summary>
        public string Format(double squareMetres) => (squareMetres * 1e6).ToString("0.###", System.Globalization.CultureInfo.CurrentCulture) + "mm²";
    }

    public class LengthUnit
    {
        static readonly System.Globalization.CultureInfo C = System.Globalization.CultureInfo.CurrentCulture;

        /// <summary>A model length (metres) as the user reads it.</summary>
        public string Format(double metres) => (metres * 1000).ToString("0.###", C) + "mm";

        public bool TryParse(string text, out double metres)
        {
            bool ok = double.TryParse(text.Trim().Replace("mm", ""), System.Globalization.NumberStyles.Float, C, out double mm);
            metres = mm / 1000;
            return ok;
        }
    }

    public class Window
    {
        static readonly List<Window> windows = new List<Window>();

        Window(DocObject scene)
        {
            Scene = scene;
            ActiveContext = new SelectionContext(this);
        }

        public static Window ActiveWindow { get; set; }
        public static ICollection<Window> AllWindows => windows.ToList();

        /// <summary>Opens a window on a part; it becomes the active window when asked.</summary>
        public static Window Create(Part scene, bool makeActive) => Open(scene, makeActive);

        public static Window Create(DrawingSheet scene, bool makeActive) => Open(scene, makeActive);

        public static Window Create(Part scene) => Open(scene, true);

        public static Window Create(DrawingSheet scene) => Open(scene, true);

        static Window Open(DocObject scene, bool makeActive)
        {
            var w = new Window(scene);
            windows.Add(w);
            if (makeActive || ActiveWindow == null)
                ActiveWindow = w;
            return w;
        }

        public static ICollection<Window> GetWindows(Document doc) => windows.Where(w => w.Document == doc).ToList();

        public DocObject Scene { get; }
        public Document Document => Scene.Document;
        public SelectionContext ActiveContext { get; }
        public InteractionMode InteractionMode { get; set; } = InteractionMode.Solid;
        public Tool ActiveTool { get; private set; }
        public bool IsClosed { get; private set; }

        /// <summary>The view's orientation and placement: maps world to view coordinates.</summary>
        public Matrix Projection { get; private set; } = Matrix.Identity;
        public double ViewScale { get; private set; } = 1;
        public WindowUnits Units { get; } = new WindowUnits();

        /// <summary>Looks at the frame's XY plane, its Z towards the viewer.</summary>
        public void SetProjection(Frame frame, double scale)
        {
            Projection = Matrix.CreateMapping(frame).Inverse;
            ViewScale = scale;
        }

        public void ZoomExtents()
        {
        }

        public void SetTool(Tool tool)
        {
            ActiveTool?.Enable(false);
            ActiveTool = tool;
            tool?.Start(this);
        }

        public void Close()
        {
            if (IsClosed)
                return;
            IsClosed = true;
            ActiveTool?.Enable(false);
            windows.Remove(this);
            if (ActiveWindow == this)
                ActiveWindow = windows.LastOrDefault();
        }

        /// <summary>Writes what the window shows to a file; a name without the format's
        /// extension gets it.</summary>
        public void Export(WindowExportFormat format, string path)
        {
            if (!path.EndsWith(".dxf", StringComparison.OrdinalIgnoreCase))
                path += ".dxf";
            DxfFile.Write(this, format, path);
        }
    }
}
