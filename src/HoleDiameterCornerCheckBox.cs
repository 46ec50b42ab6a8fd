/*
 * Registers a captioned command whose checked state the tenon matrix command sets from a saved
 * setting. Initialize must run before the Command lookup can find it.
 */
#nullable disable
namespace SpaceClaim.Api.V22.Examples
{
  internal static class HoleDiameterCornerCheckBox
  {
    private const string commandName = "SheetWorks_v25r1.HoleDiameterCornerCheckBox";
    private const string commandText = "Hauteur";

    public static void Initialize()
    {
      Command command = Command.Create("SheetWorks_v25r1.HoleDiameterCornerCheckBox");
      command.Text = "Hauteur";
    }

    public static Command Command => Command.GetCommand("SheetWorks_v25r1.HoleDiameterCornerCheckBox");
  }
}
