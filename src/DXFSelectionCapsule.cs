/*
 * Controls when a SpaceClaim DXF-selection command is enabled: it stays disabled unless a
 * LexActivator license or trial check passes and the active window has something selected.
 */
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Frame = SpaceClaim.Api.V22.Geometry.Frame;
using Matrix = SpaceClaim.Api.V22.Geometry.Matrix;

using Cryptlex;


namespace SpaceClaim.Api.V22.Examples
{
    partial class DXFSelectionCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.DXFSelection";

        public DXFSelectionCapsule()
          : base(CommandName, Resources.DXFSelectionCommandText, Resources.DXFSelection, Resources.DXFSelectionCommandHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled so the command is unavailable until an update has run the checks.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // Cleared before the try block so failed checks or a thrown LexActivatorException
            // leave it disabled.
            command.IsEnabled = false;

            try
            {
                // Product data and ID are set on every update, before the genuineness checks.
                Cryptlex.LexActivator.SetProductData("<PRODUCT_DATA>");
                Cryptlex.LexActivator.SetProductId("<PRODUCT_ID>", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int result1 = Cryptlex.LexActivator.IsLicenseGenuine();
                int result2 = Cryptlex.LexActivator.IsTrialGenuine();
                // A zero result from either check is enough; a null window or empty selection
                // still keeps it disabled.
                if ((result1 == 0) || (result2 == 0))
                    command.IsEnabled = window != null && window.ActiveContext.Selection.Count > 0;
            }
            catch (Cryptlex.LexActivatorException)
            {
                // do nothing
            }
        }
    }
}
