/*
 * Registers a text command preset to "5". It is created in the tenon matrix command's setup and
 * looked up later by name through Command.
 */
#nullable disable
namespace SpaceClaim.Api.V22.Examples
{
  internal static class TenonMultipleHeightTextBox
  {
    private const string commandName = "SheetWorks_v25r1.TenonMultipleHeightTextBox";
    private const string commandText = "5";

    public static void Initialize()
    {
      Command command = Command.Create("SheetWorks_v25r1.TenonMultipleHeightTextBox");
      command.Text = "5";
    }

    public static Command Command => Command.GetCommand("SheetWorks_v25r1.TenonMultipleHeightTextBox");
  }
}
