/*
 * Wraps a spin-box command created with value 3 and range 1 to 20; the validate step uses it as
 * the number of slots around the axis.
 */
namespace SpaceClaim.Api.V22.Examples
{
	internal static class TenonTubeMultipleQtySpinBox
	{
		const string commandName = "SheetWorks_v25r1.TenonTubeMultipleQty";

		public static void Initialize()
		{
            Command command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(3, 1, 20);
		}

		public static Command Command
		{
			get
			{
				return SpaceClaim.Api.V22.Command.GetCommand(commandName);
			}
		}

		public static int Value
		{
			get
			{
				SpinBoxState state = (SpinBoxState)Command.ControlState;
				// Casting to int drops any fraction, so a state value of 3.7 reads as 3.
				return (int)state.Value;
			}
			set
			{
				SpinBoxState state = (SpinBoxState)Command.ControlState;
				Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
			}
		}
	}
}
