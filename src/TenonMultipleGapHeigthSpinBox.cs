/*
 * Registers a spin box command starting at 5 within 1 to 10, and reads or replaces its value.
 * Value casts the installed state, so Initialize must run before any read or write.
 */
#nullable disable
namespace SpaceClaim.Api.V22.Examples
{
  internal static class TenonMultipleGapHeigthSpinBox
  {
    private const string commandName = "SheetWorks_v25r1.TenonMultipleGapHeigth";

    public static void Initialize()
    {
      Command command = Command.Create("SheetWorks_v25r1.TenonMultipleGapHeigth");
      command.ControlState = (ControlState) SpinBoxState.Create(5.0, 1.0, 10.0);
    }

    public static Command Command => Command.GetCommand("SheetWorks_v25r1.TenonMultipleGapHeigth");

    public static double Value
    {
      get
      {
        SpinBoxState controlState = (SpinBoxState) Command.ControlState;
        return (double) controlState.Value;
      }
      set
      {
        SpinBoxState controlState = (SpinBoxState) Command.ControlState;
        // The state is rebuilt rather than edited, so writing 8 yields (8, 1, 10).
        Command.ControlState = (ControlState) SpinBoxState.Create(value, controlState.MinimumValue, controlState.MaximumValue);
      }
    }
  }
}
