using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
//Using Cryptlex
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// An implementation of <see cref="SpaceClaim.Api.V22.Extensibility.CommandCapsule"/> which moves
    /// the selected design curves to the "marquage" layer.
    /// </summary>
    class MoveToMarquageLayerCapsule : CommandCapsule
    {
        /// <summary>
        /// The name of this command.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.MoveToMarquageLayer";
        /// <summary>
        /// Creates a new instance of the <see cref="MoveToMarquageLayerCapsule"/> class.
        /// </summary>
        public MoveToMarquageLayerCapsule()
            : base(CommandName, Examples.Properties.Resources.MoveToMarquageLayerText, Examples.Properties.Resources.Marquage, Examples.Properties.Resources.MoveToMarquageLayerHint) { }
        /// <summary>
        /// Initializes the command as disabled.
        /// </summary>
        /// <param name="command">The command that is being initialized.</param>
        protected override void OnInitialize(Command command) => command.IsEnabled = false;

        /// <summary>
        /// Update the enabled status of the command (that it can, in fact, be run), in this instance
        /// by checking the license or trial and that a window is active.
        /// </summary>
        /// <param name="command">The command that is being updated.</param>
        protected override void OnUpdate(Command command)
        {
            // The window is read once, so the enabled state below reflects the same window
            // throughout this update.
            var activeWindow = Window.ActiveWindow;

            //command can't be run = false, command can be run = true; determines if "Move To Marquage Layer" is enabled in ribbon bar
            command.IsEnabled = false;

            //If we are in trial or licensed, can run = true
            try
            {
                //First Param: ProductData. Second Param: ProductID. Found in Cryptlex dashboard.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                // The product data and ID must be set before any licence or trial query, and are
                // set again on every update.
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                //If license or trial status is 0, command can be run = true
                int CanRunCommand = LexActivator.IsLicenseGenuine();
                int IsTrialGenuine = LexActivator.IsTrialGenuine();

                // The single | evaluates both checks; a zero from either the licence or the trial
                // enables the command.
                if (CanRunCommand == 0 | IsTrialGenuine == 0)
                {
                    // A valid licence alone is not enough; without an active window the command
                    // stays disabled.
                    command.IsEnabled = activeWindow != null;
                }
            }
            catch (LexActivatorException cryptlexException)
            {
                // Licensing failures are shown to the user with both the Cryptlex code and its
                // message, and the command stays disabled.
                string message = "Error code: " + cryptlexException.Code.ToString() + " Error message: " + cryptlexException.Message;
                MessageBox.Show(message);
            }
        }
        /// <summary>
        /// Perform the action for the command. In this instance, move the selected curves to the "marquage" layer.
        /// </summary>
        /// <param name="command">The command that is being run.</param>
        /// <param name="context">The context for the command (for example, the appropriate point on which to
        /// apply the option when the command is run on a part's context menu).</param>
        /// <param name="buttonRect">The location of the command button that was clicked to run the command, 
        /// if it was run from a toolbar.</param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            //
            //Putting this here so that each time the button is clicked, the document updates
            //
            var activeWindow = Window.ActiveWindow;
            // The document, window and selection are read on each click, so the command always
            // acts on whatever window is active at that moment.
            var doc = Window.ActiveWindow.Document;
            var window = Window.ActiveWindow;
            Part part = window.Document.MainPart;
            ICollection<IDocObject> DrawDocs = window.ActiveContext.Selection;

            //Reference to layer
            Layer marquage = doc.GetLayer("marquage");
            //If marquage doesn't exist yet, create it
            if (marquage == null)
            {
                // The layer takes its colour from the saved add-in setting.
                marquage = Layer.Create(doc, "marquage", Examples.Properties.Settings.Default.LayerColorMarquage);
            }

            // The curves are moved only when a layer is available, whether it was found or just
            // created.
            if (marquage != null)
            {
                // Anything selected that is not a design curve is ignored, and an empty selection
                // changes nothing.
                foreach (DesignCurve curve in DrawDocs.OfType<DesignCurve>())
                {
                    // Clearing the curve's own colour lets it show the layer colour once it is
                    // moved.
                    curve.SetColor(null, null);
                    curve.Layer = marquage;
                }
            }
        }
    }
}
