/*
 * Registers a SpaceClaim command that is enabled only when a LexActivator license or trial check
 * returns zero, and that, when run, colors the bodies of the active window's main part blue. The
 * base constructor takes the command name, label, image and hint from resources. OnUpdate repeats
 * the license check whenever SpaceClaim asks for the command's state, and OnExecute does the
 * coloring.
 */
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22;
using System.Security.Cryptography;

namespace SpaceClaim.Api.V22.Examples
{
    class AddColorEdgesCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.AddColorEdges";

        public AddColorEdgesCapsule()
            : base(CommandName, Resources.SuppressColorCurvesText, Resources.CreateImprint, Resources.SuppressColorCurvesHint)
        {

        }


        protected override void OnInitialize(SpaceClaim.Api.V22.Command command)
        {
            // Disabled until OnUpdate runs its license check.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(SpaceClaim.Api.V22.Command command)
        {
            // Starts disabled, so an exception from the license calls, which is caught and
            // ignored, leaves the command unavailable.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int licenseGenuine = LexActivator.IsLicenseGenuine();
                int trialGenuine = LexActivator.IsTrialGenuine();
                if (licenseGenuine == 0 || trialGenuine == 0)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException ex)
            {
            }

        }


        protected override void OnExecute(SpaceClaim.Api.V22.Command command, SpaceClaim.Api.V22.ExecutionContext context, Rectangle buttonRect)
        {
            // With no open window there is no part to color, so the command does nothing.
            if (Window.ActiveWindow == null)
                return;
            Document doc = Window.ActiveWindow.Document;

            Window doc2 = Window.ActiveWindow;
            Part mainPart = doc2.Document.MainPart;

            ICollection<DesignBody> active = mainPart.Bodies;

            List<DesignBody> confirmedBodies = new List<DesignBody>();

            foreach (DesignBody body in active)
            {
                body.SetColor(null, System.Drawing.Color.Blue);

                ICollection<DesignEdge> edges = body.Edges;
            }
        }

    }
}
