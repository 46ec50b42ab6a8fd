using System.Drawing;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command that checks the bodies of the main part against each other on their principal
    /// frames and replaces each copy by an instance of the first: it runs TransformMapAllv4.
    /// </summary>
    class TransformMapAllFramePointsPositionTestCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.TransformMapAllFramePointsPositionTest";

        public TransformMapAllFramePointsPositionTestCapsule()
            : base(CommandName, Resources.TransformMapAllFramePointsPositionTestText, Resources.TransformMap, Resources.TransformMapAllFramePointsPositionTestHint)
        { }

        protected override void OnUpdate(Command command)
        {
            // Enabled only when the licence or the trial checks out.
            command.IsEnabled = false;
            try {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                int a = LexActivator.IsLicenseGenuine();
                int b = LexActivator.IsTrialGenuine();
                if (a == LexStatusCodes.LA_OK || b == LexStatusCodes.LA_OK)
                {
                    command.IsEnabled = true;
                }
            } catch (LexActivatorException) {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Command.Execute(TransformMapAllv4Capsule.CommandName);
        }
    }
}
