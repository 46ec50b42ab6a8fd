// Stand-in for a profile class of the host SDK's samples (StarProfile), which is not on these
// machines. Written from the add-in's call only, computed for real.
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>A star: points tips alternating between two radii, about a centre.</summary>
    public class StarProfile : Profile
    {
        public StarProfile(Plane plane, int points, double innerRadius, double outerRadius, PointUV center, double angle)
            : base(plane, Tips(plane, points, innerRadius, outerRadius, center, angle))
        {
        }

        static IList<ITrimmedCurve> Tips(Plane plane, int n, double r1, double r2, PointUV c, double angle)
        {
            var pts = Enumerable.Range(0, 2 * n).Select(i =>
            {
                double a = angle + Math.PI * i / n, r = i % 2 == 0 ? r2 : r1;
                return plane.Evaluate(PointUV.Create(c.U + r * Math.Cos(a), c.V + r * Math.Sin(a))).Point;
            }).ToList();
            return Enumerable.Range(0, pts.Count).Select(i => (ITrimmedCurve)CurveSegment.Create(pts[i], pts[(i + 1) % pts.Count])).ToList();
        }
    }
}
