/*
 * Adds a command that asks a yes/no question and then closes every open window whose scene is a
 * drawing sheet, leaving other windows open. The command is enabled only while LexActivator
 * reports a genuine license or trial, and a LexActivatorException leaves it disabled. Unlike the
 * analysis command, it does not need an active window.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Drawing;
using Cryptlex;

using System.Security.Principal;

namespace SpaceClaim.Api.V22.Examples
{
    internal class CloseDrawingCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CloseDrawing";
        public CloseDrawingCapsule()
        : base(CommandName, Resources.CloseDrawingText, null, Resources.CloseDrawingHint)
        {
        }
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // Cleared first so that any failed check or exception keeps the command off.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int retLicense = LexActivator.IsLicenseGenuine();
                int retTrial = LexActivator.IsTrialGenuine();

                if ((retLicense == LexStatusCodes.LA_OK) | (retTrial == LexStatusCodes.LA_OK))
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException) { }
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            CloseDrawing();
        }
        private static void CloseDrawing()
        {
            // The window list is read before the prompt, and answering No closes nothing.
            System.Collections.Generic.ICollection<Window> allWindows = Window.AllWindows;
            DialogResult result1 = MessageBox.Show(Properties.Resources.MessageCloseDrawingText, Properties.Resources.MessageCloseHint, MessageBoxButtons.YesNo);
            if (result1 == DialogResult.Yes)
            {
                foreach (Window theWindow in allWindows)
                {
                    // A window counts as a drawing when the text of its scene root equals the
                    // DrawingSheet type name; model windows fail this test and stay open.
                    if (theWindow.Scene.Root.ToString() == "SpaceClaim.Api.V22.DrawingSheet")
                    {
                        theWindow.Close();
                    }
                }
            }
        }
    }
}
