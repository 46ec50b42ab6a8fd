namespace SpaceClaim.Api.V22.Examples
{
    using System.Collections.Generic;
    using System.Drawing;
    using Cryptlex;
    using SpaceClaim.Api.V22.Extensibility;
    using SpaceClaim.Api.V22.Geometry;
    using SpaceClaim.Api.V22.Modeler;

    /// <seealso cref="SpaceClaim.Api.V22.Extensibility.CommandCapsule" />
    internal class SuppressSurfaceCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier the host uses to register the command; the ribbon definition has to use this
        /// exact string or the button is not bound to this capsule.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.SuppressSurface";

        /// <summary>
        /// The text and hint come from the resources named for deleting custom properties, and no
        /// image is passed, so the button shows only text.
        /// </summary>
        public SuppressSurfaceCapsule()
            : base(CommandName, SpaceClaim.Api.V22.Examples.Properties.Resources.DeleteCustomPropertiesText, null, SpaceClaim.Api.V22.Examples.Properties.Resources.DeleteCustomPropertiesHint)
        {
        }

        /// <summary>
        /// Called to initialize a command.
        /// </summary>
        /// <param name="command">The command.</param>
        protected override void OnInitialize(Command command)
        {
            // The command starts disabled so nothing can run before the first OnUpdate has checked
            // the licence.
            command.IsEnabled = false;
        }

        /// <summary>
        /// Called to update the state of a command.
        /// </summary>
        /// <param name="command">The command.</param>
        protected override void OnUpdate(Command command)
        {
            // Disable first so that any path not reaching the success branch, including an
            // exception, leaves the command off.
            command.IsEnabled = false;
            try
            {

                // The product data and id must be set before either IsLicenseGenuine or
                // IsTrialGenuine is called, because both checks run against the product configured
                // here.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();
                // LexActivator returns 0 (LA_OK) for a genuine status, so either a genuine licence
                // or a genuine trial is enough to enable the command.
                if (isLicenseGenuine == 0 | isTrialGenuine == 0)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
                // An activation error counts as not licensed and keeps the button off instead of
                // letting the exception reach the host.
                command.IsEnabled = false;
            }

        }

        /// <summary>
        /// Called when a command is executed.
        /// </summary>
        /// <param name="command">The command being executed.</param>
        /// <param name="context">The execution context.</param>
        /// <param name="buttonRect">
        /// If the command is executed by clicking on a button in the ribbon
        /// or a toolbar, this will be the rectangle of the button, in screen coordinates;
        /// otherwise, the result will be an empty rectangle.
        /// </param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (Window.ActiveWindow == null)
                return;
            // Only the current selection is processed. With an empty selection the loop does
            // nothing and nothing is deleted.
            ICollection<IDocObject> containers = Window.ActiveWindow.ActiveContext.Selection;
            foreach (IDocObject selectid in containers)
            {
                // Selected items that are not design bodies, such as faces, edges or components,
                // are skipped without any message.
                IDesignBody db = selectid as IDesignBody;
                if (db != null)
                {
                    db.Delete();
                }
            }
        }
    }
}
