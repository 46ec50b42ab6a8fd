/*
 * Wraps a spin-box command created with value 30 and range 10 to 300; the validate step reads it
 * and divides by 1000 to get the slot length.
 */
namespace SpaceClaim.Api.V22.Examples
{
	internal static class TenonTubeMultipleLengthSpinBox
	{
		const string commandName = "SheetWorks_v25r1.TenonTubeMultipleLength";

		public static void Initialize()
		{

            Command command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(30, 10, 300);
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
