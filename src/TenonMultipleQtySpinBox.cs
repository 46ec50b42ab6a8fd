/*
 * Registers a spin box command for a count, starting at 2 within 1 to 20, and exposes it as an
 * int. Initialize must run first, because Value casts the state it installs.
 */
#nullable disable
namespace SpaceClaim.Api.V22.Examples
{
  internal static class TenonMultipleQtySpinBox
  {
    private const string commandName = "SheetWorks_v25r1.TenonMultipleQty";

    public static void Initialize()
    {
      Command command = Command.Create("SheetWorks_v25r1.TenonMultipleQty");
      command.ControlState = (ControlState) SpinBoxState.Create(2.0, 1.0, 20.0);
    }

    public static Command Command => Command.GetCommand("SheetWorks_v25r1.TenonMultipleQty");

    public static int Value
    {
      get
      {
        SpinBoxState controlState = (SpinBoxState) Command.ControlState;
        // The cast truncates toward zero, so a state value of 2.7 reads as 2.
        return (int) controlState.Value;
      }
      set
      {
        SpinBoxState controlState = (SpinBoxState) Command.ControlState;
        Command.ControlState = (ControlState) SpinBoxState.Create((double) value, controlState.MinimumValue, controlState.MaximumValue);
      }
    }
  }
}
