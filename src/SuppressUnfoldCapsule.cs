/*
 * Defines a ribbon command that is enabled only when the LexActivator library reports a genuine
 * license or trial. When run, it walks the active window's top-level components looking for
 * flat-pattern parts. OnUpdate re-runs the license checks on each update, so the button's
 * availability follows the current license state.
 */
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System.Drawing;

#nullable disable
namespace SpaceClaim.Api.V22.Examples
{
  /// <summary>
  /// Ribbon command that deletes the parent of every flat-pattern part found under the top-level
  /// components of the active document.
  /// </summary>
  internal class SuppressUnfoldCapsule : CommandCapsule
  {
    public const string CommandName = "SheetWorks_v25r1.SuppressUnfold";

    public SuppressUnfoldCapsule()
      : base("SheetWorks_v25r1.SuppressUnfold", Resources.SuppressUnfoldText, (Image) Resources.SuppressUnfold, Resources.SuppressUnfoldHint)
    {
    }

    protected override void OnInitialize(Command command) => command.IsEnabled = false;

    protected override void OnUpdate(Command command)
    {
      // Disabling first keeps the button off if both checks fail or if the library throws.
      command.IsEnabled = false;
      try
      {
        Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
        Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
        int num1 = Cryptlex.LexActivator.IsLicenseGenuine();
        int num2 = Cryptlex.LexActivator.IsTrialGenuine();
        // A zero from either check enables the command, so a genuine trial alone is enough.
        if (num1 == 0 | num2 == 0)
          command.IsEnabled = true;
      }
      catch (Cryptlex.LexActivatorException)
      {
      }
    }

    protected override void OnExecute(
      Command command,
      ExecutionContext context,
      Rectangle buttonRect)
    {
      Window activeWindow = Window.ActiveWindow;
      // With no open window there is no document to search, so the command does nothing.
      if (activeWindow == null)
        return;
            foreach (var c in activeWindow.Document.MainPart.Components)
            {
                foreach (var d in c.GetDescendants<IPart>())
                {
                    if (d.Master.Type == PartType.FlatPattern)
                    {
                        ((IDeletable) d.Parent).Delete();
                    }
                }
            }
        }
  }
}
