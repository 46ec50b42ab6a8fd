/*
 * Adds a license-gated command that switches the active window to a custom tool. The tool's guide
 * bar holds a validate command followed by a group of built-in sketch and modeling commands. On
 * initialization the capsule also creates a command named Rectangle through CommandSpaceClaimCB.
 * OnUpdate enables the command when the license check or the trial check returns LA_OK, and shows
 * a message box when the licensing library throws. OnExecute installs a new GrugeageEdge tool,
 * which builds its tool guides in its own OnInitialize.
 */
using SpaceClaim.Api.V22 ;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;
using System.Drawing;
using System.Windows.Forms;


namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Creates a command under the name Rectangle with the label Box, and exposes it by looking
    /// that name up again.
    /// </summary>
    static class CommandSpaceClaimCB
    {
        const string commandName = "Rectangle";
        const string commandText = "Box";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.Text = commandText;
            
        }

        public static Command Command
        {
            // Looked up by name on each access, so it returns whatever command is registered under
            // Rectangle at that moment.
            get { return Command.GetCommand(commandName); }
        }
    }

    class CommandSpaceClaimCapsule : CommandCapsule
    {
        public  CommandSpaceClaimCapsule()
            : base(CommandName, Resources.CommandSpaceClaimText, Resources.CommandSpaceClaim1, Resources.CommandSpaceClaimHint) { }
        public const string CommandName = "SheetWorks_v25r1.CommandSpaceClaim";
       
        
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
            // Creates the Rectangle command as part of this capsule's initialization.
            CommandSpaceClaimCB.Initialize();


        }
        
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;

            string productData = "YOUR_PRODUCT_DATA";
            string productId = "YOUR_PRODUCT_ID";
            try
            {
                LexActivator.SetProductData(productData);
                LexActivator.SetProductId(productId, LexActivator.PermissionFlags.LA_USER);

                int rs = LexActivator.IsLicenseGenuine();

                int rt = LexActivator.IsTrialGenuine();
                // Both library calls have already run by this point; here || means the trial
                // result is compared only when the license result is not LA_OK.
                if (rs == LexActivator.LA_OK  || rt == LexActivator.LA_OK)
                {
                    string message = "License is activated: " + rs;
                    command.IsEnabled = true;
                }
                else
                {
                    string message = "License is not activated: " + rs;
                    command.IsEnabled = false;
                }
                
            }
            catch (LexActivatorException ex)
            {
                // Unlike the other license-gated commands, this one reports a licensing exception
                // to the user with its error code and message; the command stays disabled.
                string message = "Error code: " + ex.Code + " Error message: " + ex.Message;
                MessageBox.Show(message);


            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
           
            // Does nothing when no window is active.
            Window window = Window.ActiveWindow;         
            if (window == null)
                return;
            // Each execution installs a fresh tool instance in the active window.
            window.SetTool(new GrugeageEdge());


        }
        /// <summary>
        /// Tool in solid interaction mode; it leaves clicks and drags unhandled and only supplies
        /// its options XML and a tool guide layout.
        /// </summary>
        private class GrugeageEdge : Tool
        {
            private string type;

            public GrugeageEdge()
                : base(InteractionMode.Solid)
            {
            }
            public override string OptionsXml
            {
                // The options panel content comes from the resource string
                // CommandSpaceClaimOptions.
                get { return Resources.CommandSpaceClaimOptions; }
            }
            protected override void OnInitialize()
            {
                this.InitializeToolGuides();
            }
            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
               
                // Returning false marks the click as not handled by this tool; OnDragEvent does
                // the same for drags.
                return false;
            }
            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            /// <summary>
            /// The layout puts one button first, found by the same name that
            /// CommandSpaceClaimValidateCapsule registers. Twelve built-in commands looked up by
            /// name follow as a single group, with 3 as the group's first argument.
            /// </summary>
            private void InitializeToolGuides()
            {
              
                ToolGuideLayout layout = new ToolGuideLayout();
                layout.AddButton(Command.GetCommand("SheetWorks_v25r1.CommandSpaceClaimValidate"));
                // The Rectangle entry resolves to whatever command is registered under that name,
                // which CommandSpaceClaimCB also creates.
                layout.AddButtonGroup(3, new Command[] { Command.GetCommand("Line"),
                                                                   Command.GetCommand("Circle"),
                                                                   Command.GetCommand("Rectangle"),
                                                                   Command.GetCommand("SubDCreateTool"),
                                                                   Command.GetCommand("PullTool"),
                                                                   Command.GetCommand("HideFace"),
                                                                   Command.GetCommand("Fill"),
                                                                   Command.GetCommand("Select"),
                                                                   Command.GetCommand("ShowAll"),
                                                                   Command.GetCommand("OpenComponent"),
                                                                   Command.GetCommand("SmtMove"),
                                                                   Command.GetCommand("Spline")});
                SetToolGuideLayout(layout);

            }
        }
    }
}
