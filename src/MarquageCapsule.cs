/*
 * Turns the faces that lie in the plane of one selected face into marking curves on a layer named
 * marquage. The selected face, and each other planar face judged coincident with its plane, is
 * colored black, and the later passes use that color as the marker they filter on. In each body
 * the largest black face is left out, and the edges of each remaining coincident black face become
 * design curves in the active part on that layer. All face colors in the part's bodies are then
 * cleared and a FixExtraEdges script step runs.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.AddInLibrary;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Direction = SpaceClaim.Api.V22.Geometry.Direction;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Cryptlex;
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
    [CLSCompliant(false)]
    class MarquageCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.Marquage";

        public MarquageCapsule()
            : base(CommandName, Resources.MarquageText, Resources.Marquage2, Resources.MarquageHint)
        { }

        protected override void OnInitialize(Command command)
        {
            //Defaults
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Disabled at the start of each refresh, so a failed license check or a
            // LexActivatorException keeps it off.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int licensed = LexActivator.IsLicenseGenuine();
                int licensedTrial = LexActivator.IsTrialGenuine();

                if (licensed == LexActivator.LA_OK || licensedTrial == LexActivator.LA_OK)
                {
                    //Enable the command if appropriate modes are active
                    IPart activePart = Window.ActiveWindow == null ? null : Window.ActiveWindow.ActiveContext.ActivePart;
                    // Needs an active part of type Normal and exactly one selected object; the
                    // object's kind is not checked here, so OnExecute returns early when it is not
                    // a face.
                    command.IsEnabled = (activePart != null && Window.ActiveWindow.ActiveContext.Selection.Count == 1 && activePart.Type == PartType.Normal);
                }
            }

            //Handle trial expiration errors etc.
            catch (LexActivatorException)
            {
            }

        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;

            IPart activePart = window.ActiveContext.ActivePart;
            // An existing marquage layer is reused so repeated runs share one layer; it is created
            // with the color from settings only when the document lacks it.
            Layer layer = doc.GetLayer("marquage");
            if (layer == null)
            {
                layer = Layer.Create(doc, "marquage", Properties.Settings.Default.LayerColorMarquage);
            }

            var bodies = activePart.Bodies;

            IDesignFace df = Window.ActiveWindow.ActiveContext.SingleSelection as IDesignFace;
            if (df == null)
            {
                return;
            }
            // The selected face is marked black first so the second pass treats it like any other
            // face on the reference plane.
            df.Master.SetColor(null, System.Drawing.Color.Black);

            // The selected face's plane is the reference that every other face is compared
            // against.
            ITrimmedSurface tsTopFace = (df as IHasTrimmedSurface).Shape;
            Plane topPlane = tsTopFace.GetGeometry<Plane>();

            // First pass: color black each planar face, apart from the selected one, whose plane
            // is coincident with the reference plane.
            foreach (IDesignBody body in bodies)
            {
                ICollection<IDesignFace> faces = body.Faces;
                foreach (IDesignFace face in faces)
                {
                    if (df == face)
                    {
                        continue;
                    }
                    // Only faces whose surface geometry is exactly a Plane go on, so curved faces
                    // are never marked.
                    if ((face.Shape as ISurfaceShape).Geometry.GetType() != typeof(Plane))
                    {
                        continue;
                    }
                    System.Drawing.Color? color = face.Master.GetColor(null);
                    // Faces that are already black need no recoloring; a face with no color gives
                    // null, which is not equal to black.
                    if (color == System.Drawing.Color.Black)
                    {
                        continue;
                    }
                    ITrimmedSurface ts = (face as IHasTrimmedSurface).Shape;

                    Plane plane = ts.GetGeometry<Plane>();

                    if (AddInHelper.isCooincident(topPlane, plane))
                    {
                        face.Master.SetColor(null, System.Drawing.Color.Black);
                    }
                }
            }

            // Second pass, per body: the black faces now stand for the faces on the reference
            // plane.
            foreach (IDesignBody body in bodies)
            {
                ICollection<IDesignFace> faces = body.Faces;

                // Starting at zero means a body with no black face leaves biggestFace null, and
                // the next loop then finds no black face to process.
                double maxArea = 0f;
                IDesignFace biggestFace = null;
                foreach (IDesignFace face in faces)
                {
                    // filter out the non-black faces
                    System.Drawing.Color? color = face.Master.GetColor(null);
                    if (color != System.Drawing.Color.Black) continue;

                    double area = face.Area;
                    // Example: black faces of areas 500, 30 and 20 make the 500 face biggestFace,
                    // so only the 30 and 20 faces have their edges turned into curves.
                    if (area > maxArea)
                    {
                        biggestFace = face;
                        maxArea = area;
                    }
                }

                foreach (IDesignFace face in faces)
                {
                    if (biggestFace == face)
                    {
                        continue;
                    }
                    System.Drawing.Color? color = face.Master.GetColor(null);
                    if (color != System.Drawing.Color.Black)
                    {
                        continue;
                    }
                    ITrimmedSurface ts = (face as IHasTrimmedSurface).Shape;

                    Plane plane = ts.GetGeometry<Plane>();

                    // Coincidence is tested again because a face that was black before the command
                    // ran skipped the first pass and reaches here without a plane test.
                    if (AddInHelper.isCooincident(topPlane, plane))
                    {
                        ICollection<IDesignEdge> edges = face.Edges;
                        foreach (IDesignEdge edge in edges)
                        {
                            // Each edge shape becomes a new design curve in the active part; an
                            // edge shared by two processed faces yields one curve per face.
                            IDesignCurve desCurve = DesignCurve.Create((IDesignCurveParent)activePart, edge.Shape);

                            // Add them to the layer
                            desCurve.Master.Layer = layer;
                        }
                    }
                }
            }

            // Third pass clears the color of every face in the part's bodies, which removes the
            // temporary black markers and also any color set before the command ran.
            foreach (IDesignBody body in bodies)
            {
                ICollection<IDesignFace> faces = body.Faces;
                foreach (IDesignFace face in faces)
                {
                    DesignFace df2 = face.Master;
                    df2.SetColor(null, null);
                }
            }

            // The final step runs FixExtraEdges.FindAndFix through the scripting environment after
            // all curves have been created.
            ScriptEnvironment scriptEnvironment = ScriptEnvironment.GetOrCreate(false);
            bool result = scriptEnvironment.RunCommand("result = FixExtraEdges.FindAndFix()");

        }

        private static Direction GetPlaneNormal(Plane plane, bool reversed)
        {
            Direction n = plane.Frame.DirZ;
            return reversed ? -n : n;
        }

        private static bool PlanesMatch(Direction planeNormal, IDesignFace desFace)
        {

            ITrimmedSurface ts = (desFace as IHasTrimmedSurface).Shape;
            Plane plane = ts.GetGeometry<Plane>();
            if (plane == null) return false;
            return planeNormal == GetPlaneNormal(plane, ts.IsReversed);

        }

    }
}
