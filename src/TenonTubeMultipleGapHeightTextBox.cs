/*
 * Registers a named command whose text starts as "0"; the Command property finds it again through
 * the same name, so it relies on Initialize having registered that name.
 */
namespace SpaceClaim.Api.V22.Examples
{
	internal static class TenonTubeMultipleGapHeightTextBox
	{
		const string commandName = "SheetWorks_v25r1.TenonTubeMultipleGapHeightTextBox";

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
