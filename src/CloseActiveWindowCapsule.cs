/*
 * Closes the active window through a command button that is enabled only while a Cryptlex license
 * or trial checks out as genuine. OnUpdate reruns the license check each time the command state is
 * refreshed, and OnExecute closes whichever window is active when the button is pressed.
 */
using System;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;
using System.Drawing;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Snap;

namespace SpaceClaim.Api.V22.Examples
{
    [CLSCompliant(false)]
    class CloseActiveWindowCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CloseActiveWindow";

        public CloseActiveWindowCapsule()
            : base(CommandName, Resources.CloseActiveWindowText, Resources.CloseWindows, Resources.CloseActiveWindowHint)
        { }

        /// <summary>
        /// Starts disabled so the button stays greyed out until the first OnUpdate has checked the
        /// license.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            //Defaults
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {

            Window window = Window.ActiveWindow;
            // Disabled before the check, so a failed check or a thrown LexActivatorException
            // leaves the button off.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int licensed = LexActivator.IsLicenseGenuine();
                int licensedTrial = LexActivator.IsTrialGenuine();

                // A genuine full license or a genuine trial is enough; both must fail for the
                // command to stay disabled.
                if (licensed == LexActivator.LA_OK || licensedTrial == LexActivator.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }

            //Handle trial expiration errors etc.
            catch (LexActivatorException)
            {
            }

        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            CloseActiveWindow();
        }

        private static void CloseActiveWindow()
        {
            Window window = Window.ActiveWindow;
            // With no active window there is nothing to close, so the command does nothing.
            if (window != null)
                window.Close();

        }

    }
}
