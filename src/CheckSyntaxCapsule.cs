/*
 * Flags components whose master-part names contain any of the characters : * ? " < > / | or a
 * period. It lists those names in a message box and selects the flagged components in the active
 * window. OnUpdate enables the command only under a valid LexActivator license or trial, and
 * OnExecute makes a single pass over all components.
 */
using System;
using System.Drawing;
using System.Text;
using System.Collections.Generic;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{   
    internal class CheckSyntaxCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.CheckSyntax";

        public CheckSyntaxCapsule()
            : base(CommandName, Resources.InfosText, null, Resources.InfosHint)
        {
        }      

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        /// <summary>
        /// IsEnabled is cleared before the try, so any LexActivatorException during the checks
        /// leaves the command disabled.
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
            string name1 = "";
            List<string> storeList = new List<string>();
            List<IDocObject> docObject = new List<IDocObject>();

            foreach (IComponent c in compos)
            {
                 name1 = c.Content.Master.Name;
                // The non-short-circuit | evaluates every test but gives the same result as ||.
                // For example, "Bracket.v2" is flagged because of the period, while "Bracket_v2"
                // is not.
                if (name1.Contains(":") | name1.Contains("*") | name1.Contains("?") | name1.Contains("\"") | name1.Contains("<") | name1.Contains(">") | name1.Contains("/") | name1.Contains("|") | name1.Contains("."))
                {
                    storeList.Add(name1);
                    docObject.Add(c);
                }                             
            }
            if (storeList.Count != 0)
            {
                StringBuilder builder = new StringBuilder();
                foreach (string o in storeList)
                {                    
                    builder.AppendFormat("{0}\n", o);
                }
                // The title and the empty-result message are fixed French strings rather than
                // resource entries.
                System.Windows.Forms.MessageBox.Show(Application.MainWindow, builder.ToString(), "Caractères spéciaux");
            }
            else
            {
                System.Windows.Forms.MessageBox.Show("Le fichier ne contient pas de composant avec des noms contenant des caractères spéciaux");

            }

            // This runs after either modal message box closes, so the selection is replaced even
            // when nothing was flagged and the list is empty.
            Window.ActiveWindow.ActiveContext.Selection = docObject;

        }       
    }
}
