/*
 * Registers a plain command under a fixed name with a fixed caption, and exposes a lookup that
 * returns that command by the same name.
 */
#nullable disable
namespace SpaceClaim.Api.V22.Examples
{
  internal static class CheckBoxHeight
  {
    private const string commandName = "CheckBoxHeight";
    private const string commandText = "Hauteur";

    public static void Initialize()
    {
      Command command = Command.Create("CheckBoxHeight");
      command.Text = "Hauteur";
    }

    public static Command Command => Command.GetCommand("CheckBoxHeight");
  }
}
