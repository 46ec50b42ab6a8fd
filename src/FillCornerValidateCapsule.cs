using System;
using System.Drawing;
using System.Linq;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Validate button of the circular corner tool: rounds each selected corner edge to the
    /// diameter of the option.
    /// </summary>
    class FillCornerValidateCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.FillCornerValidate";

        public FillCornerValidateCapsule()
            : base(CommandName, Resources.CircularCornerValidateText, Resources.validate, Resources.CircularCornerValidateHint)
        {
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            double radius = double.Parse(CircularCornerDiameterTextBox.Command.Text) / 2000;
            WriteBlock.ExecuteTask(CommandName, () =>
            {
                foreach (IDesignEdge edge in Window.ActiveWindow.ActiveContext.GetSelection<IDesignEdge>())
                    RoundCorner(edge.Master, radius);
            });
        }

        /// <summary>
        /// The corner between the edge's two planar faces gets an arc tangent to both: the piece
        /// between the corner and the arc is cut off a convex corner, or filled into a hollow one.
        /// </summary>
        static void RoundCorner(DesignEdge edge, double radius)
        {
            Face[] faces = edge.Shape.Faces.ToArray();
            if (faces.Length != 2 || faces.Any(f => !(f.Geometry is Plane)))
                return;
            Point corner = edge.Shape.StartPoint;
            Vector along = edge.Shape.EndPoint - corner;
            // in each face, the direction leading away from the corner, and the outward normal
            Vector[] normal = faces.Select(f => ((Plane)f.Geometry).Frame.DirZ.UnitVector * (f.IsReversed ? -1 : 1)).ToArray();
            Vector[] away = faces.Select((f, i) =>
            {
                Vector d = Vector.Cross(normal[i], along.Direction.UnitVector);
                return (f.GetBoundingBox(Matrix.Identity).Center - corner) * d < 0 ? -d : d;
            }).ToArray();
            double angle = Math.Acos(Math.Max(-1, Math.Min(1, away[0] * away[1])));
            Vector bisector = (away[0] + away[1]).Direction.UnitVector;
            Point center = corner + bisector * (radius / Math.Sin(angle / 2));
            Point tangent0 = corner + away[0] * (radius / Math.Tan(angle / 2));
            Point tangent1 = corner + away[1] * (radius / Math.Tan(angle / 2));
            Vector toTangent1 = tangent1 - center, dirX = (tangent0 - center).Direction.UnitVector;
            Circle arc = Circle.Create(Frame.Create(center, dirX.Direction, (toTangent1 - dirX * (toTangent1 * dirX)).Direction), radius);
            Profile piece = new Profile(Plane.Create(Frame.Create(corner, along.Direction)), new ITrimmedCurve[] {
                CurveSegment.Create(corner, tangent0),
                CurveSegment.Create(arc, Interval.Create(0, Math.PI - angle)),
                CurveSegment.Create(tangent1, corner) });
            Body pieceBody = Body.ExtrudeProfile(piece, along.Magnitude);
            if (away[1] * normal[0] < 0)
                edge.Parent.Shape.Subtract(new[] { pieceBody });
            else
                edge.Parent.Shape.Unite(new[] { pieceBody });
        }
    }
}
