/*
 * Copies the curve of each selected design edge into the active part as a design curve and puts it
 * on the "marquage" layer. The layer is created on first use with the colour stored in settings.
 * The command is enabled only when a LexActivator license or trial check returns 0, a window has
 * an active part of normal type, and the selection is not empty. Two private helpers compare a
 * planar face's normal with a given direction, flipping the normal for reversed surfaces.
 */
using System;
using System.Collections.Generic;
using System.Drawing;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

using Application = SpaceClaim.Api.V22.Application;
using Window = SpaceClaim.Api.V22.Window;

namespace SpaceClaim.Api.V22.Examples
{
    [System.Runtime.InteropServices.Guid("170074b0-b10c-4f15-9dc3-1dc4ae0924ea")]
    class MarquageEdgeCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.MarquageEdge";

        public MarquageEdgeCapsule()
            : base(CommandName, Resources.MarquageText, Resources.Marquage2,
                Resources.MarquageHint)
        { }
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Turn off the disabled command
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");

                // Set the RSA public key for verifying offline activation files
                // In a real app this code would only be called once
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int status = Cryptlex.LexActivator.IsLicenseGenuine();
                int status1 = Cryptlex.LexActivator.IsTrialGenuine();

                if (status == 0 | status1 == 0)
                {
                    IPart part = Window.ActiveWindow == null ? null : Window.ActiveWindow.ActiveContext.ActivePart;
                    // With no window, part is null and the && stops before Window.ActiveWindow is
                    // dereferenced; the single & evaluates both the count and type tests.
                    command.IsEnabled = part != null && ((Window.ActiveWindow.ActiveContext.Selection.Count != 0) & part.Type == PartType.Normal);
                }
            }
            catch (Cryptlex.LexActivatorException) { }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            IPart part_origine = window.ActiveContext.ActivePart;
            // Looked up by name first so that repeated runs reuse one layer instead of creating
            // another.
            Layer marquage_layer = doc.GetLayer("marquage");
            if (marquage_layer == null)
            {
                marquage_layer = Layer.Create(doc, "marquage", SpaceClaim.Api.V22.Examples.Properties.Settings.Default.LayerColorMarquage);
            }

            ICollection < IDocObject > selection = window.ActiveContext.Selection;
            foreach (var edge in selection)
            {


                // Items that are not design edges are skipped, so a mixed selection only marks its
                // edges.
                IDesignEdge mon_edge = edge as IDesignEdge;
                if (mon_edge == null)
                    continue;
                ITrimmedCurve maligne = mon_edge.Shape;
                // The curve goes into the active part, whichever part owns the edge.
                IDesignCurve skech1 = DesignCurve.Create(part_origine, maligne);
                skech1.Master.Layer = marquage_layer;
            }
        }



        /// <summary>
        /// The frame's Z axis is the plane normal; reversed flips it to match the face's
        /// orientation.
        /// </summary>
        private static SpaceClaim.Api.V22.Geometry.Direction GetPlaneNormal(SpaceClaim.Api.V22.Geometry.Plane plane, bool reversed)
        {
            SpaceClaim.Api.V22.Geometry.Direction direction = plane.Frame.DirZ;
            return reversed ? -direction : direction;
        }
        /// <summary>
        /// Returns false for any face whose surface is not a plane.
        /// </summary>
        private static bool PlanesMatch(SpaceClaim.Api.V22.Geometry.Direction planeNormal, IDesignFace desFace)
        {
            ITrimmedSurface iTrimSurface = desFace.Shape;
            SpaceClaim.Api.V22.Geometry.Plane plane = iTrimSurface.GetGeometry<SpaceClaim.Api.V22.Geometry.Plane>();
            if (plane == null)
                return false;
            return planeNormal == GetPlaneNormal(plane, iTrimSurface.IsReversed);
        }

    }
}
