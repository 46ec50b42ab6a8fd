/*
 * Reports whether any two components in the active document's assembly share the same master
 * template part. The command is enabled only while a LexActivator license or trial validates.
 * OnUpdate recomputes that enabled state. OnExecute compares the components pairwise, collects
 * matches, and shows one of two resource messages depending on whether any match was found.
 */
using System;
using System.Collections.Generic;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    internal class CheckLinkCapsule : CommandCapsule
    {
        
        public const string CommandName = "SheetWorks_v25r1.CheckLink";

        public CheckLinkCapsule()
            : base(CommandName, Resources.InfosText, null, Resources.InfosHint)
        {
        }
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }
        /// <summary>
        /// Starts disabled and enables only if the license check or the trial check returns LA_OK;
        /// a LexActivatorException from any of these calls leaves the command disabled.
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
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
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

            // Example: for components A, B and C where A and B share a template, A's pass records
            // A's name and marks B. B's pass is skipped because B is marked, and C finds nothing,
            // so one entry is stored.
            foreach (IComponent c in compos)
            {
                // Removing c before the inner loop means each later outer pass compares only
                // against components it has not visited yet.
                compos1.Remove(c);
                if (closestList.Contains(c))
                {
                    continue;
                }

                foreach (IComponent c1 in compos1)
                {
                    if (c1 == c)
                    {
                        continue;
                    }

                    Part go = c.Master.Template;
                    Part stop= c1.Master.Template;
                    if (go == stop)
                    {
                        storeList.Add(c.Content.Master.Name);
                        closestList.Add(c1);
                    }
                }
            }

            // Only the presence of a match decides the message; the collected names are not
            // displayed.
            if (storeList.Count != 0)
            {
                System.Windows.Forms.MessageBox.Show(Resources.MessageCheckLinkHint);
            }
            else
            {
                System.Windows.Forms.MessageBox.Show(Resources.MessageCheckLinkText);

            }
           
        }
    }
}
