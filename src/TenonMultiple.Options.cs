/*
 * Registers the spin box command for one tenon length setting, starting at 30 within 10 to 300,
 * and exposes its current value. Initialize must run first, because Value casts the state it
 * installs.
 */
#nullable disable
namespace SpaceClaim.Api.V22.Examples
{
  internal static class TenonMultipleLengthSpinBox
  {
    private const string commandName = "SheetWorks_v25r1.TenonMultipleLength";

    public static void Initialize()
    {
      Command command = Command.Create("SheetWorks_v25r1.TenonMultipleLength");
      command.ControlState = (ControlState) SpinBoxState.Create(30.0, 10.0, 300.0);
    }

    public static Command Command => Command.GetCommand("SheetWorks_v25r1.TenonMultipleLength");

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
        // The state is rebuilt with the old bounds, so setting 50 yields a new state (50, 10,
        // 300).
        Command.ControlState = (ControlState) SpinBoxState.Create(value, controlState.MinimumValue, controlState.MaximumValue);
      }
    }
  }
}
