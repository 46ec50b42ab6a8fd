/*
 * Adds a command that shows a fixed message box when executed; the GrugeageEdge tool lists it as
 * the first button of its tool guide layout.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    class CommandSpaceClaimValidateCapsule : CommandCapsule
    {
        public CommandSpaceClaimValidateCapsule()
            : base(CommandName, Resources.ValidateText, Resources.ValidateImage, Resources.ValidateHint) { }
        public const string CommandName = "SheetWorks_v25r1.CommandSpaceClaimValidate";
        protected override void OnUpdate(Command command)
        {
            // Reads the active window but sets no command state, unlike the license-gated
            // capsules.
            Window window = Window.ActiveWindow;
        }
        
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            
            // Shows a message box with a fixed text and makes no change to the document.
            CommandSpaceClaimValidate();

        }
       
        static void CommandSpaceClaimValidate() {
           
            MessageBox.Show("hello");


        }
    }
}
