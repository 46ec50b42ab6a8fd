/*
 * Colors each selected face blue after clearing the colors of all faces in its body, so a
 * processed body keeps only the one blue face. Bodies with no selected face are left untouched.
 * The button is enabled only while a Cryptlex license or trial is genuine, and the action does
 * nothing without an active window.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    [CLSCompliant(false)]
    class TopSurfaceCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.TopSurface";

        public TopSurfaceCapsule()
            : base(CommandName, Resources.TopSurfaceText, Resources.TopSurface, Resources.TopSurfaceHint)
        { }

        protected override void OnInitialize(Command command)
        {
            //Defaults
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Disabled at the start of each refresh; a failed check or a LexActivatorException
            // leaves it so.
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int licensed = LexActivator.IsLicenseGenuine();
                int licensedTrial = LexActivator.IsTrialGenuine();

                if (licensed == LexActivator.LA_OK || licensedTrial == LexActivator.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }

            //Handle trial expiration errors etc.
            catch (LexActivatorException)
            {
            }

        }



        /// <summary>
        /// Expects every selected object to be a face within a design body; anything else leaves
        /// desBody or face null and is skipped.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (Window.ActiveWindow == null)
                return;
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;

            Part thisPart = window.Document.MainPart;

            ICollection<IDocObject> en = window.ActiveContext.Selection;

            foreach (IDocObject selIter in en)
            {
                // A selected face yields its owning body here; an object outside any body gives
                // null and is skipped below.
                IDesignBody desBody = selIter.GetAncestor<IDesignBody>();
                IDesignFace face = selIter as IDesignFace;
                if (desBody == null || face == null)
                    continue;

                // Every face in the body is cleared first, so a blue face set earlier in that body
                // loses its color.
                var faces = desBody.Faces;
                foreach (IDesignFace face1 in faces)
                {
                    face1.Master.SetColor(null, null);
                }

                // When two faces of one body are selected, the later one in the selection ends up
                // blue, because its pass clears the first.
                face.Master.SetColor(null, Color.Blue);

            }


        }
    }
}
