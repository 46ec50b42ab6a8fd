/*
 * Defines a command that runs the script file CreateImprint.scscript from the add-in's zh-Hans
 * folder under ProgramData. The command is enabled only when a window is open and LexActivator
 * returns a zero license or trial status. A licensing exception is shown in a message box with its
 * code and message.
 */
using System.Windows.Forms;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;
using System.Drawing;
using System.IO;

namespace SpaceClaim.Api.V22.Examples
{
    class CreateImprintCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CreateImprint";

        public CreateImprintCapsule()
            : base(
                CommandName,
                Resources.CreateImprintText,
                Resources.CreateImprint,
                Resources.CreateImprintHint
            )
        { }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        /// <summary>
        /// The command is off by default. It turns on only after a zero license or trial status,
        /// and then only if a window is active.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
                LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int licenseGenuine = LexActivator.IsLicenseGenuine();
                int trialGenuine = LexActivator.IsTrialGenuine();

                if (licenseGenuine == 0 || trialGenuine == 0)
                {
                    command.IsEnabled = window != null;
                }
            }
            catch (LexActivatorException ex)
            {
                // The error code and message are reported to the user instead of being swallowed.
                string message1 = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(message1);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // The root, the add-in name and zh-Hans combine into
            // C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\SheetWorks_v25r1\zh-Hans\, and
            // Path.Combine then appends CreateImprint.scscript.
            string addInRootPath = "C:\\ProgramData\\SpaceClaim\\AddIns\\SpaceClaimTools\\";
            string addInName = "SheetWorks_v25r1";

            // Chemin vers le répertoire de python
            string pythonScriptPath = addInRootPath + addInName + "\\zh-Hans\\";
            string pythonFile = "CreateImprint.scscript";

            // The imprint operation itself is done by the script that PythonRunner runs.
            PythonRunner.RunPythonFile(Path.Combine(pythonScriptPath, pythonFile));

        }
    }
}
