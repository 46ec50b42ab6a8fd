using System.Drawing;
using SpaceClaim.Api.V22.Extensibility;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command that finds sheet bodies with the same geometry and places each match again as a
    /// shared component: it runs IdentifyC.
    /// </summary>
    class IdentifySameSheetMetalCompCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.IdentifySameSheetMetalComp";

        public IdentifySameSheetMetalCompCapsule()
            : base(CommandName, Properties.Resources.LinkText, Properties.Resources.Identify, Properties.Resources.LinkHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            command.IsEnabled = Window.ActiveWindow != null;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Command.Execute(IdentifyCCapsule.CommandName);
        }
    }
}
