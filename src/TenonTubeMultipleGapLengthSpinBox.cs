/*
 * Wraps a spin-box command created with value 2 and range 1 to 10, exposing its value as a double
 * through the command's control state.
 */
namespace SpaceClaim.Api.V22.Examples
{
	internal static class TenonTubeMultipleGapLengthSpinBox
	{
		const string commandName = "SheetWorks_v25r1.TenonTubeMultipleGapLength";

		public static void Initialize()
		{
            Command command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(2, 1, 10);
		}

		public static Command Command
		{
			get
			{
				return SpaceClaim.Api.V22.Command.GetCommand(commandName);
			}
		}

		public static double Value
		{
			get
			{
				SpinBoxState state = (SpinBoxState)Command.ControlState;
				return (double)state.Value;
			}
			set
			{
				SpinBoxState state = (SpinBoxState)Command.ControlState;
				// A new state is built from the old minimum and maximum, so setting the value
				// leaves the range unchanged.
				Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
			}
		}
	}
}
