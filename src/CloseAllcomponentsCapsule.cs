/*
 * Defines a command that closes each window whose active part does not match the document's main
 * part, which leaves the main-part windows open. The command starts disabled. OnUpdate re-enables
 * it only when the LexActivator license status or trial status returns zero.
 */
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Cryptlex;
using System.Runtime;

namespace SpaceClaim.Api.V22.Examples
{
    class CloseAllcomponentsCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CloseAllcomponents";

        public CloseAllcomponentsCapsule() :
          base(
              CommandName,
              Resources.CloseAllcomponentsText,
              Resources.CloseWindows,
              Resources.CloseAllcomponentsHint
              )
        { }

        /// <summary>
        /// Starts disabled, so the button stays off until the first license check runs in OnUpdate.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(
          Command command)
        {
            Window window = Window.ActiveWindow;

            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
                LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int licenseGenuine = LexActivator.IsLicenseGenuine();
                int trialGenuine = LexActivator.IsTrialGenuine();

                // A zero license status or a zero trial status enables the command. A
                // LexActivatorException is ignored and leaves it disabled. No active window is
                // required here.
                if (licenseGenuine == 0 | trialGenuine == 0) { command.IsEnabled = true; }
            }

            catch (LexActivatorException)
            {
            }

        }


        protected override void OnExecute(
          Command command,
          ExecutionContext context,
          Rectangle buttonRect)
        {
            CloseAll();

        }


        /// <summary>
        /// Goes through every open window and compares the display name of its active part's master
        /// with the display name of its document's main part. Only windows where the names differ
        /// are closed, so a component window whose master shares the main part's display name stays
        /// open.
        /// </summary>
        static void CloseAll()
        {

            ICollection<Window> windowCol = Window.AllWindows;
            foreach (Window win in windowCol)
            {
                IPart rootPart = win.ActiveContext.ActivePart;
                Part mainPart = win.Document.MainPart;
                if (mainPart.DisplayName != rootPart.Master.DisplayName)
                {
                    win.Close();
                }
            }


        }
    }
}
