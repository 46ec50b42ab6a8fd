using System.Drawing;
using System.Linq;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Sets the selected structure up as a sheet-metal part file for the DXF commands: runs
    /// convertirCompPart on the parts of the structure that hold bodies (or on the selected items)
    /// whose part is not sheet metal yet (it would turn the others back).
    /// </summary>
    class dxfPlatineCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.dxfPlatine";

        public dxfPlatineCapsule()
            : base(CommandName, Properties.Resources.dxfPlatineText, Properties.Resources.DXF, Properties.Resources.dxfPlatineHint) { }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
                LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);

                int I = LexActivator.IsLicenseGenuine();
                int T = LexActivator.IsTrialGenuine();

                if (I == 0 || T == 0)
                {
                    command.IsEnabled = window != null && window.ActiveContext.Selection.Count != 0;
                }
            }
            catch (LexActivatorException) { }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            SelectionContext selection = Window.ActiveWindow.ActiveContext;
            selection.Selection = selection.Selection.SelectMany(o => o is IComponent c && c.Content.Bodies.Count == 0
                ? c.Content.GetDescendants<IComponent>().Where(d => d.Content.Bodies.Count != 0).Cast<IDocObject>() : new[] { o }).Where(o => ((o as IComponent)?.Content ?? o as IPart ?? o.GetAncestor<IPart>())?.Type != PartType.SheetMetal).ToList();
            Command.Execute(convertirCompPartCapsule.CommandName);
        }
    }
}
