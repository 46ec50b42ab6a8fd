/*
 * Defines the ribbon command that installs a tenon tool in the active window. OnInitialize
 * registers every option control the tool uses, and OnUpdate enables the button only when
 * LexActivator reports a genuine license or trial. OnExecute switches the window to the tool and
 * syncs the corner-hole check box with a saved setting. The tool itself only shows a status text
 * and a validate button in its guide bar, and it does not handle clicks.
 */
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Drawing;
using System.Windows.Forms;

#nullable disable
namespace SpaceClaim.Api.V22.Examples
{
  internal class TenonMultipleMatrixCapsule : CommandCapsule
  {
    public const string CommandName = "SheetWorks_v25r1.TenonMultipleMatrix";

    public TenonMultipleMatrixCapsule()
      : base("SheetWorks_v25r1.TenonMultipleMatrix", Resources.TenonText, (Image) Resources.TenonImage, Resources.TenonHint)
    {
    }

    protected override void OnInitialize(Command command)
    {
      // The command starts disabled, and OnUpdate then decides its availability from the license
      // checks.
      command.IsEnabled = false;
      // Each option command is created here so that the options panel and the Value lookups can
      // find it by name.
      TenonMultipleLengthSpinBox.Initialize();
      TenonMultipleQtySpinBox.Initialize();
      TenonMultipleGapLengthTextBox.Initialize();
      TenonMultipleGapWidthTextBox.Initialize();
      TenonMultipleGapHeigthTextBox.Initialize();
      TenonMultipleHeightTextBox.Initialize();
      TenonMultipleHoleDiameterCornerTextBox.Initialize();
      HoleDiameterCornerCheckBox.Initialize();
    }

    protected override void OnUpdate(Command command)
    {
      // Resetting to disabled on each update means a thrown license error leaves the button off.
      command.IsEnabled = false;
      try
      {
        Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
        Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
        int num1 = Cryptlex.LexActivator.IsLicenseGenuine();
        int num2 = Cryptlex.LexActivator.IsTrialGenuine();
        // A zero from either a genuine license or a genuine trial enables the command.
        if (num1 == 0 || num2 == 0)
        {
          string text = "License is activated: " + (object) num1;
          command.IsEnabled = true;
        }
        else
        {
          string text = "License is not activated: " + (object) num1;
          command.IsEnabled = false;
        }
      }
      catch (Cryptlex.LexActivatorException ex)
      {
        string text = "Error code: " + (object) ex.Code + " Error message: " + ((System.Exception) ex).Message;
        // A library failure is shown in a message box on each update that throws, and the command
        // stays disabled.
        MessageBox.Show(text);
      }
    }

    protected override void OnExecute(
      Command command,
      ExecutionContext context,
      Rectangle buttonRect)
    {
      Window activeWindow = Window.ActiveWindow;
      if (activeWindow == null)
        return;
      activeWindow.SetTool((Tool) new TenonMultipleMatrixCapsule.TenonMultiple());
      // The check box follows the saved setting: true checks it and false clears it.
      if (Properties.Settings.Default.CBOptionPercageMortaise.Equals(true))
        HoleDiameterCornerCheckBox.Command.IsChecked = true;
      if (!Properties.Settings.Default.CBOptionPercageMortaise.Equals(false))
        return;
      HoleDiameterCornerCheckBox.Command.IsChecked = false;
    }

    private class TenonMultiple : Tool
    {
      private double TenonMultipleHeigth;
      private double TenonMultipleGapLength;

      public TenonMultiple()
        : base(InteractionMode.Solid)
      {
      }

      public override string OptionsXml => Resources.TenonMultipleOptions;

      protected override void OnInitialize()
      {
        this.Reset();
        this.InitializeToolGuides();
      }

      /// <summary>
      /// Returning false leaves clicks unhandled by this tool.
      /// </summary>
      protected override bool OnClickEvent(System.Drawing.Point cursorPos, Line cursorRay) => false;

      private void InitializeToolGuides()
      {
        ToolGuideLayout toolGuideLayout = new ToolGuideLayout();
        // The guide bar holds only the validate command, which is looked up by its name.
        toolGuideLayout.AddButton(Command.GetCommand("SheetWorks_v25r1.TenonMultipleMatrixValidate"));
        this.SetToolGuideLayout(toolGuideLayout);
      }

      private void Reset()
      {
        // Clearing the rendering removes any earlier preview graphic before the status text is
        // set.
        this.Rendering = (Display.Graphic) null;
        this.StatusText = Resources.TenonTubeStatusText;
      }

      protected override void OnEnable(bool enable)
      {
      }
    }
  }
}
