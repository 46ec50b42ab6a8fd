namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Text box command for the diameter of the circular corner, in millimetres.
    /// </summary>
    static class CircularCornerDiameterTextBox
    {
        const string commandName = "SheetWorks_v25r1.CircularCornerDiameterTextBox";
        const string commandText = "10";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.Text = commandText;
        }

        public static Command Command => Command.GetCommand(commandName);
    }
}
