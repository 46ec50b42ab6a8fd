/*
 * A licence-gated command that selects every sheet-metal component under the main part and then
 * switches to a tool for applying a material. Its OnInitialize also builds the material combo box,
 * so the combo exists before the validate command reads it. The tool adds no click or drag
 * handling and maps picks to whole components. It shows the MaterialAllSheetValidate button in its
 * tool guide, and that button applies the chosen material to the current selection.
 */
#region Using Directives

using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22;
using System.Collections.Generic;
using System.Drawing;

#region Cryptlex Config
using Cryptlex;
using System.Windows.Forms;
#endregion Cryptlex Config

#endregion Using Directives

namespace SpaceClaim.Api.V22.Examples
{
    internal class MaterialOptionsCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.MaterialOptions";

        public MaterialOptionsCapsule()
            : base(CommandName, Resources.MaterialText, Resources.Material, Resources.MaterialHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;

            // This is where the shared combo box is created and filled from the database.
            MatiereComboBox.Initialize();
        }

        protected override void OnUpdate(Command command)
        {
            // Same gate as the other commands: off by default, and enabled when either the licence
            // check or the trial check returns zero.
            command.IsEnabled = false;
            try
            {
                #region Tant que l'application est running -> charger dll LexActivator

                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int IsLicenseOk = Cryptlex.LexActivator.IsLicenseGenuine();
                int IsTrialOk = Cryptlex.LexActivator.IsTrialGenuine();

                #endregion Tant que l'application est running -> charger et vérifier DLL et licence/trial
                #region Lex -> enable button if true
                if (IsLicenseOk == 0 || IsTrialOk == 0)
                {
                    command.IsEnabled = true;
                }
                #endregion Lex -> enable button if true

            }
            catch (LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            var window = SpaceClaim.Api.V22.Window.ActiveWindow;
            // Without an active window there is nothing to select, so the command does nothing.
            if (window == null)
                return;
            window.InteractionMode = InteractionMode.Solid;
            var document = window.Document;
            var part = document.MainPart;

            var comps = new List<IDocObject>();
            // GetDescendants reaches nested components too; only those whose master part type is
            // SheetMetal are kept.
            var compCol = part.GetDescendants<IComponent>();
            foreach (var o in compCol)
            {
                var name = o.Content.Master.Name;
                if (o.Content.Master.Type == PartType.SheetMetal)
                {
                    comps.Add(o);   
                }
            }

            // Replacing the selection here gives the validate button its targets, since that
            // button assigns the material to whatever is selected.
            window.ActiveContext.Selection = comps;
            window.SetTool(new Material());
        }
        /// <summary>
        /// Tool shown after execution; it only hosts the options panel and the tool guide button.
        /// </summary>
        private class Material : Tool
        {
            private string density;
            private string type;
            private string matiere;
            private string bendtable;
            public Material()
                : base(InteractionMode.Solid)
            {
            }

            public override string OptionsXml
            {
                get
                {
                    // The options panel layout comes from a resource string.
                    return Resources.MaterialOptionsOptions;
                }
            }

            protected override void OnInitialize()
            {
                // Clears any rendering and shows the hint before the tool guide is built.
                Reset();
                InitializeToolGuides();
            }

            private void Reset()
            {
                Rendering = null;
                StatusText = Resources.MaterialHint;
            }

            protected override IDocObject AdjustSelection(IDocObject docObject)
            {
                // A picked object inside a component is replaced by that Component, so the
                // selection stays at component level.
                return docObject as Component ?? docObject.GetAncestor<Component>();
            }
            protected override bool OnClickStart(System.Drawing.Point cursorPos, SpaceClaim.Api.V22.Geometry.Line cursorRay)
            {
                // All four click and drag handlers return false without acting, so the tool adds
                // no pointer behaviour of its own.
                return false;
            }
            protected override bool OnDragStart(System.Drawing.Point cursorPos, SpaceClaim.Api.V22.Geometry.Line cursorRay)
            {
                return false;
            }

            protected override bool OnClickEvent(System.Drawing.Point cursorPos, SpaceClaim.Api.V22.Geometry.Line cursorRay)
            {
                return false;
            }

            protected override bool OnDragEvent(System.Drawing.Point cursorPos, SpaceClaim.Api.V22.Geometry.Line cursorRay)
            {
                return false;
            }

            private void InitializeToolGuides()
            {
                //add modify guide for this tool
                var layout = new SpaceClaim.Api.V22.ToolGuideLayout();
                // The button is found by command name, which must match
                // MaterialAllSheetValidateCapsule.CommandName.
                layout.AddButton(Command.GetCommand("SheetWorks_v25r1.MaterialAllSheetValidate"));
                SetToolGuideLayout(layout);
            }
            protected override void OnEnable(bool enable)
            {
            }
        }
    }
}
