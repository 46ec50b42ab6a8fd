/*
 * A ribbon command that puts the active window into a picking tool whose guide button runs
 * LinkCenterFace1 on the selection. Its update enables it whenever LexActivator reports a genuine
 * licence or trial, without looking at the window; execution checks for a window itself. The tool
 * turns every pick into its whole body, which LinkCenterFace1 then reduces to the body's largest
 * planar face.
 */
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using Lexactivator = Cryptlex.LexActivator;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Ribbon command that opens a tool picking structures (bodies); its button links the centre
    /// of each picked structure's face to its bend lines.
    /// </summary>
    class LinkCenterFaceCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.LinkCenterFace";

        public LinkCenterFaceCapsule()
            : base(CommandName, Resources.LinkCenterFaceText, Resources.ApplyBend, Resources.LinkCenterFaceHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // The command is disabled until the first update has checked the licence.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // The command is cleared first, so a failed check or an exception leaves it off.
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
                // A licensing exception is reported in a message box, and the command stays
                // disabled.
                MessageBox.Show("Error code: " + ex.Code + " Error message: " + ex.Message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // The button can be enabled with no window open, so this guard ends the click quietly.
            if (Window.ActiveWindow == null)
                return;
            Window.ActiveWindow.SetTool(new LinkCenterFace());
        }

        private class LinkCenterFace : Tool
        {
            public LinkCenterFace()
                : base(InteractionMode.Solid)
            {
            }

            protected override void OnInitialize()
            {
                // Rendering is cleared, so the tool draws nothing of its own.
                Rendering = null;
                // The status text reuses the command's hint.
                StatusText = Resources.LinkCenterFaceHint;
                ToolGuideLayout layout = new ToolGuideLayout();
                layout.AddButton(Command.GetCommand(LinkCenterFace1Capsule.CommandName));
                SetToolGuideLayout(layout);
            }

            /// <summary>
            /// A pick on a structure keeps the whole body.
            /// </summary>
            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // A picked body is kept as is. A face or edge is replaced by the body that
                // contains it, so one click selects the whole body for LinkCenterFace1.
                return docObject as IDesignBody ?? docObject.GetAncestor<IDesignBody>();
            }
        }
    }
}
