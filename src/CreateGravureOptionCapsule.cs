/*
 * Registers a command that, when the Cryptlex LexActivator licence check returns one of four
 * accepted codes, switches the active window to the nested Gravure tool for placing text notes on
 * planar faces. OnInitialize starts the command disabled and initialises the option controls, and
 * OnUpdate re-runs the licence check and sets IsEnabled from its result. OnExecute installs the
 * tool, which limits selection to planar faces and notes, presets three option check boxes, and
 * shows tool guide buttons for the validate and imprint commands; those commands read the
 * selection and options and create the notes.
 */
using System.ComponentModel.Design;
using System.Drawing;
using System.Windows.Forms;
using Cryptlex;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.Api.V22.Examples
{
    class CreateGravureOptionCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CreateGravureOption";

        public CreateGravureOptionCapsule()
          : base("SheetWorks_v25r1.CreateGravureOption", Resources.CreateGravureOptionText, Resources.ShowBom, Resources.CreateGravureOptionHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled so the command cannot run before OnUpdate has checked the licence;
            // the option controls read later by the validate command are initialised here.
            command.IsEnabled = false;
            GravureTextBox.Initialize();
            FileNameCheckBox.Initialize();
            FontComboBox.Initialize();
            IncrementCheckBox.Initialize();
            HeightPoliceTextBox.Initialize();
            ImprintCheckBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // Disabled first so that an exception from the licence calls leaves the command off;
            // only the switch below can turn it on.
            command.IsEnabled = false;
            // Product data for the current release
            try
            {
                // Product data and id are set before IsLicenseGenuine, which checks the stored
                // licence against them.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int ret = LexActivator.IsLicenseGenuine();
                switch (ret)
                {
                    // Any of these four result codes enables the command; every other code,
                    // including unknown ones, falls to default and disables it.
                    case LexActivator.LA_OK:
                    case LexActivator.LA_EXPIRED:
                    case LexActivator.LA_SUSPENDED:
                    case LexActivator.LA_GRACE_PERIOD_OVER:
                        string ok = "License is activated: " + ret.ToString();
                        command.IsEnabled = true;
                        break;
                    default:
                        string notok = "License is not activated: " + ret.ToString();
                        command.IsEnabled = false;
                        break;
                }
            }
            catch (LexActivatorException e)
            {
                // On a LexActivator error the code and message are shown in a message box, and
                // IsEnabled stays false from the first assignment.
                string exception = "Error code: " + e.Code.ToString() + " Error message: " + e.Message;
                MessageBox.Show(exception);
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            // With no active window there is nowhere to install the tool, so execution does
            // nothing.
            if (window == null)
                return;
            window.SetTool(new Gravure());
        }

        private class Gravure : Tool
        {
            public override string OptionsXml => Resources.GravureOptions;

            double NoteDiameter;

            public Gravure()
                : base(InteractionMode.Solid)
            {
            }

            protected override void OnInitialize()
            {
                InitializeToolGuides();

                // Each time the tool starts, the file-name, increment and imprint boxes are
                // checked, so the validate command defaults to numbered part-name notes followed
                // by the imprint script.
                FileNameCheckBox.Command.IsChecked = true;
                IncrementCheckBox.Command.IsChecked = true;
                ImprintCheckBox.Command.IsChecked = true;
            }

            void InitializeToolGuides()
            {
                ToolGuideLayout layout = new ToolGuideLayout();
                // The guide buttons are looked up by their registered command names, so these
                // strings must match the names the other capsules register under.
                layout.AddButton(Command.GetCommand("SheetWorks_v25r1.CreateGravureValidate"));
                layout.AddButton(Command.GetCommand("SheetWorks_v25r1.CreateImprint"));
                SetToolGuideLayout(layout);
            }

            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // Planar faces and notes are kept; a face on any other surface type, and every
                // other object, returns null and so cannot be selected while the tool is active.
                IDesignFace planeFace = docObject as IDesignFace;
                if (planeFace != null)
                {
                    if ((planeFace.Shape as IHasTrimmedSurface).Shape.GetGeometry<Plane>() != null)
                        return planeFace;
                    else
                        return null;
                }
                INote note = docObject as INote;
                if (note != null)
                    return note;
                else
                    return null;
            }

            /// <summary>
            /// The tool does not act on clicks or drags; the work is done by the tool guide
            /// commands, which read the current selection.
            /// </summary>
            protected override bool OnClickStart(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            protected override bool OnDragEvent(System.Drawing.Point cursorPos, Line cursorRay)
            {
                return false;
            }

            private void widthCommand_TextChanged(object sender, CommandTextChangedEventArgs e)
            {
            }
        }
    }
}
