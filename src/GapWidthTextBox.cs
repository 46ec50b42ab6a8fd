/*
 * Registers a named command whose text starts as "0.2" and returns it later by looking up the same
 * name, so both members depend on one string constant.
 */
namespace SpaceClaim.Api.V22.Examples
{
	internal static class GapWidthTextBox
	{
		const string commandName = "SheetWorks_v25r1.GapWidthTextBox";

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
