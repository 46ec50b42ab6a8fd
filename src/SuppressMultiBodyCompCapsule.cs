/*
 * Deletes every component in the active window's current selection and ignores other selected
 * objects. OnUpdate enables the command when either the Cryptlex license or the trial is genuine.
 * It does not require an open window, so OnExecute returns early when no window is active.
 */
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Examples.Properties;
using scfill = SpaceClaim.Api.V22.Graphics.Filled;
using sctube = SpaceClaim.Api.V22.Graphics.Tubes;
using SpaceClaim.Api.V22.Graphics;
using System.Data.SQLite;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class SuppressMultiBodyCompCapsule : CommandCapsule
    {
        public new const string CommandName = "SheetWorks_v25r1.SuppressMultiBodyComp";
        public SuppressMultiBodyCompCapsule()
            : base(CommandName, Resources.DeleteCustomPropertiesText, null, Resources.DeleteCustomPropertiesHint)
        {
        }
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
                LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int lic = LexActivator.IsLicenseGenuine();
                int trial = LexActivator.IsTrialGenuine();

                // Any other status leaves the command disabled, as set on the line before the try.
                if (lic == LexStatusCodes.LA_OK || trial == LexStatusCodes.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            { }
        }


        // Command execution
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (Window.ActiveWindow == null)
                return;
            ICollection<IDocObject> SelectedItems = Window.ActiveWindow.ActiveContext.Selection;


            foreach (IDocObject item in SelectedItems)
            {
                // Selected faces, bodies and other non-component objects fail the cast and are
                // left untouched.
                IComponent selectedComponent = item as IComponent;
                if (selectedComponent != null)
                    selectedComponent.Delete();
            }

        }
    }
}
