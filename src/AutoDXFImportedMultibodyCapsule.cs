/*
 * Registers a SpaceClaim command that, after the user answers Yes to a warning dialog, runs four
 * other SheetWorks commands in sequence on the active window's document. Whether the command is
 * available is recomputed in OnUpdate. There it asks Cryptlex LexActivator whether the license or
 * the trial is genuine, and enables the command only when one of those queries returns zero. Any
 * LexActivatorException leaves the command disabled. OnExecute does nothing when no window is
 * active.
 */
using System;
using System.Data.SQLite;
using System.Drawing;
using System.Threading;
using System.Windows.Forms;
using Microsoft.CSharp;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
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

namespace SpaceClaim.Api.V22.Examples
{
    class AutoDXFImportedMultibodyCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier under which the command is registered, sharing the SheetWorks_v25r1 prefix
        /// with the commands chained in OnExecute.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.AutoDXFImportedMultibody";

        public AutoDXFImportedMultibodyCapsule()
          : base(CommandName, Resources.AutoDXFImportedMultibodyText, Resources.DXFAuto, Resources.AutoDXFImportedMultibodyHint)
        { }
        protected override void OnInitialize(Command command)
        {
            // Starts disabled so the button stays unavailable until OnUpdate has run its license
            // check.
            command.IsEnabled = false;

        }
        protected override void OnUpdate(Command command)
        {
            // Opérations d'initialisation
            command.IsEnabled = false;
            try
            {
                // Product data and ID are set on every update, before the genuineness queries that
                // depend on them.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                Int32 IsLicenseGenuine = LexActivator.IsLicenseGenuine();
                Int32 IsTrialGenuine = LexActivator.IsTrialGenuine();
                // The single | evaluates both queries each time; for example, a nonzero license
                // result with a zero trial result still enables the command.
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
            if (Window.ActiveWindow == null)
                return;
            Document partDoc = Window.ActiveWindow.Document;

            // Choosing No closes the dialog and does nothing else, so only Yes starts the chain.
            DialogResult dialogResult = MessageBox.Show(Resources.messageBreak, "Avertissement", MessageBoxButtons.YesNo);
            if (dialogResult == DialogResult.No)
            {
            }
            else
            {
                // The four commands are invoked by their registered names in this fixed order.
                Command.Execute("SheetWorks_v25r1.ImportedMultiBodyCalculQty");
                Command.Execute("SheetWorks_v25r1.ImportedMultiBodyClassifySheetMetalPart");
                Command.Execute("SheetWorks_v25r1.ImportedMultiBodyConvertCapsule");
                Command.Execute("SheetWorks_v25r1.ImportedMultiBodyDXF");
            }



        }
    }

}
