/*
 * Registers a text command preset to "0.2". It is created when the tenon matrix command
 * initializes and is retrieved afterwards by name through Command.
 */
#nullable disable
namespace SpaceClaim.Api.V22.Examples
{
  internal static class TenonMultipleGapWidthTextBox
  {
    private const string commandName = "SheetWorks_v25r1.TenonMultipleGapWidthTextBox";
    private const string commandText = "0.2";

    public static void Initialize()
    {
      Command command = Command.Create("SheetWorks_v25r1.TenonMultipleGapWidthTextBox");
      command.Text = "0.2";
    }

    public static Command Command => Command.GetCommand("SheetWorks_v25r1.TenonMultipleGapWidthTextBox");
  }
}
