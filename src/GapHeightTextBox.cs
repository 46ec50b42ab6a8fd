/*
 * Registers a command named GapHeightTextBox with starting text "0" and finds it again by that
 * name; the validate step divides its number by 1000 to get extra tenon height.
 */
namespace SpaceClaim.Api.V22.Examples
{
	internal static class GapHeightTextBox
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
