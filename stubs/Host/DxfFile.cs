// Part of the host stand-in: Window.Export to DXF (ASCII, R12 entities) and reading such a file
// back. What the window shows (body edges, design curves, notes) is projected on its view plane;
// each entity goes on the layer of the object it comes from.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Text;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22
{
    static class DxfFile
    {
        static readonly CultureInfo C = CultureInfo.InvariantCulture;

        class Entity
        {
            public string Kind, Layer, Text;
            public Point A, B;
            public double Radius;
        }

        public static void Write(Window window, WindowExportFormat format, string path)
        {
            Matrix view = window.Projection;
            var entities = new List<Entity>();
            var layers = new List<Layer>();
            void Use(Layer l)
            {
                if (l != null && !layers.Contains(l))
                    layers.Add(l);
            }

            void AddCurve(ITrimmedCurve curve, List<Point> polyline, Layer layer)
            {
                Use(layer);
                string name = layer?.Name ?? "0";
                if (curve.Geometry is Circle c && Math.Abs(curve.Bounds.Span - 2 * Math.PI) < 1e-9 && (view * c.Frame.DirZ).IsParallel(Direction.DirZ))
                {
                    entities.Add(new Entity { Kind = "CIRCLE", Layer = name, A = Flat(view * c.Frame.Origin), Radius = c.Radius });
                    return;
                }
                for (int i = 1; i < polyline.Count; i++)
                {
                    Point a = Flat(view * polyline[i - 1]), b = Flat(view * polyline[i]);
                    if ((a - b).Magnitude < 1e-9)
                        continue;
                    if (entities.Any(e => e.Kind == "LINE" && ((e.A == a && e.B == b) || (e.A == b && e.B == a))))
                        continue;
                    entities.Add(new Entity { Kind = "LINE", Layer = name, A = a, B = b });
                }
            }

            if (window.Scene is Part part)
            {
                foreach (IDesignBody body in new[] { (IDocObject)part }.Concat(part.GetDescendants<IDocObject>()).OfType<IDesignBody>())
                {
                    if (!body.IsVisible(null))
                        continue;
                    IEnumerable<Edge> edges = body.Shape.Edges;
                    // a flat export keeps the outline seen from above: the edges of the top face
                    if (format == WindowExportFormat.DxfFlat)
                    {
                        Face top = body.Shape.faceList.Where(f => f.Geometry is Plane).OrderByDescending(f => (view * SheetMetalMath.OutwardNormal(f)).Z).ThenByDescending(f => f.Area).FirstOrDefault();
                        if (top != null)
                            edges = top.Edges;
                    }
                    foreach (Edge e in edges)
                        AddCurve(e, e.Points, body.Layer);
                }
                foreach (IDesignCurve curve in part.GetDescendants<IDesignCurve>())
                {
                    ITrimmedCurve s = curve.Shape;
                    AddCurve(s, Polyline(s), curve.Layer);
                }
                foreach (Part p in new[] { part }.Concat(part.GetDescendants<IPart>().Select(x => x.Master)))
                    foreach (DatumPlane d in p.annotations.OfType<DatumPlane>())
                        foreach (Note n in d.Annotations.OfType<Note>())
                        {
                            Use(n.Layer);
                            entities.Add(new Entity { Kind = "TEXT", Layer = n.Layer?.Name ?? "0", A = Flat(view * n.Position), Radius = n.Height, Text = n.Text });
                        }
            }
            else if (window.Scene is DrawingSheet sheet)
            {
                foreach (Note n in sheet.Notes)
                    entities.Add(new Entity { Kind = "TEXT", Layer = "0", A = n.Position, Radius = n.Height, Text = n.Text });
            }

            var sb = new StringBuilder();
            void G(int code, object value) => sb.Append(code).Append('\n').Append(Convert.ToString(value, C)).Append('\n');
            G(0, "SECTION"); G(2, "TABLES"); G(0, "TABLE"); G(2, "LAYER"); G(70, layers.Count);
            foreach (Layer l in layers)
            {
                G(0, "LAYER"); G(2, l.Name); G(70, 0); G(62, Aci(l.Color)); G(6, "CONTINUOUS");
            }
            G(0, "ENDTAB"); G(0, "ENDSEC");
            G(0, "SECTION"); G(2, "ENTITIES");
            // a TEXT holds one line: a note of several lines gives one TEXT per line, each below the last
            entities = entities.SelectMany(e => e.Kind != "TEXT" ? new[] { e } : e.Text.Split(new[] { "\r\n", "\n" }, StringSplitOptions.None)
                .Select((line, i) => new Entity { Kind = e.Kind, Layer = e.Layer, A = e.A - Vector.Create(0, i * e.Radius * 1.5, 0), Radius = e.Radius, Text = line })).ToList();
            foreach (Entity e in entities)
            {
                G(0, e.Kind); G(8, e.Layer);
                G(10, e.A.X); G(20, e.A.Y); G(30, 0.0);
                if (e.Kind == "LINE")
                {
                    G(11, e.B.X); G(21, e.B.Y); G(31, 0.0);
                }
                else if (e.Kind == "CIRCLE")
                    G(40, e.Radius);
                else
                {
                    G(40, e.Radius); G(1, e.Text);
                }
            }
            G(0, "ENDSEC"); G(0, "EOF");
            File.WriteAllText(path, sb.ToString());
        }

        static Point Flat(Point p) => Point.Create(p.X, p.Y, 0);

        static List<Point> Polyline(ITrimmedCurve c)
        {
            int n = c.Geometry is Line ? 1 : 32;
            return Enumerable.Range(0, n + 1).Select(i => c.Geometry.Evaluate(c.Bounds.Start + c.Bounds.Span * i / n).Point).ToList();
        }

        /// <summary>The nearest colour of the basic AutoCAD palette (1-9).</summary>
        static int Aci(Color c)
        {
            var palette = new[] { Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.White, Color.Gray, Color.LightGray };
            int best = 7; double bd = double.MaxValue;
            for (int i = 0; i < palette.Length; i++)
            {
                double d = Math.Pow(c.R - palette[i].R, 2) + Math.Pow(c.G - palette[i].G, 2) + Math.Pow(c.B - palette[i].B, 2);
                if (d < bd)
                {
                    bd = d; best = i + 1;
                }
            }
            return best;
        }

        static Color FromAci(int i)
        {
            var palette = new[] { Color.Red, Color.Yellow, Color.Lime, Color.Cyan, Color.Blue, Color.Magenta, Color.White, Color.Gray, Color.LightGray };
            return i >= 1 && i <= palette.Length ? palette[i - 1] : Color.Black;
        }

        /// <summary>Reads the layers, lines, circles and texts of a DXF file into a document, on
        /// a datum plane of its main part.</summary>
        public static void Read(Document doc, string path)
        {
            string[] lines = File.ReadAllLines(path);
            var pairs = new List<Tuple<int, string>>();
            for (int i = 0; i + 1 < lines.Length; i += 2)
                pairs.Add(Tuple.Create(int.Parse(lines[i].Trim(), C), lines[i + 1].Trim()));
            DatumPlane plane = DatumPlane.Create(doc.MainPart, "DXF", Plane.PlaneXY);
            for (int i = 0; i < pairs.Count; i++)
            {
                if (pairs[i].Item1 != 0)
                    continue;
                string kind = pairs[i].Item2;
                var g = new Dictionary<int, string>();
                for (int j = i + 1; j < pairs.Count && pairs[j].Item1 != 0; j++)
                    g[pairs[j].Item1] = pairs[j].Item2;
                double D(int code) => g.ContainsKey(code) ? double.Parse(g[code], C) : 0;
                if (kind == "LAYER" && g.ContainsKey(2))
                {
                    if (doc.GetLayer(g[2]) == null)
                        Layer.Create(doc, g[2], FromAci((int)D(62)));
                    continue;
                }
                Layer layer = g.ContainsKey(8) ? doc.GetLayer(g[8]) ?? Layer.Create(doc, g[8], Color.Black) : doc.DefaultLayer;
                if (kind == "LINE")
                {
                    var c = DesignCurve.Create(plane, CurveSegment.Create(Point.Create(D(10), D(20), D(30)), Point.Create(D(11), D(21), D(31))));
                    c.Layer = layer;
                }
                else if (kind == "CIRCLE")
                {
                    var c = DesignCurve.Create(plane, CurveSegment.Create(Circle.Create(Frame.Create(Point.Create(D(10), D(20), D(30))), D(40))));
                    c.Layer = layer;
                }
                else if (kind == "TEXT")
                {
                    var n = Note.Create(plane, PointUV.Create(D(10), D(20)), LocationPoint.BottomLeft, D(40), g.ContainsKey(1) ? g[1] : "");
                    n.Layer = layer;
                }
            }
        }
    }
}
