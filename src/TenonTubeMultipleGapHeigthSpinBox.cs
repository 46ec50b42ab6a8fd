/*
 * Wraps a spin-box command created with value 5 and range 1 to 10, reading and writing its value
 * as a double through the command's control state. A private nested class registers a text command
 * under the same name string as the top-level GapHeightTextBox, so both wrappers look up one
 * command.
 */
namespace SpaceClaim.Api.V22.Examples
{
	internal static class TenonTubeMultipleGapHeigthSpinBox
	{
		const string commandName = "SheetWorks_v25r1.TenonTubeMultipleGapHeigth";

		public static void Initialize()
		{
            Command command = SpaceClaim.Api.V22.Command.Create(commandName);
            command.ControlState = SpinBoxState.Create(5, 1, 10);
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
				// Replacing the state keeps the old minimum and maximum, so only the value
				// changes.
				Command.ControlState = SpinBoxState.Create(value, state.MinimumValue, state.MaximumValue);
			}
		}


        static class GapHeightTextBox
        {

            const string commandName = "SheetWorks_v25r1.GapHeightTextBox";

            const string commandText = "0";

            public static void Initialize()
            {
                Command command = SpaceClaim.Api.V22.Command.Create(commandName);
                command.Text = commandText;

            }

            public static Command Command
            {
                get
                {
                    return SpaceClaim.Api.V22.Command.GetCommand(commandName);
                }
            }

        }
    }
}
