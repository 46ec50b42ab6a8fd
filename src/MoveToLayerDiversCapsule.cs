/*
 * A ribbon command that puts the selected objects on a layer named "divers". If the document has
 * no such layer, it is created with a fixed colour. The move itself is left to
 * MoveToLayerTubeCapsule.MoveToLayer. The command is enabled only when LexActivator returns 0 for
 * the licence or trial check and an active window has a non-empty selection.
 */
using SpaceClaim.Api.V22.Extensibility;
using System.Drawing;
using Cryptlex;
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Examples
{
    class MoveToLayerDiversCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.MoveToLayerDivers";

        public MoveToLayerDiversCapsule()
            : base(CommandName,
                    Properties.Resources.MoveToLayerDiversText,
                    Properties.Resources.Layer,
                    Properties.Resources.MoveToLayerDiversHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // The command is disabled until the first update has run.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // The command is reset first, so an exception, which is caught and ignored below,
            // leaves it disabled.
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA_2");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int genuineStatus = Cryptlex.LexActivator.IsLicenseGenuine();
                int TrialStatus = Cryptlex.LexActivator.IsTrialGenuine();

                if (genuineStatus == 0 || TrialStatus == 0) //licence ou période d'essai valide
                {
                    // Both an active window and at least one selected item are needed, because
                    // execution reads the window's document and moves that selection.
                    command.IsEnabled = ((window != null) && (window.ActiveContext.Selection.Count != 0));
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

            // The divers layer gets the colour the classify commands give it.
            Layer layerDivers = doc.GetLayer("divers");
            // The layer is looked up by name and created only when missing, so repeated runs reuse
            // the same layer.
            if (layerDivers == null)
            {
                layerDivers = Layer.Create(doc, "divers", Color.FromArgb(255, 175, 143, 175));
            }

            // The layer's name is passed along with the layer object itself.
            MoveToLayerTubeCapsule.MoveToLayer(window.ActiveContext.Selection, layerDivers, "divers");
        }
    }
}
