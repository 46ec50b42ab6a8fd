/*
 * Registers a named command with starting text "0.2"; the validate step reads it as a number and
 * divides it by 1000 to get the slot gap.
 */
namespace SpaceClaim.Api.V22.Examples
{
	internal static class TenonTubeMultipleGapTextBox
	{
		const string commandName = "SheetWorks_v25r1.TenonTubeMultipleGapTextBox";

        const string commandText = "0.2";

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
