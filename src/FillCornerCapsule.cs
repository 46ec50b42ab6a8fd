/*
 * A ribbon command that switches the active window to a tool for rounding corners. Its
 * initialisation also creates the diameter text box command, which the validate command later
 * reads. Each update enables the button only when LexActivator reports a genuine licence or trial.
 * The tool itself only limits picks to straight edges and shows the validate button in its guide;
 * the rounding happens when that button's command runs on the current selection.
 */
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Lexactivator = Cryptlex.LexActivator;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Ribbon command that opens the circular corner tool: a diameter option, picks of corner
    /// edges, and a validate button that rounds them.
    /// </summary>
    class FillCornerCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.FillCorner";

        public FillCornerCapsule()
            : base(CommandName, Resources.FillCornerText, Resources.FillCorner, Resources.FillCornerHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            // The diameter command is created once here, with its text set to "10", so it exists
            // before the validate command looks it up by name.
            CircularCornerDiameterTextBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                Lexactivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Lexactivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Lexactivator.PermissionFlags.LA_USER);
                int isLicensed = Lexactivator.IsLicenseGenuine();
                int isTrial = Lexactivator.IsTrialGenuine();
                if (isLicensed == (int)Cryptlex.LexStatusCodes.LA_OK || isTrial == (int)Cryptlex.LexStatusCodes.LA_OK)
                    command.IsEnabled = true;
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                // A licensing exception is shown to the user, and the button stays disabled.
                MessageBox.Show("Error code: " + ex.Code + " Error message: " + ex.Message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Without an active window there is nowhere to set the tool, so the click does
            // nothing.
            if (Window.ActiveWindow == null)
                return;
            Window.ActiveWindow.SetTool(new FillCorner());
        }

        private class FillCorner : Tool
        {
            public FillCorner()
                : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml => Resources.CircularCornerOptions;

            protected override void OnInitialize()
            {
                // Rendering is cleared so the tool adds no graphics of its own.
                Rendering = null;
                StatusText = Resources.CircularCornerStatusText;
                ToolGuideLayout layout = new ToolGuideLayout();
                // The guide's button runs the validate command, which rounds whatever edges are
                // selected when it is clicked.
                layout.AddButton(Command.GetCommand(FillCornerValidateCapsule.CommandName));
                SetToolGuideLayout(layout);
            }

            /// <summary>
            /// Only straight edges can be picked: the corners to round.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                IDesignEdge edge = docObject as IDesignEdge;
                // Curved edges and anything that is not an edge map to null, so they cannot be
                // picked while this tool is active.
                return edge != null && edge.Shape.Geometry is Line ? edge : null;
            }
        }
    }
}
