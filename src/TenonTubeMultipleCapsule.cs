using System.Drawing;
using System.Windows.Forms;

using SpaceClaim.AddInLibrary;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System.Linq;

namespace SpaceClaim.Api.V22.Examples
{
    class TenonTubeMultipleCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.TenonTubeMultiple";

        public TenonTubeMultipleCapsule()
            : base(CommandName, Resources.TenonTubeText, Resources.TenonTube, Resources.TenonTubeHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled; OnUpdate enables it only after a license or trial check passes.
            command.IsEnabled = false;
            // Initialize commands as needed.
            TenonTubeMultipleLengthSpinBox.Initialize();
            TenonTubeMultipleQtySpinBox.Initialize();
            TenonTubeMultipleGapLengthSpinBox.Initialize();
            TenonTubeMultipleGapWidthSpinBox.Initialize();
            TenonTubeMultipleGapHeigthSpinBox.Initialize();
            TenonTubeMultipleGapTextBox.Initialize();
            // This resolves to the top-level GapHeightTextBox; the nested class of the same name
            // is private to its outer class.
            GapHeightTextBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // Reset to disabled on every update, so a failed or throwing check leaves the command
            // unavailable.
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int  _license = Cryptlex.LexActivator.IsLicenseGenuine();
                int  _trial = Cryptlex.LexActivator.IsTrialGenuine();

                // Check the license status

                if (_license == Cryptlex.LexStatusCodes.LA_OK || _trial == Cryptlex.LexStatusCodes.LA_OK)
                {
                    var _licenseMessage = "License is activated: " + _license;

                    // Accessible
                    command.IsEnabled = true;
                }
                else
                {
                    var _licenseMessage = "License is not activated: " + _license;

                    // Not accessible
                    command.IsEnabled = false;
                }

            }
            catch (Cryptlex.LexActivatorException exception)
            {
                var message = "Error code: " + exception.Code + " Error message: " + exception.Message;

                System.Windows.Forms.MessageBox.Show(message);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            window.SetTool(new TenonTubeMultiple());

        }

        class TenonTubeMultiple : Tool
        {
            private double TenonTubeMultipleHeigth;
            private double TenonTubeMultipleGapLength;
            public TenonTubeMultiple()
                : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml
            {
                get
                {
                    //
                    // The options xml is read in from a resource file. You can use hand-edited
                    // xml or the designer tool to create an options xml file.
                    return Resources.TenonTubeMultipleOptions;

                }
            }

            protected override void OnInitialize()
            {
                // Clears any rendering and restores the status text before the guides are built.
                Reset(); // clean up

                // Set up the tool guides
                //
                // note: the tool guides need to be initialized here because they can change when the tool
                // starts to run, for example if a resource filter is applied.
                InitializeToolGuides();
              
            }

           

            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Geometry.Line cursorRay)
            {
              
                // Returning false leaves clicks to the default selection handling; the work
                // happens in the validate button.
                return false;
            }

            /// <summary>
            ///  Handles initialization of the tool guides
            /// </summary>
            private void InitializeToolGuides()
            {
              
                ToolGuideLayout toolGuides = new ToolGuideLayout();
                // The validate button is the only tool guide, so the tool acts only when it is
                // pressed.
                toolGuides.AddButton(Command.GetCommand(TenonTubeMultipleValidateCapsule.CommandName));

                SetToolGuideLayout(toolGuides);
            }

          

            /// <summary>
            /// Clears down the tool and rendering
            /// </summary>
            private void Reset()
            {
               
                // Clear down any previous rendering
                Rendering = null;

                // Set the status info back to the original message
                StatusText = Resources.TenonTubeStatusText;
            }
            
        }
    }
}
