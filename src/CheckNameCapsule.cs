/*
 * Finds components whose master parts carry the same name but come from different templates,
 * selects each such component in the active window, and lists the names in a message box. OnUpdate
 * re-checks the LexActivator license or trial to set the enabled state. OnExecute compares each
 * component pair once, building the name list and the selection together.
 */
using System;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Modeler;
using Cryptlex;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;

namespace SpaceClaim.Api.V22.Examples
{
    internal class CheckNameCapsule : CommandCapsule
    {
        
        public const string CommandName = "SheetWorks_v25r1.CheckName";

        public CheckNameCapsule()
            : base(CommandName, Resources.InfosText, null, Resources.InfosHint)
        {
        }
             

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        /// <summary>
        /// Enabled only when LexActivator reports LA_OK for the license or the trial; any
        /// LexActivatorException keeps it disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = false;
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int licenceStatus = LexActivator.IsLicenseGenuine();
                int trialStatus = LexActivator.IsTrialGenuine();
                if (licenceStatus == LexStatusCodes.LA_OK || trialStatus == LexStatusCodes.LA_OK)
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
            if (Window.ActiveWindow == null)
                return;
            Document doc = Window.ActiveWindow.Document;
            Part rootPart = doc.MainPart;
            ICollection<IComponent> compos = rootPart.GetDescendants<IComponent>();
            ICollection<IComponent> compos1 = rootPart.GetDescendants<IComponent>();
            List<string> storeList = new List<string>();
            List<IComponent> closestList = new List<IComponent>();
            List<IDocObject> docObject = new List<IDocObject>();

            foreach (IComponent c in compos)
            {
                // Dropping c from the second collection keeps a pair from being compared again in
                // reverse order on a later pass.
                compos1.Remove(c);

                foreach (IComponent c1 in compos1)
                {
                    if (c1 == c)
                    {
                        continue;
                    }
                    // Once c has been recorded as the partner of an earlier component, it does not
                    // start new matches, though the outer loop still removes it from compos1.
                    if (closestList.Contains(c))
                    {
                        continue;
                    }
                    // Example: two components whose masters are both named "Plate" but built on
                    // different template parts add "Plate" to the list and put both components
                    // into the selection. Equal names with the same template are not reported.
                    if (c.Content.Master.Name == c1.Content.Master.Name)
                    {
                        Part go = c.Master.Template;
                        Part stop = c1.Master.Template;
                        if (go != stop)
                        {
                            storeList.Add(c.Content.Master.Name);
                            closestList.Add(c1);
                            docObject.Add(c);
                            docObject.Add(c1);
                        }
                    }
                    // The selection is reassigned after every comparison, so it ends up holding
                    // every pair collected so far; with fewer than two components it is never
                    // touched.
                    Window.ActiveWindow.ActiveContext.Selection = docObject;
                }
            }
            if (storeList.Count != 0)
            {
                // One line is written per recorded match. If three components share a name and all
                // have different templates, A's pass matches both others and the name appears
                // twice.
                StringBuilder builder = new StringBuilder();
                foreach (string o in storeList)
                {
                    builder.AppendFormat("{0}\n", o);
                }
                System.Windows.Forms.MessageBox.Show(Application.MainWindow, builder.ToString(), Resources.MessageCheckNameHint);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Resources.MessageCheckName);

            }
            
        }           
    }
}
