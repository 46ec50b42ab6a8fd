/*
 * Adds a command that is enabled only when the licence or trial check passes and the active window
 * shows a flat pattern or a drawing sheet. Running it just executes the CreateNotes command by
 * name, which builds the note.
 */
using System;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;

using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// The notes of CreateNotes (name, thickness, material, quantity, bends, perimeter, cut-outs,
    /// format) for the DXF files of a Bystronic machine: runs CreateNotes.
    /// </summary>
    internal class CreateNotesBystronicCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CreateNotesBystronic";

        public CreateNotesBystronicCapsule() : base(CommandName, Resources.CreateNotesBystronicText, Resources.CreateNotes, Resources.CreateNotesBystronicHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // Disabled first, so a failed check or an exception leaves the command off.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Both checks run on every update, and either one returning 0 is enough to enable
                // the command.
                int licenseresult = LexActivator.IsLicenseGenuine();
                int trialresult = LexActivator.IsTrialGenuine();

                // Enabled where CreateNotes is: a flat pattern or a drawing sheet.
                if ((licenseresult == 0) | (trialresult == 0))
                {
                    // The && skips reading ActiveContext when no window is open.
                    command.IsEnabled = (window != null) && (window.ActiveContext.ActivePart.Type == PartType.FlatPattern || window.Scene is DrawingSheet);
                }
            }
            catch (LexActivatorException ex)
            {
                // The command stays disabled after this error is shown.
                String text = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(text);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // Relies on CreateNotes being registered under this constant.
            Command.Execute(CreateNotesCapsule.CommandName);
        }
    }
}
