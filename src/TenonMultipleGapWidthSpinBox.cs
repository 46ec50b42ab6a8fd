/*
 * Registers a spin box command starting at 1 within 0.1 to 10 and exposes its value. Because the
 * getter casts the state that Initialize installs, Initialize must run first.
 */
#nullable disable
namespace SpaceClaim.Api.V22.Examples
{
  internal static class TenonMultipleGapWidthSpinBox
  {
    private const string commandName = "SheetWorks_v25r1.TenonMultipleGapWidth";

    public static void Initialize()
    {
      Command command = Command.Create("SheetWorks_v25r1.TenonMultipleGapWidth");
      command.ControlState = (ControlState) SpinBoxState.Create(1.0, 0.1, 10.0);
    }

    public static Command Command => Command.GetCommand("SheetWorks_v25r1.TenonMultipleGapWidth");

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
        // Writing 0.5 creates a new state (0.5, 0.1, 10) that keeps the existing bounds.
        Command.ControlState = (ControlState) SpinBoxState.Create(value, controlState.MinimumValue, controlState.MaximumValue);
      }
    }
  }
}
