// Part of the host stand-in: boolean and face operations on bodies, done plainly on the bodies'
// planar facets. Unite and Subtract run a BSP-tree CSG on closed polyhedra; Imprint splits a
// body's facets by another body's inside and outside; Fuse keeps the facets of both bodies, split
// by each other's inside and outside (the tool's facets lying on the body's once). The resulting
// polygons are then made into faces again: vertices are merged, T-junctions removed, and the
// polygons grouped per source face (one face per connected piece), whose boundaries become loops
// of edges shared with the faces next to them.
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.Api.V22.Modeler
{
    public enum RepairAction
    {
        None, Delete
    }

    public partial class Body
    {
        /// <summary>
        /// Unite and Subtract here clip the bodies' planar facets against each other with a BSP
        /// tree, so a curved face comes back as polygons that keep only a reference to their source
        /// surface, unlike SpaceClaim, whose modeler combines the exact surfaces.
        /// </summary>
        public void Unite(ICollection<Body> tools) => Replace(Csg.Combine(this, tools, false));
        public void Subtract(ICollection<Body> tools) => Replace(Csg.Combine(this, tools, true));
        public void Fuse(ICollection<Body> tools) => Fuse(tools, false, null);
        /// <summary>Merges the tools into this body: every face of both is kept, split where the
        /// other's boundary crosses it, and the tool's faces lying on this body's own are kept
        /// once. Coincident bodies give one closed manifold piece; bodies that partly overlap
        /// give a non-manifold body (faces inside the other are kept).</summary>
        public void Fuse(ICollection<Body> tools, bool keepTools, object tracker) => Replace(Csg.Merge(this, tools));
        /// <summary>Splits this body's faces where the tool's boundary crosses them.</summary>
        public void Imprint(Body tool) => Replace(Csg.Imprint(this, tool));

        /// <summary>The pieces that hang together through edges shared by exactly two faces.</summary>
        public ICollection<Body> SeparateNonManifold()
        {
            var pieces = new List<Body>();
            var seen = new HashSet<Face>();
            foreach (Face f in faceList)
            {
                if (!seen.Add(f))
                    continue;
                var piece = new List<Face> { f };
                for (int i = 0; i < piece.Count; i++)
                    foreach (Edge e in piece[i].Edges.Where(x => x.faces.Count == 2))
                        foreach (Face g in e.faces)
                            if (seen.Add(g))
                                piece.Add(g);
                pieces.Add(new Body(CopyFaces(piece, p => p, null)));
            }
            return pieces;
        }

        /// <summary>Moves the faces along their outward normals; the faces around them follow.</summary>
        public void OffsetFaces(ICollection<Face> faces, double distance)
        {
            var moved = faces.Distinct().ToList();
            var shifts = new List<Tuple<Point, Vector>>();
            foreach (Face f in moved)
            {
                Vector n = f.Facets.Aggregate(Vector.Zero, (a, poly) => a + MeshMath.AreaVector(poly)).Direction.UnitVector * distance;
                foreach (Point p in f.Facets.SelectMany(x => x).Distinct())
                {
                    int i = shifts.FindIndex(s => s.Item1 == p);
                    if (i < 0)
                        shifts.Add(Tuple.Create(p, n));
                    else
                        shifts[i] = Tuple.Create(p, shifts[i].Item2 + n);
                }
            }
            Point Map(Point p)
            {
                var s = shifts.FirstOrDefault(x => x.Item1 == p);
                return s == null ? p : p + s.Item2;
            }
            Replace(CopyFaces(faceList, Map, f => moved.Contains(f)));
        }

        public void DeleteFaces(ICollection<Face> faces, RepairAction repair)
        {
            Replace(faceList.Where(f => !faces.Contains(f)).ToList());
        }

        /// <summary>Copies of the faces with their points mapped; edges are made again from their
        /// points. Faces for which moved answers true have their plane moved with them.</summary>
        static List<Face> CopyFaces(IEnumerable<Face> faces, Func<Point, Point> map, Func<Face, bool> moved)
        {
            var edgeMap = new Dictionary<Edge, Edge>();
            Edge MapEdge(Edge e)
            {
                if (!edgeMap.TryGetValue(e, out Edge c))
                    edgeMap[e] = c = BodyBuilder.MakeEdge(e.Points.Select(map).ToList());
                return c;
            }
            return faces.Select(f =>
            {
                Surface s = f.Geometry;
                if (moved != null && moved(f) && s is Plane pl)
                    s = Plane.Create(Frame.Create(map(f.Facets[0][0]) + (pl.Frame.Origin - f.Facets[0][0]), pl.Frame.DirX, pl.Frame.DirY));
                return new Face(s, f.loopList.Select(l => new Loop(l.Fins.Select(fin => new Fin(MapEdge(fin.Edge), fin.IsReversed)).ToList(), l.IsOuter)).ToList(),
                    f.Facets.Select(poly => poly.Select(map).ToList()).ToList());
            }).ToList();
        }

        /// <summary>Gives the body new faces in place (for the operations above).</summary>
        internal void Replace(List<Face> faces)
        {
            faceList = faces;
            Rebuild();
            Changed();
        }
    }

    /// <summary>The plain CSG behind the operations above.</summary>
    static class Csg
    {
        const double Eps = 1e-9;
        const double Snap = Accuracy.LinearResolution;

        /// <summary>A convex planar polygon, its plane, and the face it comes from: the key of the
        /// face it will belong to (source face, turned over, inside mark).</summary>
        internal class Poly
        {
            public List<Point> P;
            public Vector N;
            public double W;
            public Tuple<Face, bool, int> Key;

            public Poly(List<Point> p, Vector n, double w, Tuple<Face, bool, int> key)
            {
                P = p; N = n; W = w; Key = key;
            }

            public void Flip()
            {
                P.Reverse();
                N = -N; W = -W;
                Key = Tuple.Create(Key.Item1, !Key.Item2, Key.Item3);
            }
        }

        class Node
        {
            Vector n; double w; bool hasPlane;
            Node front, back;
            List<Poly> polys = new List<Poly>();

            public Node(List<Poly> ps)
            {
                Build(ps);
            }

            public void Invert()
            {
                foreach (Poly p in polys)
                    p.Flip();
                n = -n; w = -w;
                front?.Invert();
                back?.Invert();
                var t = front; front = back; back = t;
            }

            public List<Poly> Clip(List<Poly> ps)
            {
                if (!hasPlane)
                    return ps.ToList();
                var f = new List<Poly>();
                var b = new List<Poly>();
                foreach (Poly p in ps)
                    Split(p, f, b, f, b);
                if (front != null)
                    f = front.Clip(f);
                b = back != null ? back.Clip(b) : new List<Poly>();
                f.AddRange(b);
                return f;
            }

            /// <summary>Sorts polygons into those inside the solid and those outside; polygons on
            /// the solid's boundary facing its way count as outside (or, if asked, as inside).</summary>
            public void Partition(List<Poly> ps, List<Poly> inside, List<Poly> outside, bool onAsInside = false)
            {
                if (!hasPlane)
                {
                    outside.AddRange(ps);
                    return;
                }
                var f = new List<Poly>();
                var b = new List<Poly>();
                foreach (Poly p in ps)
                    Split(p, onAsInside ? b : f, b, f, b);
                if (front != null)
                    front.Partition(f, inside, outside, onAsInside);
                else
                    outside.AddRange(f);
                if (back != null)
                    back.Partition(b, inside, outside, onAsInside);
                else
                    inside.AddRange(b);
            }

            public void ClipTo(Node other)
            {
                polys = other.Clip(polys);
                front?.ClipTo(other);
                back?.ClipTo(other);
            }

            public List<Poly> All()
            {
                var all = polys.ToList();
                if (front != null)
                    all.AddRange(front.All());
                if (back != null)
                    all.AddRange(back.All());
                return all;
            }

            public void Build(List<Poly> ps)
            {
                if (ps.Count == 0)
                    return;
                if (!hasPlane)
                {
                    n = ps[0].N; w = ps[0].W; hasPlane = true;
                }
                var f = new List<Poly>();
                var b = new List<Poly>();
                foreach (Poly p in ps)
                    Split(p, polys, polys, f, b);
                if (f.Count > 0)
                    (front = front ?? new Node(new List<Poly>())).Build(f);
                if (b.Count > 0)
                    (back = back ?? new Node(new List<Poly>())).Build(b);
            }

            void Split(Poly p, List<Poly> coFront, List<Poly> coBack, List<Poly> f, List<Poly> b)
            {
                const int On = 0, Front = 1, Back = 2, Spanning = 3;
                int all = 0;
                var types = new int[p.P.Count];
                for (int i = 0; i < p.P.Count; i++)
                {
                    double t = p.P[i].Vector * n - w;
                    types[i] = t < -Eps ? Back : t > Eps ? Front : On;
                    all |= types[i];
                }
                if (all == On)
                    (p.N * n > 0 ? coFront : coBack).Add(p);
                else if (all == Front)
                    f.Add(p);
                else if (all == Back)
                    b.Add(p);
                else
                {
                    var fp = new List<Point>();
                    var bp = new List<Point>();
                    for (int i = 0; i < p.P.Count; i++)
                    {
                        int j = (i + 1) % p.P.Count;
                        Point vi = p.P[i], vj = p.P[j];
                        if (types[i] != Back)
                            fp.Add(vi);
                        if (types[i] != Front)
                            bp.Add(vi);
                        if ((types[i] | types[j]) == Spanning)
                        {
                            double t = (w - vi.Vector * n) / ((vj - vi) * n);
                            Point v = vi + (vj - vi) * t;
                            fp.Add(v);
                            bp.Add(v);
                        }
                    }
                    if (fp.Count >= 3)
                        f.Add(new Poly(fp, p.N, p.W, p.Key));
                    if (bp.Count >= 3)
                        b.Add(new Poly(bp, p.N, p.W, p.Key));
                }
            }
        }

        /// <summary>The body united with (or less) each tool in turn, as new faces.</summary>
        public static List<Face> Combine(Body body, ICollection<Body> tools, bool subtract)
        {
            List<Poly> result = PolysOf(body, 0);
            foreach (Body tool in tools)
            {
                var a = new Node(result);
                var b = new Node(PolysOf(tool, 0));
                if (subtract)
                    a.Invert();
                a.ClipTo(b);
                b.ClipTo(a);
                b.Invert();
                b.ClipTo(a);
                b.Invert();
                a.Build(b.All());
                if (subtract)
                    a.Invert();
                result = a.All();
            }
            return ToFaces(result);
        }

        /// <summary>The faces of the body and of each tool in turn, split where the other's
        /// boundary crosses them (pieces inside the other become faces of their own); tool faces
        /// lying on the body's boundary are dropped.</summary>
        public static List<Face> Merge(Body body, ICollection<Body> tools)
        {
            List<Poly> result = PolysOf(body, 0);
            foreach (Body tool in tools)
            {
                var inA = new List<Poly>();
                var outA = new List<Poly>();
                var inB = new List<Poly>();
                var outB = new List<Poly>();
                var onA = new List<Poly>();
                var kept = new List<Poly>();
                new Node(PolysOf(tool, 0)).Partition(result, inA, outA);
                var a = new Node(result.Select(p => new Poly(p.P.ToList(), p.N, p.W, p.Key)).ToList());
                a.Partition(PolysOf(tool, 0), inB, outB);
                a.Partition(outB, onA, kept, true);
                foreach (Poly p in inA.Concat(inB))
                    p.Key = Tuple.Create(p.Key.Item1, p.Key.Item2, 1);
                result = outA.Concat(inA).Concat(kept).Concat(inB).ToList();
            }
            return ToFaces(result);
        }

        public static List<Face> Imprint(Body body, Body tool)
        {
            var inside = new List<Poly>();
            var outside = new List<Poly>();
            new Node(PolysOf(tool, 0)).Partition(PolysOf(body, 0), inside, outside);
            foreach (Poly p in inside)
                p.Key = Tuple.Create(p.Key.Item1, p.Key.Item2, 1);
            return ToFaces(outside.Concat(inside).ToList());
        }

        /// <summary>The body's facets as convex polygons.</summary>
        static List<Poly> PolysOf(Body body, int mark)
        {
            var polys = new List<Poly>();
            foreach (Face f in body.faceList)
            {
                var key = Tuple.Create(f, false, mark);
                foreach (var piece in ConvexPieces(f))
                {
                    Vector a = MeshMath.AreaVector(piece);
                    if (a.Magnitude < 1e-20)
                        continue;
                    Vector n = a.Direction.UnitVector;
                    double w = piece.Aggregate(Vector.Zero, (s, p) => s + p.Vector) / piece.Count * n;
                    polys.Add(new Poly(piece, n, w, key));
                }
            }
            return polys;
        }

        static IEnumerable<List<Point>> ConvexPieces(Face f)
        {
            if (!(f.Geometry is Plane))
                return f.Facets.SelectMany(p => IsConvex(p, MeshMath.AreaVector(p)) ? new List<List<Point>> { p.ToList() } : Triangulate(p, new List<List<Point>>()));
            // a planar face: its facets are outer polygons, and holes turned the other way
            Vector n = f.Facets.Aggregate(Vector.Zero, (s, p) => s + MeshMath.AreaVector(p));
            var outers = f.Facets.Where(p => MeshMath.AreaVector(p) * n > 0).ToList();
            var holes = f.Facets.Where(p => MeshMath.AreaVector(p) * n <= 0).ToList();
            var pieces = new List<List<Point>>();
            foreach (var outer in outers)
            {
                var mine = holes.Where(h => Inside(h[0], outer, n)).ToList();
                if (mine.Count == 0 && IsConvex(outer, n))
                    pieces.Add(outer.ToList());
                else
                    pieces.AddRange(Triangulate(outer, mine));
            }
            return pieces;
        }

        static bool IsConvex(List<Point> p, Vector n)
        {
            for (int i = 0; i < p.Count; i++)
            {
                Point a = p[i], b = p[(i + 1) % p.Count], c = p[(i + 2) % p.Count];
                if (Vector.Cross(b - a, c - b) * n < -1e-20)
                    return false;
            }
            return true;
        }

        /// <summary>2D coordinates of points on a plane of normal n.</summary>
        static Func<Point, double[]> Flat(Vector n)
        {
            Direction z = n.Direction;
            Vector u = z.ArbitraryPerpendicular.UnitVector, v = Vector.Cross(z.UnitVector, u);
            return p => new[] { p.Vector * u, p.Vector * v };
        }

        static bool Inside(Point q, List<Point> poly, Vector n)
        {
            var flat = Flat(n);
            double[] t = flat(q);
            bool inside = false;
            for (int i = 0, j = poly.Count - 1; i < poly.Count; j = i++)
            {
                double[] a = flat(poly[i]), b = flat(poly[j]);
                if ((a[1] > t[1]) != (b[1] > t[1]) && t[0] < (b[0] - a[0]) * (t[1] - a[1]) / (b[1] - a[1]) + a[0])
                    inside = !inside;
            }
            return inside;
        }

        /// <summary>Ear-clipping triangulation of a polygon with holes (holes are first joined to
        /// the outline by a bridge to a vertex they can see).</summary>
        static List<List<Point>> Triangulate(List<Point> outer, List<List<Point>> holes)
        {
            Vector n = MeshMath.AreaVector(outer);
            var flat = Flat(n);
            var ring = outer.ToList();
            foreach (var hole in holes.OrderByDescending(h => h.Max(p => flat(p)[0])))
            {
                int m = Enumerable.Range(0, hole.Count).OrderByDescending(i => flat(hole[i])[0]).First();
                var others = holes.Where(h => h != hole).ToList();
                int best = -1;
                foreach (int i in Enumerable.Range(0, ring.Count).OrderBy(i => (ring[i] - hole[m]).Magnitude))
                {
                    if (Sees(hole[m], ring[i], ring, flat) && Sees(hole[m], ring[i], hole, flat) && others.All(h => Sees(hole[m], ring[i], h, flat)))
                    {
                        best = i;
                        break;
                    }
                }
                if (best < 0)
                    best = Enumerable.Range(0, ring.Count).OrderBy(i => (ring[i] - hole[m]).Magnitude).First();
                var joined = ring.Take(best + 1).ToList();
                for (int k = 0; k <= hole.Count; k++)
                    joined.Add(hole[(m + k) % hole.Count]);
                joined.AddRange(ring.Skip(best));
                ring = joined;
            }
            var tris = new List<List<Point>>();
            var idx = Enumerable.Range(0, ring.Count).ToList();
            var pts = ring.Select(p => flat(p)).ToList();
            int guard = 0;
            while (idx.Count > 3 && guard++ < 10000)
            {
                bool cut = false;
                for (int k = 0; k < idx.Count && !cut; k++)
                {
                    int a = idx[(k + idx.Count - 1) % idx.Count], b = idx[k], c = idx[(k + 1) % idx.Count];
                    double cross = Cross(pts[a], pts[b], pts[c]);
                    if (cross <= 1e-20)
                        continue;
                    bool empty = true;
                    foreach (int q in idx)
                    {
                        if (q == a || q == b || q == c || ring[q] == ring[a] || ring[q] == ring[b] || ring[q] == ring[c])
                            continue;
                        if (Cross(pts[a], pts[b], pts[q]) >= 0 && Cross(pts[b], pts[c], pts[q]) >= 0 && Cross(pts[c], pts[a], pts[q]) >= 0)
                        {
                            empty = false;
                            break;
                        }
                    }
                    if (!empty)
                        continue;
                    tris.Add(new List<Point> { ring[a], ring[b], ring[c] });
                    idx.RemoveAt(k);
                    cut = true;
                }
                if (!cut)
                {
                    // only flat corners left: drop one
                    int k = Enumerable.Range(0, idx.Count).OrderBy(i => Math.Abs(Cross(pts[idx[(i + idx.Count - 1) % idx.Count]], pts[idx[i]], pts[idx[(i + 1) % idx.Count]]))).First();
                    idx.RemoveAt(k);
                }
            }
            if (idx.Count == 3 && Cross(pts[idx[0]], pts[idx[1]], pts[idx[2]]) > 1e-20)
                tris.Add(idx.Select(i => ring[i]).ToList());
            return tris;
        }

        static double Cross(double[] a, double[] b, double[] c) => (b[0] - a[0]) * (c[1] - a[1]) - (b[1] - a[1]) * (c[0] - a[0]);

        /// <summary>Whether the segment from p to q crosses no edge of the polygon.</summary>
        static bool Sees(Point p, Point q, List<Point> poly, Func<Point, double[]> flat)
        {
            double[] a = flat(p), b = flat(q);
            for (int i = 0; i < poly.Count; i++)
            {
                Point c3 = poly[i], d3 = poly[(i + 1) % poly.Count];
                if (c3 == p || c3 == q || d3 == p || d3 == q)
                    continue;
                double[] c = flat(c3), d = flat(d3);
                if (Cross(a, b, c) * Cross(a, b, d) < 0 && Cross(c, d, a) * Cross(c, d, b) < 0)
                    return false;
            }
            return true;
        }

        /// <summary>Merges nearby vertices: a grid of cells with the neighbouring cells looked at.</summary>
        class VertexPool
        {
            public readonly List<Point> Points = new List<Point>();
            readonly Dictionary<Tuple<long, long, long>, List<int>> cells = new Dictionary<Tuple<long, long, long>, List<int>>();
            const double Cell = 1e-6;

            static long C(double x) => (long)Math.Floor(x / Cell);

            public int Add(Point p)
            {
                long x = C(p.X), y = C(p.Y), z = C(p.Z);
                for (long i = x - 1; i <= x + 1; i++)
                    for (long j = y - 1; j <= y + 1; j++)
                        for (long k = z - 1; k <= z + 1; k++)
                            if (cells.TryGetValue(Tuple.Create(i, j, k), out List<int> list))
                                foreach (int v in list)
                                    if ((Points[v] - p).Magnitude <= Snap)
                                        return v;
                Points.Add(p);
                var key = Tuple.Create(x, y, z);
                if (!cells.TryGetValue(key, out List<int> own))
                    cells[key] = own = new List<int>();
                own.Add(Points.Count - 1);
                return Points.Count - 1;
            }
        }

        /// <summary>Faces from polygons: one per connected piece of polygons with the same key.</summary>
        static List<Face> ToFaces(List<Poly> input)
        {
            // shared vertices
            var pool = new VertexPool();
            var polys = new List<List<int>>();
            var keys = new List<Tuple<Face, bool, int>>();
            foreach (Poly p in input)
            {
                var ids = new List<int>();
                foreach (Point q in p.P)
                {
                    int id = pool.Add(q);
                    if (ids.Count == 0 || ids[ids.Count - 1] != id)
                        ids.Add(id);
                }
                while (ids.Count > 1 && ids[0] == ids[ids.Count - 1])
                    ids.RemoveAt(ids.Count - 1);
                if (ids.Count < 3 || MeshMath.AreaVector(ids.Select(i => pool.Points[i]).ToList()).Magnitude < 1e-18)
                    continue;
                polys.Add(ids);
                keys.Add(p.Key);
            }
            var pts = pool.Points;

            // no T-junctions: a vertex lying on a polygon's side becomes a vertex of that polygon
            var byX = Enumerable.Range(0, pts.Count).OrderBy(i => pts[i].X).ToList();
            var xs = byX.Select(i => pts[i].X).ToList();
            for (int pi = 0; pi < polys.Count; pi++)
            {
                var ids = polys[pi];
                var fixedIds = new List<int>();
                for (int k = 0; k < ids.Count; k++)
                {
                    int a = ids[k], b = ids[(k + 1) % ids.Count];
                    fixedIds.Add(a);
                    Vector ab = pts[b] - pts[a];
                    double len2 = ab * ab;
                    double lo = Math.Min(pts[a].X, pts[b].X) - Snap, hi = Math.Max(pts[a].X, pts[b].X) + Snap;
                    int start = xs.BinarySearch(lo);
                    if (start < 0)
                        start = ~start;
                    var on = new List<Tuple<double, int>>();
                    for (int s = start; s < xs.Count && xs[s] <= hi; s++)
                    {
                        int v = byX[s];
                        if (v == a || v == b)
                            continue;
                        double t = (pts[v] - pts[a]) * ab / len2;
                        if (t <= 0 || t >= 1)
                            continue;
                        if ((pts[a] + ab * t - pts[v]).Magnitude <= Snap)
                            on.Add(Tuple.Create(t, v));
                    }
                    fixedIds.AddRange(on.OrderBy(x => x.Item1).Select(x => x.Item2));
                }
                polys[pi] = fixedIds;
            }

            // sides of polygons, and pieces of polygons with the same key joined by sides
            var sides = new Dictionary<Tuple<int, int>, List<int>>();
            for (int pi = 0; pi < polys.Count; pi++)
                foreach (var s in Sides(polys[pi]))
                {
                    if (!sides.TryGetValue(s, out List<int> list))
                        sides[s] = list = new List<int>();
                    list.Add(pi);
                }
            var group = Enumerable.Range(0, polys.Count).ToArray();
            int Find(int i)
            {
                while (group[i] != i)
                    i = group[i] = group[group[i]];
                return i;
            }
            for (int pi = 0; pi < polys.Count; pi++)
                foreach (var s in Sides(polys[pi]))
                    if (sides.TryGetValue(Tuple.Create(s.Item2, s.Item1), out List<int> twins))
                        foreach (int pj in twins.Where(pj => keys[pj].Equals(keys[pi])))
                            group[Find(pi)] = Find(pj);
            var groups = Enumerable.Range(0, polys.Count).GroupBy(Find).Select(g => g.ToList()).ToList();
            var groupOf = new int[polys.Count];
            for (int g = 0; g < groups.Count; g++)
                foreach (int pi in groups[g])
                    groupOf[pi] = g;

            // the piece on the other side of a side (-1: none); where several pieces meet there
            // (a non-manifold edge), a number for that set of pieces
            var sets = new Dictionary<string, int>();
            int Across(IEnumerable<int> others)
            {
                var gs = others.Distinct().OrderBy(x => x).ToList();
                if (gs.Count < 2)
                    return gs.Count == 0 ? -1 : gs[0];
                string key = string.Join(",", gs);
                if (!sets.TryGetValue(key, out int id))
                    sets[key] = id = groups.Count + sets.Count;
                return id;
            }

            var faces = new List<Face>();
            for (int g = 0; g < groups.Count; g++)
            {
                // boundary sides, each with the piece on its other side
                var boundary = new List<Tuple<int, int, int>>();
                foreach (int pi in groups[g])
                    foreach (var s in Sides(polys[pi]))
                    {
                        sides.TryGetValue(Tuple.Create(s.Item2, s.Item1), out List<int> twins);
                        twins = twins ?? new List<int>();
                        if (twins.Any(pj => groupOf[pj] == g))
                            continue;
                        boundary.Add(Tuple.Create(s.Item1, s.Item2, Across(twins.Select(pj => groupOf[pj]))));
                    }
                var key = keys[groups[g][0]];
                Surface surface = key.Item1.Geometry;
                if (key.Item2 && surface is Plane plane)
                    surface = Plane.Create(Frame.Create(plane.Frame.Origin, plane.Frame.DirX, -plane.Frame.DirY));
                var loops = Chain(boundary).Select(l => Runs(l, pts)).ToList();
                Vector normal = surface is Plane pl2 ? pl2.Frame.DirZ.UnitVector : Vector.Zero;
                int outer = Enumerable.Range(0, loops.Count)
                    .OrderByDescending(i => MeshMath.AreaVector(loops[i].SelectMany(r => r.Take(r.Count - 1)).ToList()) * normal).FirstOrDefault();
                var faceLoops = loops.Select((l, i) => new Loop(l.Select(r => new Fin(BodyBuilder.MakeEdge(r), false)).ToList(), i == outer))
                    .OrderBy(l => l.IsOuter ? 0 : 1).ToList();
                var facets = groups[g].Select(pi => polys[pi].Select(i => pts[i]).ToList()).ToList();
                faces.Add(new Face(surface, faceLoops, facets));
            }
            return faces;
        }

        static IEnumerable<Tuple<int, int>> Sides(List<int> poly)
        {
            for (int k = 0; k < poly.Count; k++)
                yield return Tuple.Create(poly[k], poly[(k + 1) % poly.Count]);
        }

        /// <summary>Boundary sides chained into closed loops.</summary>
        static List<List<Tuple<int, int, int>>> Chain(List<Tuple<int, int, int>> sides)
        {
            var loops = new List<List<Tuple<int, int, int>>>();
            var unused = sides.ToList();
            while (unused.Count > 0)
            {
                var loop = new List<Tuple<int, int, int>> { unused[0] };
                unused.RemoveAt(0);
                while (loop[loop.Count - 1].Item2 != loop[0].Item1)
                {
                    int i = unused.FindIndex(s => s.Item1 == loop[loop.Count - 1].Item2);
                    if (i < 0)
                        break;
                    loop.Add(unused[i]);
                    unused.RemoveAt(i);
                }
                loops.Add(loop);
            }
            return loops;
        }

        /// <summary>A loop cut into edges where the face on the other side changes (and, on a free
        /// boundary, at every corner). Each edge is its run of points; a straight run keeps its two
        /// ends, a loop that is one edge starts at its lowest vertex, so that the face on the other
        /// side makes the same edge.</summary>
        static List<List<Point>> Runs(List<Tuple<int, int, int>> loop, List<Point> pts)
        {
            int n = loop.Count;
            bool Corner(int k)
            {
                var prev = loop[(k + n - 1) % n];
                Vector u = pts[prev.Item2] - pts[prev.Item1], v = pts[loop[k].Item2] - pts[loop[k].Item1];
                return Vector.Cross(u, v).Magnitude > 1e-9 * u.Magnitude * v.Magnitude;
            }
            var breaks = Enumerable.Range(0, n).Where(k => loop[k].Item3 != loop[(k + n - 1) % n].Item3 || (loop[k].Item3 < 0 && Corner(k))).ToList();
            var runs = new List<List<int>>();
            if (breaks.Count == 0)
            {
                int first = Enumerable.Range(0, n).OrderBy(k => loop[k].Item1).First();
                var ids = Enumerable.Range(0, n + 1).Select(k => loop[(first + k) % n].Item1).ToList();
                runs.Add(ids);
            }
            else
            {
                for (int b = 0; b < breaks.Count; b++)
                {
                    int from = breaks[b], to = b + 1 < breaks.Count ? breaks[b + 1] : breaks[0] + n;
                    var ids = Enumerable.Range(from, to - from).Select(k => loop[k % n].Item1).ToList();
                    ids.Add(loop[(to - 1) % n].Item2);
                    runs.Add(ids);
                }
            }
            return runs.Select(ids =>
            {
                var run = ids.Select(i => pts[i]).ToList();
                bool closed = ids[0] == ids[ids.Count - 1];
                if (!closed && run.Count > 2)
                {
                    Vector d = run[run.Count - 1] - run[0];
                    if (run.All(p => Vector.Cross(p - run[0], d).Magnitude <= Snap * d.Magnitude))
                        run = new List<Point> { run[0], run[run.Count - 1] };
                }
                return run;
            }).ToList();
        }
    }
}

namespace SpaceClaim.Api.V22.Geometry
{
    public enum FitMethod
    {
        Line, Arc
    }

    public static class CurveChains
    {
        /// <summary>Chains the curves end to end from the start curve, then fits the chain's points
        /// with as few lines (or arcs) as stay within the tolerance.</summary>
        public static IList<ITrimmedCurve> ApproximateChain(this ITrimmedCurve start, double tolerance, ICollection<ITrimmedCurve> others, FitMethod method)
        {
            var chain = new List<List<Point>> { Modeler.BodyBuilder.Polyline(start) };
            var rest = others.Select(c => Modeler.BodyBuilder.Polyline(c)).ToList();
            bool grown = true;
            while (grown && rest.Count > 0)
            {
                grown = false;
                for (int i = 0; i < rest.Count && !grown; i++)
                {
                    var c = rest[i];
                    Point head = chain[0][0], tail = chain[chain.Count - 1].Last();
                    if (c[0] == tail)
                        chain.Add(c);
                    else if (c.Last() == tail)
                        chain.Add(Enumerable.Reverse(c).ToList());
                    else if (c.Last() == head)
                        chain.Insert(0, c);
                    else if (c[0] == head)
                        chain.Insert(0, Enumerable.Reverse(c).ToList());
                    else
                        continue;
                    rest.RemoveAt(i);
                    grown = true;
                }
            }
            var pts = new List<Point> { chain[0][0] };
            foreach (var c in chain)
                pts.AddRange(c.Skip(1));
            var fitted = new List<ITrimmedCurve>();
            int from = 0;
            while (from < pts.Count - 1)
            {
                int to = from + 1;
                while (to + 1 < pts.Count && Fit(pts, from, to + 1, tolerance, method) != null)
                    to++;
                fitted.Add(Fit(pts, from, to, tolerance, method) ?? CurveSegment.Create(pts[from], pts[to]));
                from = to;
            }
            return fitted;
        }

        /// <summary>A line, else (for arcs) an arc, through the points from i to j within the
        /// tolerance; null when neither fits.</summary>
        static CurveSegment Fit(List<Point> pts, int i, int j, double tolerance, FitMethod method)
        {
            Point a = pts[i], b = pts[j];
            Vector d = b - a;
            if (d.Magnitude <= Accuracy.LinearResolution)
                return null;
            if (Enumerable.Range(i, j - i + 1).All(k => Vector.Cross(pts[k] - a, d.Direction.UnitVector).Magnitude <= tolerance))
                return CurveSegment.Create(a, b);
            if (method != FitMethod.Arc || j - i < 2)
                return null;
            Point m = pts[(i + j) / 2];
            Vector ab = m - a, ac = b - a;
            Vector n = Vector.Cross(ab, ac);
            if (n.Magnitude <= 1e-20)
                return null;
            Point center = a + (Vector.Cross(n, ab) * (ac * ac) + Vector.Cross(ac, n) * (ab * ab)) / (2 * (n * n));
            double r = (a - center).Magnitude;
            if (!Enumerable.Range(i, j - i + 1).All(k => Math.Abs((pts[k] - center).Magnitude - r) <= tolerance))
                return null;
            Direction x = (a - center).Direction, y = Vector.Cross(n, a - center).Direction;
            Vector e = b - center;
            double angle = Math.Atan2(e * y.UnitVector, e * x.UnitVector);
            if (angle <= 0)
                angle += 2 * Math.PI;
            return CurveSegment.Create(Circle.Create(Frame.Create(center, x, y), r), Interval.Create(0, angle));
        }
    }
}
