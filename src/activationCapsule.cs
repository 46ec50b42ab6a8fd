/*
 * Adds a command that opens the licence activation form and is enabled whenever a window is
 * active. Each click creates a new ActivationForm and shows it modelessly, so several forms can be
 * open at once.
 */
#region common

using System.Drawing;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;
using SpaceClaim.Api.V22.Geometry;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    internal class activationCapsule : CommandCapsule
    {
        #region private members

        public const string CommandName = "SheetWorks_v25r1.activation";

        #endregion private members

        #region constructors

        public  activationCapsule()
            : base(activationCapsule.CommandName, Resources.activationCommandText, Resources.activation, Resources.activationCommandHint)
        {
        }

        #endregion constructors

        #region overrides

        protected override void OnUpdate(Command command)
        {
            
            // Unlike the other commands, no licence check gates this one.
            command.IsEnabled = Window.ActiveWindow != null;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Show returns at once and leaves the form running independently of the command.
            ActivationForm A = new ActivationForm();
            A.Show();
            
        }

        #endregion overrides
    }
}
