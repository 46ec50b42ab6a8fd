// Stand-in for the CAD host's modeller (SpaceClaim.Api.V22.Modeler), written from the add-in's
// calls only. A body is made of faces; each face carries its surface geometry, its boundary loops
// of edges, and planar facets (the face itself when planar) from which area, volume, bounding box
// and mass properties are computed for real.
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.Api.V22.Modeler
{
    public class Vertex
    {
        internal Vertex(Point position)
        {
            Position = position;
        }

        public Point Position { get; internal set; }
        public Body Body { get; internal set; }
        public ICollection<Edge> Edges => Body.Edges.Where(e => e.StartVertex == this || e.EndVertex == this).ToList();
    }

    public class Edge : ITrimmedCurve, IShape
    {
        internal Edge(Curve geometry, Interval bounds, List<Point> polyline)
        {
            Geometry = geometry; Bounds = bounds; Points = polyline;
        }

        /// <summary>The edge as a polyline, from start to end.</summary>
        internal List<Point> Points;
        internal List<Face> faces = new List<Face>();
        public Curve Geometry { get; internal set; }
        public Interval Bounds { get; }
        public Body Body { get; internal set; }
        public Vertex StartVertex { get; internal set; }
        public Vertex EndVertex { get; internal set; }
        public Point StartPoint => Points[0];
        public Point EndPoint => Points[Points.Count - 1];
        public bool IsClosed => Points.Count > 2 && StartPoint == EndPoint;

        public double Length
        {
            get
            {
                double l = 0;
                for (int i = 1; i < Points.Count; i++)
                    l += (Points[i] - Points[i - 1]).Magnitude;
                return l;
            }
        }

        public ICollection<Face> Faces => faces.ToList();
        public T GetGeometry<T>() where T : class => Geometry as T;

        public CurveEvaluation ProjectPoint(Point p) => Geometry.ProjectPoint(p);
    }

    public class Fin
    {
        internal Fin(Edge edge, bool reversed)
        {
            Edge = edge; IsReversed = reversed;
        }

        public Edge Edge { get; }
        public bool IsReversed { get; }
    }

    public class Loop
    {
        internal Loop(List<Fin> fins, bool outer)
        {
            Fins = fins; IsOuter = outer;
        }

        public ICollection<Fin> Fins { get; }
        public bool IsOuter { get; }
        public Face Face { get; internal set; }
        public ICollection<Edge> Edges => Fins.Select(f => f.Edge).ToList();

        /// <summary>The loop as a closed polygon (last point not repeated).</summary>
        internal List<Point> Polygon
        {
            get
            {
                var pts = new List<Point>();
                foreach (Fin fin in Fins)
                {
                    var p = fin.IsReversed ? Enumerable.Reverse(fin.Edge.Points).ToList() : fin.Edge.Points;
                    for (int i = 0; i < p.Count - 1; i++)
                        pts.Add(p[i]);
                }
                return pts;
            }
        }
    }

    public class Face : ITrimmedSurface, IHasTrimmedSurface
    {
        internal Face(Surface geometry, List<Loop> loops, List<List<Point>> facets)
        {
            Geometry = geometry; loopList = loops; Facets = facets;
            foreach (Loop l in loops)
                l.Face = this;
        }

        internal readonly List<Loop> loopList;
        /// <summary>Planar facets, each a closed polygon oriented by the outward normal. A planar
        /// face has its own loops as facets.</summary>
        internal List<List<Point>> Facets;
        public Surface Geometry { get; internal set; }
        public Body Body { get; internal set; }
        /// <summary>
        /// Face.IsReversed is fixed at false in this stub. In SpaceClaim a face can run against its
        /// surface's normal, and it then reports true.
        /// </summary>
        public bool IsReversed => false;
        public ICollection<Loop> Loops => loopList.ToList();
        public ICollection<Edge> Edges => loopList.SelectMany(l => l.Edges).Distinct().ToList();
        public ICollection<Face> AdjacentFaces => Edges.SelectMany(e => e.faces).Where(f => f != this).Distinct().ToList();
        /// <summary>A planar face's holes (facets oriented against its outer loop) take their
        /// area off.</summary>
        public double Area => Geometry is Plane ? Facets.Aggregate(Vector.Zero, (a, f) => a + MeshMath.AreaVector(f)).Magnitude : Facets.Sum(f => MeshMath.AreaVector(f).Magnitude);
        public double Perimeter => loopList.Sum(l => l.Edges.Sum(e => e.Length));
        public T GetGeometry<T>() where T : class => Geometry as T;

        public BoxUV BoxUV
        {
            get
            {
                var pts = Facets.SelectMany(f => f).ToList();
                if (Geometry is Plane pl)
                {
                    var uv = pts.Select(p => pl.ProjectPoint(p).Param).ToList();
                    return BoxUV.Create(Interval.Create(uv.Min(x => x.U), uv.Max(x => x.U)), Interval.Create(uv.Min(x => x.V), uv.Max(x => x.V)));
                }
                Frame f = Geometry.Frame;
                var ang = pts.Select(p => { Vector v = p - f.Origin; return Math.Atan2(v * f.DirY.UnitVector, v * f.DirX.UnitVector); }).ToList();
                var h = pts.Select(p => (p - f.Origin) * f.DirZ.UnitVector).ToList();
                return BoxUV.Create(Interval.Create(ang.Min(), ang.Max()), Interval.Create(h.Min(), h.Max()));
            }
        }

        public Point Centroid => MeshMath.Centroid(Facets);
        public Box GetBoundingBox(Matrix trans) => Box.Create(Facets.SelectMany(f => f).Select(p => trans * p));
        public Separation GetClosestSeparation(Face other) => MeshMath.ParallelGap(this, other) ?? Separation.Between(Facets.SelectMany(f => f), other.Facets.SelectMany(f => f));
        ITrimmedSurface IHasTrimmedSurface.Shape => this;
        /// <summary>
        /// For a non-planar surface this stub does not project onto the surface, as SpaceClaim
        /// does. It returns the given point unchanged, with the normal evaluated at the surface's
        /// origin parameter.
        /// </summary>
        public SurfaceEvaluation ProjectPoint(Point p) => Geometry is Plane pl ? pl.ProjectPoint(p) : new SurfaceEvaluation { Point = p, Normal = Geometry.Evaluate(PointUV.Origin).Normal };

        public static ICollection<Face> GetTangentChain(Face face)
        {
            var chain = new List<Face> { face };
            for (int i = 0; i < chain.Count; i++)
            {
                foreach (Edge e in chain[i].Edges)
                {
                    foreach (Face g in e.faces)
                    {
                        if (!chain.Contains(g) && MeshMath.AreTangentAlong(chain[i], g, e))
                            chain.Add(g);
                    }
                }
            }
            return chain;
        }
    }

    public class MassProperties
    {
        internal MassProperties(IEnumerable<List<Point>> facets)
        {
            MeshMath.Integrate(facets, out double volume, out Point center, out double[,] inertia);
            Volume = volume; Center = center; inertiaAtCenter = inertia;
            double[] values; double[,] vectors;
            MeshMath.Jacobi(inertia, out values, out vectors);
            Direction x = Direction.Create(vectors[0, 0], vectors[1, 0], vectors[2, 0]);
            Direction y = Direction.Create(vectors[0, 1], vectors[1, 1], vectors[2, 1]);
            PrincipleAxes = Frame.Create(center, x, y);
            PrincipleMoments = values;
        }

        readonly double[,] inertiaAtCenter;
        public double Volume { get; }
        public Point Center { get; }
        public Frame PrincipleAxes { get; }
        internal double[] PrincipleMoments { get; }

        /// <summary>Moment of inertia (unit density) about an axis.</summary>
        public double GetMoment(Line axis)
        {
            Direction d = axis.Direction;
            double[] u = { d.X, d.Y, d.Z };
            double m = 0;
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    m += u[i] * inertiaAtCenter[i, j] * u[j];
            Vector r = Center - axis.Origin;
            double dist2 = Math.Pow((Vector.Cross(r, d.UnitVector)).Magnitude, 2);
            return m + Volume * dist2;
        }

        public double GetMoment(Direction direction) => GetMoment(Line.Create(Center, direction));
    }

    public partial class Body
    {
        internal Body(List<Face> faces)
        {
            faceList = faces;
            Rebuild();
        }

        internal List<Face> faceList;
        List<Edge> edgeList = new List<Edge>();
        List<Vertex> vertexList = new List<Vertex>();

        /// <summary>Links faces, edges and vertices: edges with the same polyline are one edge.</summary>
        internal void Rebuild()
        {
            var edges = new List<Edge>();
            var vertices = new List<Vertex>();
            foreach (Face f in faceList)
            {
                f.Body = this;
                foreach (Loop l in f.loopList)
                {
                    var fins = l.Fins.ToList();
                    for (int i = 0; i < fins.Count; i++)
                    {
                        Edge e = fins[i].Edge;
                        Edge same = edges.FirstOrDefault(x => x == e || MeshMath.SamePolyline(x.Points, e.Points));
                        if (same == null)
                        {
                            edges.Add(e);
                            e.faces = new List<Face>();
                            same = e;
                        }
                        else if (same != e)
                        {
                            bool rev = !(same.StartPoint == e.StartPoint && (same.Points.Count < 3 || same.Points[1] == e.Points[1]));
                            fins[i] = new Fin(same, fins[i].IsReversed ^ rev);
                        }
                        if (!same.faces.Contains(f))
                            same.faces.Add(f);
                    }
                    ((List<Fin>)l.Fins).Clear();
                    ((List<Fin>)l.Fins).AddRange(fins);
                }
            }
            foreach (Edge e in edges)
            {
                e.Body = this;
                e.StartVertex = FindOrAdd(vertices, e.StartPoint);
                e.EndVertex = FindOrAdd(vertices, e.EndPoint);
            }
            edgeList = edges;
            vertexList = vertices;
        }

        Vertex FindOrAdd(List<Vertex> vertices, Point p)
        {
            Vertex v = vertices.FirstOrDefault(x => x.Position == p);
            if (v == null)
            {
                v = new Vertex(p) { Body = this };
                vertices.Add(v);
            }
            return v;
        }

        public ICollection<Face> Faces => faceList.ToList();
        public ICollection<Edge> Edges => edgeList.ToList();
        public ICollection<Vertex> Vertices => vertexList.ToList();
        internal IEnumerable<List<Point>> AllFacets => faceList.SelectMany(f => f.Facets);
        public double Volume => Math.Abs(MeshMath.Volume(AllFacets));
        public double SurfaceArea => faceList.Sum(f => f.Area);
        public MassProperties MassProperties => new MassProperties(AllFacets);
        /// <summary>How many fins use each edge: two on a closed body (a seam twice in one face).</summary>
        Dictionary<Edge, int> FinCounts => faceList.SelectMany(f => f.loopList).SelectMany(l => l.Fins).GroupBy(fin => fin.Edge).ToDictionary(g => g.Key, g => g.Count());
        public bool IsClosed => FinCounts.Values.All(n => n == 2);
        public bool IsManifold => FinCounts.Values.All(n => n <= 2);
        public int PieceCount => Pieces().Count;

        public Box GetBoundingBox(Matrix trans)
        {
            return Box.Create(AllFacets.SelectMany(f => f).Select(p => trans * p));
        }

        /// <summary>
        /// The tight flag is ignored here, so the box always comes from every facet point under the
        /// transform. In SpaceClaim, passing false may give a looser box.
        /// </summary>
        public Box GetBoundingBox(Matrix trans, bool tight) => GetBoundingBox(trans);

        public Body Copy()
        {
            return CreateTransformed(Matrix.Identity);
        }

        internal Body CreateTransformed(Matrix m)
        {
            var edgeMap = new Dictionary<Edge, Edge>();
            Edge MapEdge(Edge e)
            {
                if (!edgeMap.TryGetValue(e, out Edge c))
                {
                    c = new Edge(e.Geometry.Transformed(m), e.Bounds, e.Points.Select(p => m * p).ToList());
                    edgeMap[e] = c;
                }
                return c;
            }
            var faces = faceList.Select(f => new Face(f.Geometry.Transformed(m),
                f.loopList.Select(l => new Loop(l.Fins.Select(fin => new Fin(MapEdge(fin.Edge), fin.IsReversed)).ToList(), l.IsOuter)).ToList(),
                f.Facets.Select(poly => poly.Select(p => m * p).ToList()).ToList())).ToList();
            return new Body(faces);
        }

        /// <summary>Moves the body's own faces and edges, which stay the same objects.</summary>
        public void Transform(Matrix m)
        {
            foreach (Edge e in edgeList)
            {
                e.Points = e.Points.Select(p => m * p).ToList();
                e.Geometry = e.Geometry.Transformed(m);
            }
            foreach (Face f in faceList)
            {
                f.Geometry = f.Geometry.Transformed(m);
                f.Facets = f.Facets.Select(poly => poly.Select(p => m * p).ToList()).ToList();
            }
            Rebuild();
            Changed();
        }

        /// <summary>Counts changes made in place, and tells the design body that shows the body.</summary>
        internal int version;
        internal DesignBody owner;

        internal void Changed()
        {
            version++;
            owner?.ShapeChanged(this);
        }

        /// <summary>Groups the faces into connected pieces (faces sharing an edge).</summary>
        internal List<List<Face>> Pieces()
        {
            var pieces = new List<List<Face>>();
            var seen = new HashSet<Face>();
            foreach (Face f in faceList)
            {
                if (!seen.Add(f))
                    continue;
                var piece = new List<Face> { f };
                for (int i = 0; i < piece.Count; i++)
                    foreach (Face g in piece[i].AdjacentFaces)
                        if (seen.Add(g))
                            piece.Add(g);
                pieces.Add(piece);
            }
            return pieces;
        }

        public ICollection<Body> SeparatePieces()
        {
            return Pieces().Select(p => new Body(p.ToList()).Copy()).ToList();
        }

        public Separation GetClosestSeparation(Body other) => Separation.Between(AllFacets.SelectMany(f => f), other.AllFacets.SelectMany(f => f));
    }

    /// <summary>The closest points of two shapes (the stand-in compares their vertices).</summary>
    public struct Separation
    {
        public double Distance { get; internal set; }
        public Point PointA { get; internal set; }
        public Point PointB { get; internal set; }

        internal static Separation Between(IEnumerable<Point> a, IEnumerable<Point> b)
        {
            var bl = b.ToList();
            Separation best = new Separation { Distance = double.MaxValue };
            foreach (Point p in a)
                foreach (Point q in bl)
                {
                    double d = (p - q).Magnitude;
                    if (d < best.Distance)
                        best = new Separation { Distance = d, PointA = p, PointB = q };
                }
            return best;
        }
    }
}
