// Part of the host stand-in: the plain polygon math behind the modeller's areas, volumes and mass
// properties (divergence theorem over planar facets, Jacobi eigen-decomposition of inertia).
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.Api.V22.Modeler
{
    /// <summary>
    /// Areas, volumes, centroids and inertia here are summed over the planar facets of each face.
    /// For a curved face they therefore approach, rather than equal, the values the host modeller
    /// works out from the true surface.
    /// </summary>
    static class MeshMath
    {
        /// <summary>Newell's area vector of a closed polygon: its length is the area, its
        /// direction the normal given by the vertex order.</summary>
        public static Vector AreaVector(IList<Point> poly)
        {
            double x = 0, y = 0, z = 0;
            for (int i = 0; i < poly.Count; i++)
            {
                Point a = poly[i], b = poly[(i + 1) % poly.Count];
                x += (a.Y - b.Y) * (a.Z + b.Z);
                y += (a.Z - b.Z) * (a.X + b.X);
                z += (a.X - b.X) * (a.Y + b.Y);
            }
            return Vector.Create(x, y, z) * 0.5;
        }

        static IEnumerable<Point[]> Triangles(IList<Point> poly)
        {
            for (int i = 1; i + 1 < poly.Count; i++)
                yield return new[] { poly[0], poly[i], poly[i + 1] };
        }

        public static double Volume(IEnumerable<List<Point>> facets)
        {
            double v = 0;
            foreach (var f in facets)
                foreach (var t in Triangles(f))
                    v += t[0].Vector * Vector.Cross(t[1].Vector, t[2].Vector) / 6;
            return v;
        }

        /// <summary>The area centroid of facets: triangles weighted by their area, counted
        /// against the facets' overall normal so that a face's holes are taken off.</summary>
        public static Point Centroid(IEnumerable<List<Point>> facets)
        {
            var list = facets.ToList();
            Vector total = list.Aggregate(Vector.Zero, (acc, f) => acc + AreaVector(f));
            double sum = list.Sum(f => AreaVector(f).Magnitude);
            bool signed = total.Magnitude > 0.5 * sum;
            Vector n = signed ? total / total.Magnitude : Vector.Zero;
            double a = 0; Vector c = Vector.Zero;
            foreach (var f in list)
                foreach (var t in Triangles(f))
                {
                    Vector av = Vector.Cross(t[1] - t[0], t[2] - t[0]) * 0.5;
                    double w = signed ? av * n : av.Magnitude;
                    a += w;
                    c += (t[0].Vector + t[1].Vector + t[2].Vector) * (w / 3);
                }
            return a == 0 ? Point.Origin : Point.Origin + c / a;
        }

        /// <summary>Volume, centre of mass and inertia tensor (unit density, about the centre) of
        /// the closed solid bounded by the facets, from signed tetrahedra to the origin.</summary>
        public static void Integrate(IEnumerable<List<Point>> facets, out double volume, out Point center, out double[,] inertia)
        {
            double vol = 0; Vector c = Vector.Zero;
            double[,] cov = new double[3, 3];
            foreach (var f in facets)
            {
                foreach (var t in Triangles(f))
                {
                    double[][] p = { new[] { 0.0, 0, 0 }, Arr(t[0]), Arr(t[1]), Arr(t[2]) };
                    double det = t[0].Vector * Vector.Cross(t[1].Vector, t[2].Vector);
                    double tv = det / 6;
                    vol += tv;
                    c += (t[0].Vector + t[1].Vector + t[2].Vector) * (tv / 4);
                    for (int i = 0; i < 3; i++)
                        for (int j = 0; j < 3; j++)
                        {
                            double s = 0, si = 0, sj = 0;
                            for (int k = 0; k < 4; k++)
                            {
                                s += p[k][i] * p[k][j];
                                si += p[k][i]; sj += p[k][j];
                            }
                            cov[i, j] += det / 120 * (s + si * sj);
                        }
                }
            }
            if (vol < 0)
            {
                vol = -vol; c = -c;
                for (int i = 0; i < 3; i++)
                    for (int j = 0; j < 3; j++)
                        cov[i, j] = -cov[i, j];
            }
            Vector cm = vol == 0 ? Vector.Zero : c / vol;
            double[] m = { cm.X, cm.Y, cm.Z };
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    cov[i, j] -= vol * m[i] * m[j];
            double tr = cov[0, 0] + cov[1, 1] + cov[2, 2];
            inertia = new double[3, 3];
            for (int i = 0; i < 3; i++)
                for (int j = 0; j < 3; j++)
                    inertia[i, j] = (i == j ? tr : 0) - cov[i, j];
            volume = vol;
            center = Point.Origin + cm;
        }

        static double[] Arr(Point p) => new[] { p.X, p.Y, p.Z };

        /// <summary>Eigenvalues (ascending) and eigenvectors (columns) of a symmetric 3x3 matrix.</summary>
        public static void Jacobi(double[,] a0, out double[] values, out double[,] vectors)
        {
            double[,] a = (double[,])a0.Clone();
            double[,] v = { { 1, 0, 0 }, { 0, 1, 0 }, { 0, 0, 1 } };
            for (int sweep = 0; sweep < 50; sweep++)
            {
                double off = Math.Abs(a[0, 1]) + Math.Abs(a[0, 2]) + Math.Abs(a[1, 2]);
                if (off < 1e-30)
                    break;
                for (int p = 0; p < 2; p++)
                    for (int q = p + 1; q < 3; q++)
                    {
                        if (Math.Abs(a[p, q]) < 1e-300)
                            continue;
                        double theta = (a[q, q] - a[p, p]) / (2 * a[p, q]);
                        double t = Math.Sign(theta == 0 ? 1 : theta) / (Math.Abs(theta) + Math.Sqrt(theta * theta + 1));
                        double c = 1 / Math.Sqrt(t * t + 1), s = t * c;
                        for (int k = 0; k < 3; k++)
                        {
                            double akp = a[k, p], akq = a[k, q];
                            a[k, p] = c * akp - s * akq; a[k, q] = s * akp + c * akq;
                        }
                        for (int k = 0; k < 3; k++)
                        {
                            double apk = a[p, k], aqk = a[q, k];
                            a[p, k] = c * apk - s * aqk; a[q, k] = s * apk + c * aqk;
                        }
                        for (int k = 0; k < 3; k++)
                        {
                            double vkp = v[k, p], vkq = v[k, q];
                            v[k, p] = c * vkp - s * vkq; v[k, q] = s * vkp + c * vkq;
                        }
                    }
            }
            int[] order = Enumerable.Range(0, 3).OrderBy(i => a[i, i]).ToArray();
            values = order.Select(i => a[i, i]).ToArray();
            vectors = new double[3, 3];
            for (int j = 0; j < 3; j++)
                for (int k = 0; k < 3; k++)
                    vectors[k, j] = v[k, order[j]];
            // right-handed
            Vector x = Vector.Create(vectors[0, 0], vectors[1, 0], vectors[2, 0]);
            Vector y = Vector.Create(vectors[0, 1], vectors[1, 1], vectors[2, 1]);
            Vector z = Vector.Create(vectors[0, 2], vectors[1, 2], vectors[2, 2]);
            if (Vector.Cross(x, y) * z < 0)
                for (int k = 0; k < 3; k++)
                    vectors[k, 2] = -vectors[k, 2];
        }

        public static bool SamePolyline(List<Point> a, List<Point> b)
        {
            if (a.Count != b.Count)
                return false;
            bool fwd = true, back = true;
            for (int i = 0; i < a.Count; i++)
            {
                fwd &= a[i] == b[i];
                back &= a[i] == b[b.Count - 1 - i];
            }
            return fwd || back;
        }

        public static bool AreTangentAlong(Face f, Face g, Edge e)
        {
            Point mid = e.Points[e.Points.Count / 2];
            Direction nf = FacetNormalNear(f, mid), ng = FacetNormalNear(g, mid);
            return (nf.UnitVector - ng.UnitVector).Magnitude < 1e-3;
        }

        /// <summary>The outward normal of a face near a point: a cylinder's own normal there (its
        /// facets only approach it), else the nearest facet's.</summary>
        static Direction FacetNormalNear(Face f, Point p)
        {
            var facet = f.Facets.OrderBy(poly => poly.Min(q => (q - p).Magnitude)).First();
            Direction n = AreaVector(facet).Direction;
            if (!(f.Geometry is Cylinder c))
                return n;
            Vector r = p - c.Frame.Origin;
            Direction radial = (r - c.Frame.DirZ.UnitVector * (r * c.Frame.DirZ.UnitVector)).Direction;
            return radial * n > 0 ? radial : -radial;
        }

        /// <summary>The gap between two parallel planar faces when a corner or the centre of one,
        /// projected onto the other, falls on it; null otherwise.</summary>
        public static Separation? ParallelGap(Face a, Face b)
        {
            if (!(a.Geometry is Plane pa) || !(b.Geometry is Plane pb) || !pa.Normal.IsParallel(pb.Normal))
                return null;
            foreach (Point p in a.Facets.SelectMany(f => f).Concat(new[] { a.Centroid }))
            {
                Point q = pb.ProjectPoint(p).Point;
                if (OnFace(b, pb, q))
                    return new Separation { Distance = (p - q).Magnitude, PointA = p, PointB = q };
            }
            foreach (Point q in b.Facets.SelectMany(f => f).Concat(new[] { b.Centroid }))
            {
                Point p = pa.ProjectPoint(q).Point;
                if (OnFace(a, pa, p))
                    return new Separation { Distance = (p - q).Magnitude, PointA = p, PointB = q };
            }
            return null;
        }

        /// <summary>Whether a point of the face's plane lies on the face: on an edge, or with a
        /// winding number (holes run against the outer loop) other than zero.</summary>
        static bool OnFace(Face f, Plane plane, Point q)
        {
            PointUV Uv(Point x) => plane.ProjectPoint(x).Param;
            PointUV o = Uv(q);
            int winding = 0;
            foreach (var facet in f.Facets)
            {
                for (int i = 0; i < facet.Count; i++)
                {
                    PointUV s = Uv(facet[i]), e = Uv(facet[(i + 1) % facet.Count]);
                    double cross = (e.U - s.U) * (o.V - s.V) - (o.U - s.U) * (e.V - s.V);
                    double len = Math.Sqrt((e.U - s.U) * (e.U - s.U) + (e.V - s.V) * (e.V - s.V));
                    double along = (o.U - s.U) * (e.U - s.U) + (o.V - s.V) * (e.V - s.V);
                    if (Math.Abs(cross) <= Accuracy.LinearResolution * len && along >= -Accuracy.LinearResolution && along <= len * len + Accuracy.LinearResolution)
                        return true;
                    if (s.V <= o.V && e.V > o.V && cross > 0)
                        winding++;
                    else if (s.V > o.V && e.V <= o.V && cross < 0)
                        winding--;
                }
            }
            return winding != 0;
        }
    }
}
