/*
 * Selects every flat-pattern component found anywhere under the active document's main part, and
 * this replaces the current selection in the active window. OnUpdate runs a Cryptlex LexActivator
 * check on each update. It enables the command only when the license or the trial is genuine and a
 * window is open. OnExecute relies on that gate and does not test for a missing window.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using System.Drawing;
using System.Runtime.CompilerServices;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using scfill = SpaceClaim.Api.V22.Graphics.Filled;
using sctube = SpaceClaim.Api.V22.Graphics.Tubes;
using SpaceClaim.Api.V22.Graphics;
using System.Data.SQLite;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    class SelectUnfoldCapsule : CommandCapsule
    {
        public new const string CommandName = "SheetWorks_v25r1.SelectUnfold";
        public SelectUnfoldCapsule()
            : base(CommandName, Resources.SelectUnfoldText, Resources.SelectUnfold, Resources.SelectUnfoldHint)
        {
        }
        protected override void OnInitialize(Command command)
        {
            // The command stays disabled until OnUpdate has confirmed a license and an open
            // window.
            command.IsEnabled = false;
        }
        // Enabled or not ?
        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            command.IsEnabled = false;
            try
            {
                // Product data and ID are set again on every update, ahead of the two genuineness
                // checks.
                LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
                LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int lic = LexActivator.IsLicenseGenuine();
                int trial = LexActivator.IsTrialGenuine();

                // A genuine trial is accepted in place of a full license. Any other status code
                // falls to the else branch, which keeps the command disabled.
                if (lic == LexStatusCodes.LA_OK || trial == LexStatusCodes.LA_OK)
                {
                    string info = "License is activated: " + lic;
                    command.IsEnabled = (window != null);
                }
                else
                {
                    string info = "License is not activated: " + lic;
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException ex)
            {

                // A licensing exception leaves the command disabled, as set before the try, and
                // shows the error code and message to the user.
                string info = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(info);
            }
            Window window2 = Window.ActiveWindow;
        }

        // Command execution
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            List<IDocObject> ListDeSelect = new List<IDocObject>();
            Window window = Window.ActiveWindow;
            Document document = window.Document;
            Part part = document.MainPart;
            // Components are collected from the main part rather than the active part, so the
            // search covers the whole document tree.
            ICollection<IComponent> result = part.GetDescendants<IComponent>();
            foreach (IComponent component in result)
            {
                String name = component.Content.Master.Name; 
                // Only the type of the master part decides the match, but the component itself is
                // what gets selected.
                if( component.Content.Master.Type == PartType.FlatPattern )
                {
                    ListDeSelect.Add(component);
                }
            }
            // Add selection
            window.ActiveContext.Selection = ListDeSelect;
        }
        /// <summary>
        /// Returns the selected design faces of the active window, or an empty array when no window
        /// is open.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFaces
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }
    }
}
