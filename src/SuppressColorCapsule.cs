/*
 * Removes the color from every face of every design body in the document's main part and the parts
 * below it, whichever part is active. The button is enabled only while a Cryptlex license or trial
 * is genuine, and the action does nothing without an active window.
 */
using System;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    [CLSCompliant(false)]
    class SuppressColorCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.SuppressColor";

        public SuppressColorCapsule()
            : base(CommandName, Resources.SuppressColorText, Resources.SuppressColor, Resources.SuppressColorHint)
        { }

        protected override void OnInitialize(Command command)
        {
            //Defaults
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset to disabled so that both a failed check and a thrown LexActivatorException
            // leave the button off.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int licensed = LexActivator.IsLicenseGenuine();
                int licensedTrial = LexActivator.IsTrialGenuine();

                // Either a genuine license or a genuine trial enables the command.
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
               if (Window.ActiveWindow == null)
                   return;
               Document doc = Window.ActiveWindow.Document;
               Window window = Window.ActiveWindow;

               Part thisPart = window.Document.MainPart;
               // Starting from the main part rather than the active part means bodies in every
               // part below it are cleared as well.
               var bodies = thisPart.GetDescendants<IDesignBody>();

               foreach (IDesignBody body in bodies)
               {
                   var faces = body.Faces;
                   foreach (IDesignFace face in faces)
                   {
                       // Setting null clears any face color, including colors set by the other
                       // commands such as black markers or a blue face.
                       face.Master.SetColor(null, null);
                   }
               }

        }
    }
}
