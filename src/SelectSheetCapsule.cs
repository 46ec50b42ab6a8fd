/*
 * Selects the sheet-metal components of the active document, behind a license check. OnInitialize
 * starts the command disabled. OnUpdate repeats the LexActivator check and enables the command
 * only when the license or the trial is genuine and a window is open. OnExecute then walks the
 * main part's descendant components and replaces the selection with those whose master part is
 * sheet metal.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Frame = SpaceClaim.Api.V22.Geometry.Frame;

namespace SpaceClaim.Api.V22.Examples
{
    class SelectSheetCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.SelectSheet";

        public SelectSheetCapsule() : base(CommandName,
            SpaceClaim.Api.V22.Examples.Properties.Resources.SelectSheetText,
            SpaceClaim.Api.V22.Examples.Properties.Resources.SelectSheet,
            SpaceClaim.Api.V22.Examples.Properties.Resources.SelectSheetHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {

            Window activeWindow = Window.ActiveWindow;
            //Activeate license check
            command.IsEnabled = false;
            // The command is disabled before this block, so a LexActivatorException, which skips
            // both assignments, leaves it off.
            try
            {
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                //IsLicenseGenuine returns the status of current license only.
                int genuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int genuineTrial = Cryptlex.LexActivator.IsTrialGenuine();
                // Either status being LA_OK is enough: a failed license check with a trial check
                // that returns LA_OK still enables the command.
                if (genuine == Cryptlex.LexStatusCodes.LA_OK || genuineTrial == Cryptlex.LexStatusCodes.LA_OK)
                {
                    // An open window is also required, since OnExecute reads ActiveWindow.Document
                    // without a null check.
                    command.IsEnabled = activeWindow != null;
                }
                else
                {
                    command.IsEnabled = false;
                }

            }
            catch (Cryptlex.LexActivatorException ex)
            {
                string msg = "Error code: " + ex.Code.ToString() + " Error message: " + ex.Message;
                MessageBox.Show(msg);
            }

        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            List <IDocObject> docList = new List<IDocObject>();
            Window activeWindow = Window.ActiveWindow;
            Document doc = activeWindow.Document;
            Part mainPart = doc.MainPart;
            var components = mainPart.GetDescendants<IComponent>();
            foreach (IComponent comp in components)
            {
                // The type is read from the component's master part, so each occurrence of a
                // sheet-metal part is collected, including nested ones from GetDescendants.
                if (comp.Content.Master.Type == PartType.SheetMetal)
                {
                    docList.Add(comp);

                }
             }

            // Assigning replaces the whole selection, so an empty list clears it.
            activeWindow.ActiveContext.Selection = docList;
        }

        static ICollection<IDesignFace> SelectedFaces
        {
            get
            {
                // With no active window this returns an empty array rather than null.
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                else
                    return new IDesignFace[] { };
            }
        }

    }
}
