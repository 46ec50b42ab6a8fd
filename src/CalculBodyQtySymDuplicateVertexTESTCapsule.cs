#region Using directives

using System;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Counts identical bodies: runs the body quantity command (CalculQtytBody), which groups
    /// bodies per layer by volume, edge count and face-centre distances and writes "Qty".
    /// </summary>
    class CalculBodyQtySymDuplicateVertexTESTCapsule : CommandCapsule
    {
        // This is the unique text that identifies your button throughout Windows.
        // Named using [Application].[ButtonName]
        public const string CommandName = "SheetWorks_v25r1.CalculBodyQtySymDuplicateVertexTEST";

        public CalculBodyQtySymDuplicateVertexTESTCapsule()
            : base(CommandName, Resources.CalculQtyBodyText, Resources.Qty2, Resources.CalculQtyBodyHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            // The command stays disabled unless a license or trial check returns LA_OK. An
            // exception from the licensing library leaves it disabled.
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("<PRODUCT_DATA>");
                LexActivator.SetProductId("<PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);
                int licenseOk = LexActivator.IsLicenseGenuine();
                int trialGenuine = LexActivator.IsTrialGenuine();

                if (licenseOk == LexActivator.LA_OK | trialGenuine == LexActivator.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            Command.Execute(CalculQtyBodyCapsule.CommandName);
        }
    }
}
