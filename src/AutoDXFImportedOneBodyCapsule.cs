/*
 * Registers a SpaceClaim command that, when a window is active, runs ClassifySheetMetalPart,
 * convertirLayer and DXFLayer in that order without asking for confirmation. Its enabled state
 * uses the same LexActivator check as the multibody command. The check is recomputed on each
 * update, enables the command when the license or the trial query returns zero, and leaves it
 * disabled if LexActivator throws.
 */
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System;
using System.Windows.Forms;
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Cryptlex;
using Dapper;
using Microsoft.CSharp;
using System;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Geometry;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using Plane = SpaceClaim.Api.V22.Geometry.Plane;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using System;
using System.CodeDom;
using System.CodeDom.Compiler;
using System.Drawing;
using System.Windows.Forms;
using Microsoft.CSharp;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    class AutoDXFImportedOneBodyCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier under which SpaceClaim registers this command, using the same prefix as the
        /// commands it invokes.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.AutoDXFImportedOneBody";

        /// <summary>
        /// Label, Qty1 icon and hint come from the add-in resources; the hint is the resource named
        /// SuppressColorCurvesHint.
        /// </summary>
        public AutoDXFImportedOneBodyCapsule()
          : base(CommandName, Resources.AutoDXFImportedOneBodyText, Resources.Qty1, Resources.SuppressColorCurvesHint)
        { }
        protected override void OnInitialize(Command command)
        {
            // Disabled until the first OnUpdate performs the license check.
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Opérations d'initialisation
            command.IsEnabled = false;
            // A LexActivatorException is swallowed, so a failed check keeps the disabled state set
            // just above.
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                Int32 IsLicenseGenuine = LexActivator.IsLicenseGenuine();
                Int32 IsTrialGenuine = LexActivator.IsTrialGenuine();
                // Both conditions are evaluated by the non-short-circuit |, and a zero from either
                // query enables the command.
                if (IsLicenseGenuine == 0 | IsTrialGenuine == 0)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {

            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Without an open window there is no document to act on, so nothing runs.
            if (Window.ActiveWindow == null)
                return;
            Document partDoc = Window.ActiveWindow.Document;
            // Runs straight through, unlike the multibody command, which first asks the user to
            // confirm.
            Command.Execute("SheetWorks_v25r1.ClassifySheetMetalPart");
            Command.Execute("SheetWorks_v25r1.convertirLayer");
            Command.Execute("SheetWorks_v25r1.DXFLayer");
        }
    }
}
