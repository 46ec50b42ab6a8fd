/*
 * Adds a toolbar command that runs the built-in Select command, gated by a license check. The
 * command starts disabled. OnUpdate enables it when the license check or the trial check returns
 * LA_OK. OnExecute forwards to Select by name.
 */
using Cryptlex;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace SpaceClaim.Api.V22.Examples
{
    class CommandSelectionnerCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CommandSelectionner";


        public CommandSelectionnerCapsule()
            : base(CommandName, Resources.SelectText, Resources.Select, Resources.SelectHint) { }
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Reset to disabled on each update, so a caught licensing exception leaves the command
            // off.
            command.IsEnabled = false;
            string productData = "YOUR_PRODUCT_DATA";
            string productId = "YOUR_PRODUCT_ID";
            try
            {
                LexActivator.SetProductData(productData);
                LexActivator.SetProductId(productId, LexActivator.PermissionFlags.LA_USER);

                int rs = LexActivator.IsLicenseGenuine();

                int rt = LexActivator.IsTrialGenuine();
                // A genuine trial with a failing license check still enables the command, and the
                // reverse also holds.
                if (rs == LexActivator.LA_OK | rt == LexActivator.LA_OK)
                {
                    command.IsEnabled = true;
                };
            }
            catch (LexActivatorException ex)
            {
            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // Runs the built-in Select command looked up by name; no state of its own is passed
            // along.
            Command.Execute("Select");
        }
    }
}
