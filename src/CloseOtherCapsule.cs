/*
 * Adds a command that closes every document window except the active one. The command is usable
 * only while the license check or the trial check is reported genuine. OnUpdate configures the
 * licensing library, runs both checks, and enables the command when either one returns LA_OK.
 * OnExecute calls CloseOther, which copies the window list and removes the active window. For each
 * remaining window whose document has unsaved changes, CloseOther asks the user before closing it.
 */
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22;
using Cryptlex;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Drawing;
using System.Collections.Generic;
using System.Windows.Forms;
namespace SpaceClaim.Api.V22.Examples
{
    class CloseOtherCapsule : CommandCapsule
    {
        public  CloseOtherCapsule()
            : base(CommandName, Resources.CloseOtherText, null, Resources.CloseOtherHint) { }
        public const string CommandName = "SheetWorks_v25r1.CloseOther";

       
        protected override void OnInitialize(Command command)
        {
            // Starts disabled; OnUpdate then decides whether a genuine license or trial allows
            // use.
            command.IsEnabled = false;
        }
        protected override void OnUpdate(Command command)
        {
            Window activeWindow = Window.ActiveWindow;
            // Disabled before the checks, so a result other than LA_OK or a caught
            // LexActivatorException leaves the command off.
            command.IsEnabled = false;
            string productData = "YOUR_PRODUCT_DATA";
            string productId = "YOUR_PRODUCT_ID";
            try
            {
               
                
                LexActivator.SetProductData(productData);
                LexActivator.SetProductId(productId, LexActivator.PermissionFlags.LA_USER);
               
                int rs = LexActivator.IsLicenseGenuine();
               
                int rt = LexActivator.IsTrialGenuine();
              

                // One genuine result is enough: a failing license check paired with a genuine
                // trial still enables the command.
                if (rs == LexActivator.LA_OK | rt == LexActivator.LA_OK) { 
                    command.IsEnabled = true;


                }             
               
            }
            catch (LexActivatorException ex)
            {

            }
        }
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            CloseOther();
        }

        static void CloseOther()
        {
            // Window.AllWindows is copied into a list so the active window can be taken out before
            // the closing loop runs.
            List<Window> test = new List<Window>();
            Window activeWindow = Window.ActiveWindow;
            ICollection<Window> getWindow = Window.AllWindows;
            foreach (Window wd in getWindow)
            {
                test.Add(wd);
            }
            test.Remove(activeWindow);
            
            foreach (Window win in test)
            {
                // Only windows with unsaved changes show the Yes/No prompt; unmodified documents
                // go straight to the close at the end of the loop.
                if (win.Document.IsModified)
                {
                    DialogResult ds =  MessageBox.Show(Resources.MessageCloseText, Resources.MessageCloseHint, MessageBoxButtons.YesNo);
                    if (ds == DialogResult.Yes)
                    {
                        win.Close();

                    }
                    if (ds == DialogResult.No)
                    {
                        // The window is made active before its document is saved.
                        Window.ActiveWindow = win;
                        win.Document.Save();
                       

                    }
                }
                // Reached for every window in the list: No saves the document before it closes.
                win.Close();
               
            }
        }
    }
}
