/*
 * A command that draws straight design curves from a face centre to the bend lines beside it. It
 * is run from the link-centre tool's guide button or directly. Each update enables it only when
 * LexActivator reports a genuine licence or trial and a window is open. Execution walks the
 * current selection inside a single WriteBlock task and creates all the curves there.
 */
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Lexactivator = Cryptlex.LexActivator;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Links the centre of each selected face (of a selected body: its largest planar face) to the
    /// bend lines along it: a line from the centre to each edge the face shares with a bend.
    /// </summary>
    class LinkCenterFace1Capsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.LinkCenterFace1";

        public LinkCenterFace1Capsule()
            : base(CommandName, Resources.LinkCenterFaceText, Resources.ApplyBend, Resources.LinkCenterFaceHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // The command is disabled until the first update has checked the licence.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                Lexactivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Lexactivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Lexactivator.PermissionFlags.LA_USER);
                int isLicensed = Lexactivator.IsLicenseGenuine();
                int isTrial = Lexactivator.IsTrialGenuine();
                if (isLicensed == (int)Cryptlex.LexStatusCodes.LA_OK || isTrial == (int)Cryptlex.LexStatusCodes.LA_OK)
                    command.IsEnabled = Window.ActiveWindow != null;
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                // On a licensing exception the message is shown and the command stays disabled.
                MessageBox.Show("Error code: " + ex.Code + " Error message: " + ex.Message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            WriteBlock.ExecuteTask(CommandName, () =>
            {
                foreach (IDocObject item in Window.ActiveWindow.ActiveContext.Selection)
                {
                    // A picked face is used as is. For a picked body, its largest planar face by
                    // area is taken: for a plate with a 100×50 top and 100×2 sides, the top wins.
                    // Any other kind of item gives null.
                    IDesignFace face = item as IDesignFace ?? (item as IDesignBody)?.Faces
                        .Where(f => f.Shape.Geometry is Plane).OrderByDescending(f => f.Area).FirstOrDefault();
                    // Bodies without a planar face, and other selected objects, are skipped.
                    if (face == null)
                        continue;
                    // The centre is the surface point at the middle of the face's UV box. It is
                    // the centre of the parameter range, not necessarily the centre of the face's
                    // outline.
                    Point center = face.Shape.Geometry.Evaluate(face.Shape.BoxUV.Center).Point;
                    // the bend lines: the edges the face shares with a cylindrical (bend) face
                    foreach (IDesignEdge bendLine in face.Edges.Where(e => e.Faces.Any(f => f.Shape.Geometry is Cylinder)))
                        DesignCurve.Create(face.Parent.Parent, CurveSegment.Create(center, bendLine.Shape.ProjectPoint(center).Point));
                }
            });
        }
    }
}
