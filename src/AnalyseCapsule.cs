/*
 * Adds a command that opens the FormAnalyse window. It starts disabled. On each update it is
 * enabled only when LexActivator reports a genuine license or trial and a window is active. A
 * LexActivatorException leaves it disabled.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Drawing;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    internal class AnalyseCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.Analyse";
        public AnalyseCapsule()
          : base(CommandName, Resources.AnalyseText, Resources.Analyse, Resources.AnalyseHint)
        {
        }
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // Cleared first so that a failed check or a thrown exception leaves the command
            // disabled.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int retLicense = LexActivator.IsLicenseGenuine();
                int retTrial = LexActivator.IsTrialGenuine();

                if ((retLicense == LexStatusCodes.LA_OK) | (retTrial == LexStatusCodes.LA_OK))
                {
                    command.IsEnabled = window != null;
                }
            }
            catch (LexActivatorException) { }
        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            FormAnalyse myForm = new FormAnalyse();
            // Show is modeless, so the form stays open while the user keeps working, and each
            // click opens another form.
            myForm.Show();
        }
    }
}
