/*
 * Registers a text command preset to "2". It is created during the tenon matrix command's setup,
 * alongside the corner-hole check box, and looked up later by name.
 */
#nullable disable
namespace SpaceClaim.Api.V22.Examples
{
  internal static class TenonMultipleHoleDiameterCornerTextBox
  {
    private const string commandName = "SheetWorks_v25r1.TenonMultipleHoleDiameterCornerTextBox";
    private const string commandText = "2";

    public static void Initialize()
    {
      Command command = Command.Create("SheetWorks_v25r1.TenonMultipleHoleDiameterCornerTextBox");
      command.Text = "2";
    }

    public static Command Command => Command.GetCommand("SheetWorks_v25r1.TenonMultipleHoleDiameterCornerTextBox");
  }
}
