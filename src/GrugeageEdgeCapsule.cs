/*
 * Provides a command that, when licensed, puts an edge-picking tool into the active window.
 * OnInitialize creates the companion option commands (gap, sphere diameter and tolerance text
 * boxes plus two further commands) with their default text before the tool is used. The tool takes
 * its options panel from a resource, accepts only design edges in the selection and does not
 * consume clicks or drags. Its tool guide shows a button bound to the command named
 * GrugeageEdgeValidate.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System.Drawing;
    using System.Windows;
    using System.Windows.Forms;
    using SpaceClaim.Api.V22;
    using SpaceClaim.Api.V22.Geometry;
    using SpaceClaim.Api.V22.Display;
    using SpaceClaim.Api.V22.Modeler;
    using SpaceClaim.Api.V22.Extensibility;
    using Point = System.Drawing.Point;
    using Application = SpaceClaim.Api.V22.Application;
    using Lexactivator = Cryptlex.LexActivator;

    class GrugeageEdgeCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.GrugeageEdge";

        /// <summary>
        /// Defines the command created by this capsule.
        /// </summary>
        public GrugeageEdgeCapsule() : base(CommandName, Properties.Resources.GrugeageEdgeText, Properties.Resources.GrugeageEdge, Properties.Resources.GrugeageEdgeHint)
        { }

        protected override void OnInitialize(Command command)
        {
            // Stays disabled until OnUpdate finds a genuine license or trial.
            command.IsEnabled = false;
            // Each option command is created here once; the static Command properties later find
            // them by name.
            GrugeageEdgeGapTextBox.Initialize();
            GrugeageEdgeDiametreSphereTextBox.Initialize();
            GrugeageEdgeDiametreSphereCB.Initialize();
            GrugeageEdgeTolTextBox.Initialize();
            GrugeageEdgeSplineCB.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // Disabled first so the command stays off when the license check throws.
            command.IsEnabled = false;
            //Licensing mechanism added
            try
            {
                Lexactivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Lexactivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Lexactivator.PermissionFlags.LA_USER);
                int isLicensed = Lexactivator.IsLicenseGenuine();
                int isTrial = Lexactivator.IsTrialGenuine();
                if (isLicensed == (int)Cryptlex.LexStatusCodes.LA_OK || isTrial == (int)Cryptlex.LexStatusCodes.LA_OK)
                {
                    string message = "License is activated: " + isLicensed;
                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + isLicensed;
                    command.IsEnabled = false;
                }
            }
            catch (Cryptlex.LexActivatorException ex)
            {
                // The Cryptlex error code and message are shown to the user, and the command
                // remains disabled.
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            // Replaces the active tool in the window with a new edge tool.
            window.SetTool(new GrugeageEdge());
        }

        private class GrugeageEdge : Tool
        {
            string type;

            public GrugeageEdge() : base(InteractionMode.Solid)
            { }

            public override string OptionsXml
            {
                get { return Properties.Resources.GrugeageEdgeOptions; }
            }

            protected override void OnInitialize()
            {
                Reset();
                InitializeToolGuides();
            }

            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // The as-cast returns null for anything that is not an IDesignEdge, which keeps it
                // out of the selection.
                return docObject as IDesignEdge;
            }

            protected override bool OnClickEvent(Point cursorPos, Line cursorRay)
            {
                // Returning false leaves clicks unhandled, so the default selection behaviour
                // still applies.
                return false;
            }

            protected override bool OnDragEvent(Point cursorPos, Line cursorRay)
            {
                return false;
            }

            void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // The button is found by command name, so it depends on that command being
                // registered under exactly this string.
                layout.AddButton(Command.GetCommand("SheetWorks_v25r1.GrugeageEdgeValidate"));
                SetToolGuideLayout(layout);
            }

            void Reset()
            {
                // Clears any custom rendering and shows the prompt from the resources.
                Rendering = null;
                StatusText = Properties.Resources.GrugeageStatus;
            }
        }
    }
}
