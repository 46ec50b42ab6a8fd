/*
 * Puts every design body of the active document back on the base layer, named Calque0 or Layer0,
 * and removes the classification tag from the bodies' part masters. It then runs the
 * RemoveEmptyLayer command. The command starts disabled, and OnUpdate enables it only when a
 * window is open and the license or trial check passes.
 */
using SpaceClaim.Api.V22.Extensibility;
using System.Drawing;
using System.Windows;
using System.Data.OleDb;
using Cryptlex;
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Examples
{
    class MoveToLayer0Capsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.MoveToLayer0";

        public MoveToLayer0Capsule()
            : base(CommandName,
                    Properties.Resources.MoveToLayer0Text,
                    Properties.Resources.CreateLayers,
                    Properties.Resources.MoveToLayer0Hint)
        {
        }
        /// <summary>
        /// Stays disabled until the first OnUpdate has run the license check.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;

        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA_2");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int genuineStatus = Cryptlex.LexActivator.IsLicenseGenuine();
                int TrialStatus = Cryptlex.LexActivator.IsTrialGenuine();

                if (genuineStatus == 0 || TrialStatus == 0) //licence ou période d'essai valide
                {
                    // Also requires an open window, since OnExecute reads Window.ActiveWindow
                    // without testing it.
                    command.IsEnabled = window != null;
                }

            }
            catch (Cryptlex.LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Document doc = window.Document;
            Part rootMaster = Window.ActiveWindow.Document.MainPart;

            Layer layer0 = null;

            // The base layer is looked up under both its French and English names; layer0 takes
            // whichever one is found, and when both or neither exist it stays null.
            Layer layer1 = doc.GetLayer("Calque0");
            Layer layer2 = doc.GetLayer("Layer0");

            if (layer1 == null)
            {
                layer0 = layer2;
            }
            if (layer2 == null)
            {
                layer0 = layer1;
            }


            foreach (IDesignBody body in rootMaster.GetDescendants<IDesignBody>())
            {
                // Several occurrences can share one part master; after the first deletion
                // ContainsKey returns false, so later bodies of that master skip the delete.
                if (body.GetAncestor<IPart>().Master.CustomProperties.ContainsKey("classification"))
                    body.GetAncestor<IPart>().Master.CustomProperties["classification"].Delete();

                // The layer is set on the body master, so all occurrences of that body move
                // together.
                body.Master.Layer = layer0; 
            }
            // Runs the command registered as SheetWorks_v25r1.RemoveEmptyLayer once all bodies
            // have been moved.
            Command.Execute("SheetWorks_v25r1.RemoveEmptyLayer");
        }
    }
}
