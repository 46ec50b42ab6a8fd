/*
 * Registers a command whose button enables only when the active window shows a Part and a
 * LexActivator license or trial check returns status 0, and which runs NomenclaturePartWeldmentC
 * when clicked.
 */
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility;
using System.Drawing;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22;
using Dapper;
using System.Data.SQLite;
using Cryptlex;


namespace SpaceClaim.Api.V22.Examples
{
    partial class ClassifyScriptWeldmentCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.ClassifyScriptWeldment";

        public ClassifyScriptWeldmentCapsule()
            : base(
            CommandName,
            Properties.Resources.NomenclaturePartWeldmentText,
            (Image)Properties.Resources.ValidateImage,
            Properties.Resources.NomenclaturePartWeldmentHint)
        {
        }

        protected override void OnUpdate(Command command)
        {

            Window window12345 = Window.ActiveWindow;
            // Disabling first means a failed check or a thrown exception leaves the command off.
            command.IsEnabled = false;
            try
            {

                LexActivator.SetProductData("<PRODUCT_DATA>");

                LexActivator.SetProductId("<PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int gl = LexActivator.IsLicenseGenuine();


                int tl = LexActivator.IsTrialGenuine();

                // One status of 0 from either the license or the trial check is enough.
                if (gl == 0 || tl == 0)
                {
                    // A null window or a non-Part scene keeps the command disabled.
                    command.IsEnabled = (((window12345) != null) && (((window12345.Scene)) is Part));



                }
            }
            catch (LexActivatorException)
            {

                // A licensing exception leaves the command disabled.
                return;
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {

            NomenclaturePartWeldmentC();
        }

    }
}
