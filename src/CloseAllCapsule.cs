/*
 * Adds a licence-gated command that closes or saves every open window. OnUpdate enables it only
 * when a LexActivator licence or trial check passes. OnExecute calls CloseAll, which asks one
 * Yes/No question: Yes closes every window, and No makes each window active in turn and runs the
 * Save command on it.
 */
#region common

using System;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    internal class CloseAllCapsule : CommandCapsule
    {
        #region private members

        public const string CommandName = "SheetWorks_v25r1.CloseAll";

        #endregion private members

        #region constructors

        public CloseAllCapsule()
            : base(CloseAllCapsule.CommandName, Resources.CloseAllText,
                   Resources.CloseWindows,
                   Resources.CloseAllHint)
        {

        }

        #endregion constructors

        #region overrides

        protected override void OnInitialize(Command command)
        {
            // The command starts disabled, and OnUpdate decides later whether to enable it.
            command.IsEnabled = false;
            
        }
        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // The command is disabled before the checks run, so a LexActivatorException, which the
            // empty catch swallows, leaves it off.
            command.IsEnabled = false;
            try

            {

                // Product data and product id are set on every update, before either genuineness
                // check is called.
                LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
                LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int I = LexActivator.IsLicenseGenuine();
                int T = LexActivator.IsTrialGenuine();

                // A zero status from either the licence check or the trial check is enough to
                // enable the command.
                if (I == 0 | T == 0)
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
            CloseAll();
            
            return;
        }
        private static void CloseAll()
        {
            DialogResult dialogResult;
            var buttons = MessageBoxButtons.YesNo;
            var AllWin = Window.AllWindows;
            // The windows are copied into this list first, so both loops index a fixed snapshot
            // taken before any window is closed or made active.
            List<Window> ListWidow = new List<Window>();
            
            foreach(var i in AllWin)
            {
                ListWidow.Add(i);
            }
           
            int WindowsCount = Window.AllWindows.Count;
            // With no windows open, no dialog is shown and nothing happens.
            if (WindowsCount != 0)
            {
                dialogResult = MessageBox.Show(Resources.MessageCloseText, Resources.MessageCloseHint, MessageBoxButtons.YesNo);
                if (dialogResult == DialogResult.Yes)
                {
                    foreach (var i in Enumerable.Range(0, WindowsCount))
                    {

                        ListWidow[i].Close();

                    }
                }
                if (dialogResult == DialogResult.No)
                {
                    foreach (var i in Enumerable.Range(0, WindowsCount))
                    {
                        Window.ActiveWindow = ListWidow[i];
                        Command.Execute("Save");
                    }
                }
            }
        }
        #endregion overrides
    }

}
