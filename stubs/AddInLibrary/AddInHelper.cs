// Stand-in for the host SDK's helper library (SpaceClaim.AddInLibrary), which is not on these
// machines. Written from the add-in's calls only, computed for real.
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.AddInLibrary
{
    public static class AddInHelper
    {
        /// <summary>Whether two planes are the same plane (parallel normals, a common point).</summary>
        public static bool isCooincident(Plane a, Plane b)
        {
            if (!a.Frame.DirZ.IsParallel(b.Frame.DirZ))
                return false;
            return Math.Abs((b.Frame.Origin - a.Frame.Origin) * a.Frame.DirZ.UnitVector) <= Accuracy.LinearResolution;
        }

        /// <summary>The angle between two directions, in radians (0 to pi).</summary>
        public static double AngleBetween(Direction a, Direction b)
        {
            return Math.Atan2(Vector.Cross(a.UnitVector, b.UnitVector).Magnitude, a.UnitVector * b.UnitVector);
        }
    }

    public static class SpaceClaimExtensions
    {
        /// <summary>The colour a body shows: its own, else its layer's.</summary>
        public static Color GetVisibleColor(this IDesignBody body)
        {
            return body.Master.GetVisibleColor();
        }

        public static ICollection<IDesignFace> GetAllSelectedIDesignFaces(this Window window)
        {
            return window.ActiveContext.Selection.OfType<IDesignFace>().ToList();
        }
    }
}
