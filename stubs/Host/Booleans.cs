// Part of the host stand-in: boolean and face operations on bodies.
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
        /// <summary>Uniting with no tools leaves the body as it is; the stand-in unites nothing else.</summary>
        public void Unite(ICollection<Body> tools)
        {
            if (tools.Count > 0)
                throw new NotSupportedException();
        }
        public void Subtract(ICollection<Body> tools) => throw new NotSupportedException();
        public void Fuse(ICollection<Body> tools) => Fuse(tools, false, null);
        public void Fuse(ICollection<Body> tools, bool keepTools, object tracker) => throw new NotSupportedException();
        public void Imprint(Body tool) => throw new NotSupportedException();
        public ICollection<Body> SeparateNonManifold() => throw new NotSupportedException();
        public void OffsetFaces(ICollection<Face> faces, double distance) => throw new NotSupportedException();
        public void DeleteFaces(ICollection<Face> faces, RepairAction repair) => throw new NotSupportedException();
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
        public static IList<ITrimmedCurve> ApproximateChain(this ITrimmedCurve start, double tolerance, ICollection<ITrimmedCurve> others, FitMethod method) => throw new NotSupportedException();
    }
}
