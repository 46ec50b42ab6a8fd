// Stand-in for the CAD host's profiles and body construction (SpaceClaim.Api.V22.Modeler),
// written from the add-in's calls only: closed planar profiles, extruded or swept into bodies
// whose faces are planar polygons (cylindrical sides are faceted).
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.Api.V22.Modeler
{
    /// <summary>A closed planar boundary made of curves.</summary>
    public class Profile
    {
        public Profile(Plane plane, IList<ITrimmedCurve> boundary)
        {
            Plane = plane; Boundary = boundary.ToList();
        }

        public Plane Plane { get; }
        public IList<ITrimmedCurve> Boundary { get; }
    }

    public class RectangleProfile : Profile
    {
        public RectangleProfile(Plane plane, double width, double length, PointUV center, double angle)
            : base(plane, Corners(plane, width, length, center, angle))
        {
        }

        static IList<ITrimmedCurve> Corners(Plane plane, double w, double l, PointUV c, double angle)
        {
            var uv = new[] { (-w / 2, -l / 2), (w / 2, -l / 2), (w / 2, l / 2), (-w / 2, l / 2) };
            double cos = Math.Cos(angle), sin = Math.Sin(angle);
            var pts = uv.Select(p => plane.Evaluate(PointUV.Create(c.U + p.Item1 * cos - p.Item2 * sin, c.V + p.Item1 * sin + p.Item2 * cos)).Point).ToList();
            return Enumerable.Range(0, 4).Select(i => (ITrimmedCurve)CurveSegment.Create(pts[i], pts[(i + 1) % 4])).ToList();
        }
    }

    public partial class Body
    {
        /// <summary>Extrudes a profile along its plane's normal: each outer loop (a loop no other
        /// loop encloses) is a solid of its own, the loops it encloses its holes.</summary>
        public static Body ExtrudeProfile(Profile profile, double height)
        {
            var faces = new List<Face>();
            foreach (var region in BodyBuilder.Regions(BodyBuilder.Loops(profile.Boundary), profile.Plane))
                faces.AddRange(BodyBuilder.Prism(region, profile.Plane.Frame.DirZ * height).faceList);
            return new Body(faces);
        }

        /// <summary>Sweeps a profile along a path: one prism per straight stretch of the path.</summary>
        public static Body SweepProfile(Profile profile, IList<ITrimmedCurve> path)
        {
            var loops = BodyBuilder.Loops(profile.Boundary);
            var faces = new List<Face>();
            Vector offset = Vector.Zero;
            foreach (ITrimmedCurve segment in path)
            {
                Vector along = segment.EndPoint - segment.StartPoint;
                var moved = loops.Select(l => l.Select(e => e.Select(p => p + offset).ToList()).ToList()).ToList();
                faces.AddRange(BodyBuilder.Prism(moved, along).faceList);
                offset += along;
            }
            return new Body(faces).Copy();
        }

        /// <summary>A sheet body on a surface; an empty box means the whole surface.</summary>
        public static Body CreateSurfaceBody(Surface surface, BoxUV box)
        {
            if (surface is Sphere s)
                return BodyBuilder.Sphere(s);
            throw new NotSupportedException("Surface bodies are made on spheres only.");
        }
    }

    /// <summary>Builds bodies from polygon loops.</summary>
    static class BodyBuilder
    {
        const int ArcSegments = 16;

        /// <summary>Tessellates curves and chains them into closed loops; each loop is a list of
        /// edges, each edge a polyline. Arcs keep one edge each.</summary>
        public static List<List<List<Point>>> Loops(IList<ITrimmedCurve> curves)
        {
            var pieces = curves.Select(c => Polyline(c)).ToList();
            var loops = new List<List<List<Point>>>();
            while (pieces.Count > 0)
            {
                var loop = new List<List<Point>> { pieces[0] };
                pieces.RemoveAt(0);
                bool grown = true;
                while (grown && !(loop.Last().Last() == loop[0][0]))
                {
                    grown = false;
                    for (int i = 0; i < pieces.Count; i++)
                    {
                        Point end = loop.Last().Last();
                        if (pieces[i][0] == end)
                        {
                            loop.Add(pieces[i]);
                        }
                        else if (pieces[i].Last() == end)
                        {
                            var r = pieces[i].ToList(); r.Reverse(); loop.Add(r);
                        }
                        else
                            continue;
                        pieces.RemoveAt(i);
                        grown = true;
                        break;
                    }
                }
                loops.Add(loop);
            }
            return loops;
        }

        /// <summary>Groups the loops of a plane into regions: an outer loop followed by the loops it
        /// encloses. A loop is a hole only when another loop encloses it.</summary>
        public static List<List<List<List<Point>>>> Regions(List<List<List<Point>>> loops, Plane plane)
        {
            bool Inside(List<List<Point>> inner, List<List<Point>> outer) => inner != outer && Encloses(Flatten(outer), inner[0][0], plane);
            return loops.Where(l => !loops.Any(o => Inside(l, o))).Select(o => new[] { o }.Concat(loops.Where(h => Inside(h, o))).ToList()).ToList();
        }

        /// <summary>Whether a point of the plane lies inside a polygon: a ray from it along U
        /// crosses the polygon's sides an odd number of times.</summary>
        static bool Encloses(List<Point> poly, Point p, Plane plane)
        {
            PointUV o = plane.ProjectPoint(p).Param;
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                PointUV a = plane.ProjectPoint(poly[i]).Param, b = plane.ProjectPoint(poly[j]).Param;
                if ((a.V > o.V) != (b.V > o.V) && o.U < a.U + (o.V - a.V) * (b.U - a.U) / (b.V - a.V))
                    inside = !inside;
            }
            return inside;
        }

        public static List<Point> Polyline(ITrimmedCurve c)
        {
            if (c.Geometry is Line)
                return new List<Point> { c.StartPoint, c.EndPoint };
            int n = Math.Max(2, (int)Math.Ceiling(ArcSegments * c.Bounds.Span / (2 * Math.PI)));
            return Enumerable.Range(0, n + 1).Select(i => c.Geometry.Evaluate(c.Bounds.Start + c.Bounds.Span * i / n).Point).ToList();
        }

        static Curve CurveOf(List<Point> pts)
        {
            if (pts.Count == 2)
                return Line.CreateThroughPoints(pts[0], pts[1]);
            // an arc: circle through three of its points
            Point a = pts[0], b = pts[pts.Count / 2], c = pts[pts.Count - 1] == a ? pts[pts.Count / 4] : pts[pts.Count - 1];
            Vector ab = b - a, ac = c - a;
            Vector n = Vector.Cross(ab, ac);
            Vector toCenter = (Vector.Cross(n, ab) * (ac * ac) + Vector.Cross(ac, n) * (ab * ab)) / (2 * (n * n));
            Point center = a + toCenter;
            Vector x = a - center;
            return Circle.Create(Frame.Create(center, x.Direction, Vector.Cross(n, x).Direction), x.Magnitude);
        }

        static Interval BoundsOf(Curve curve, List<Point> pts)
        {
            if (curve is Line l)
                return Interval.Create(0, (pts.Last() - pts[0]).Magnitude);
            double span = 0;
            for (int i = 1; i < pts.Count; i++)
            {
                Vector u = pts[i - 1] - ((Circle)curve).Frame.Origin, v = pts[i] - ((Circle)curve).Frame.Origin;
                span += Math.Atan2(Vector.Cross(u, v).Magnitude, u * v);
            }
            return Interval.Create(0, span);
        }

        internal static Edge MakeEdge(List<Point> pts)
        {
            Curve c = CurveOf(pts);
            return new Edge(c, BoundsOf(c, pts), pts);
        }

        static Loop MakeLoop(IEnumerable<List<Point>> edges, bool outer) =>
            new Loop(edges.Select(e => new Fin(MakeEdge(e), false)).ToList(), outer);

        static List<Point> Flatten(List<List<Point>> loop)
        {
            var pts = new List<Point>();
            foreach (var e in loop)
                pts.AddRange(e.Take(e.Count - 1));
            return pts;
        }

        /// <summary>A prism: the loops (the largest is the outer one) swept by a vector.</summary>
        public static Body Prism(List<List<List<Point>>> loops, Vector along)
        {
            // orient: outer loop's area vector along the sweep, holes against it
            var ordered = loops.OrderByDescending(l => MeshMath.AreaVector(Flatten(l)).Magnitude).ToList();
            var oriented = new List<List<List<Point>>>();
            for (int i = 0; i < ordered.Count; i++)
            {
                var l = ordered[i];
                bool alongSweep = MeshMath.AreaVector(Flatten(l)) * along > 0;
                if (alongSweep != (i == 0))
                    l = Reverse(l);
                oriented.Add(l);
            }
            var faces = new List<Face>();
            // bottom: normal against the sweep; top: normal along it
            var bottom = oriented.Select(Reverse).ToList();
            var top = oriented.Select(l => l.Select(e => e.Select(p => p + along).ToList()).ToList()).ToList();
            faces.Add(PlanarFace(bottom));
            faces.Add(PlanarFace(top));
            foreach (var loop in oriented)
            {
                foreach (var e in loop)
                {
                    var e2 = e.Select(p => p + along).ToList();
                    var facets = new List<List<Point>>();
                    for (int i = 1; i < e.Count; i++)
                        facets.Add(new List<Point> { e[i - 1], e[i], e2[i], e2[i - 1] });
                    Curve c = CurveOf(e);
                    Surface s;
                    if (c is Line line)
                    {
                        Vector normal = Vector.Cross(e[1] - e[0], along);
                        s = Plane.Create(Frame.Create(e[0], line.Direction, Vector.Cross(normal, line.Direction.UnitVector).Direction));
                    }
                    else
                    {
                        Circle circle = (Circle)c;
                        s = Cylinder.Create(Frame.Create(circle.Frame.Origin, circle.Frame.DirX, Vector.Cross(along, circle.Frame.DirX.UnitVector).Direction), circle.Radius);
                    }
                    var side = new List<List<Point>> { e.ToList(), new List<Point> { e.Last(), e2.Last() }, Enumerable.Reverse(e2).ToList(), new List<Point> { e2[0], e[0] } };
                    faces.Add(new Face(s, new List<Loop> { MakeLoop(side, true) }, facets));
                }
            }
            return new Body(faces);
        }

        static List<List<Point>> Reverse(List<List<Point>> loop) =>
            Enumerable.Reverse(loop).Select(e => Enumerable.Reverse(e).ToList()).ToList();

        /// <summary>A planar face from oriented loops (outer first).</summary>
        public static Face PlanarFace(List<List<List<Point>>> loops)
        {
            var outer = Flatten(loops[0]);
            Vector n = MeshMath.AreaVector(outer);
            Vector x = outer[1] - outer[0];
            Plane plane = Plane.Create(Frame.Create(outer[0], x.Direction, Vector.Cross(n, x).Direction));
            var facets = loops.Select(Flatten).ToList();
            return new Face(plane, loops.Select((l, i) => MakeLoop(l, i == 0)).ToList(), facets);
        }

        public static Body Sphere(Sphere s)
        {
            int nu = 16, nv = 8;
            var facets = new List<List<Point>>();
            Point P(int i, int j) => s.Evaluate(PointUV.Create(2 * Math.PI * i / nu, -Math.PI / 2 + Math.PI * j / nv)).Point;
            for (int i = 0; i < nu; i++)
                for (int j = 0; j < nv; j++)
                {
                    var quad = new List<Point> { P(i, j), P(i + 1, j), P(i + 1, j + 1), P(i, j + 1) };
                    facets.Add(quad.Distinct().ToList());
                }
            return new Body(new List<Face> { new Face(s, new List<Loop>(), facets) });
        }
    }
}
