/*
 * Adds a toolbar command that runs the built-in SmtConvert command, gated by a license check. The
 * command starts disabled. OnUpdate enables it when the license check or the trial check returns
 * LA_OK. OnExecute forwards to SmtConvert by name.
 */
using Cryptlex;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System.Drawing;
using System.Windows.Forms;

namespace SpaceClaim.Api.V22.Examples
{
    class CommandConvertirCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CommandConvertir";


        public CommandConvertirCapsule()
            : base(CommandName, Resources.CommandConvertirText, Resources.smtconvert, Resources.CommandConvertirHint) { }
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            // Reset to disabled on each update, so an exception from the licensing calls keeps the
            // command off.
            command.IsEnabled = false;

            string productData = "YOUR_PRODUCT_DATA";
            string productId = "YOUR_PRODUCT_ID";
            try
            {
                LexActivator.SetProductData(productData);
                LexActivator.SetProductId(productId, LexActivator.PermissionFlags.LA_USER);

                int rs = LexActivator.IsLicenseGenuine();

                int rt = LexActivator.IsTrialGenuine();
                // Either check is enough: LA_OK from the trial check alone still enables the
                // command.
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
            // Delegates to the existing command by name; this class adds only the licensing gate
            // and its own text, icon and hint.
            Command.Execute("SmtConvert");
        }
    }
}
