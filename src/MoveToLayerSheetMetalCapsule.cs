/*
 * A ribbon command that moves the selected objects to a layer named "sheet". If the document has
 * none, the layer is created with its colour taken from the CB_color_sheetText user setting.
 * Updates enable the command only when LexActivator returns 0 for either the licence or the trial
 * check and an active window has a selection. The move is delegated to
 * MoveToLayerTubeCapsule.MoveToLayer.
 */
using SpaceClaim.Api.V22.Extensibility;
using System.Drawing;
using Cryptlex;
using SpaceClaim.Api.V22;

namespace SpaceClaim.Api.V22.Examples
{
    class MoveToLayerSheetMetalCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.MoveToLayerSheetMetal";

        public MoveToLayerSheetMetalCapsule()
            : base(CommandName,
                    Properties.Resources.MoveToLayerSheetMetalText,
                    Properties.Resources.LayerSheet,
                    Properties.Resources.MoveToLayerSheetMetalHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // The command is disabled until an update has checked the licence and the selection.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // The command is cleared before the check, so an exception, caught and ignored below,
            // keeps it disabled.
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA_2");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int genuineStatus = Cryptlex.LexActivator.IsLicenseGenuine();
                int TrialStatus = Cryptlex.LexActivator.IsTrialGenuine();

                if (genuineStatus == 0 || TrialStatus == 0) //licence ou période d'essai valide
                {
                    // An empty selection disables the command, since execution would have nothing
                    // to move.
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

            // The sheet layer gets the colour the classify commands give it.
            Layer layerSheet = doc.GetLayer("sheet");
            // Only a missing layer is created; an existing "sheet" layer keeps its own colour even
            // if the setting has changed since.
            if (layerSheet == null)
            {
                // The colour setting is read only at the moment the layer is first created.
                layerSheet = Layer.Create(doc, "sheet", Properties.Settings.Default.CB_color_sheetText);
            }

            MoveToLayerTubeCapsule.MoveToLayer(window.ActiveContext.Selection, layerSheet, "sheet");
        }
    }
}
