using System.Drawing;
using System.IO;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Exports the active window to a DXF file where the options page's "Export 2D" group says:
    /// the document's folder, a chosen folder, or a file asked for (SaveAsDXF). The file is named
    /// after the part shown, or after the folded part of a flat pattern.
    /// </summary>
    class SaveAsDXF2DCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.SaveAsDXF2D";

        public SaveAsDXF2DCapsule()
            : base(CommandName, Properties.Resources.SaveAsDXF2DText, Properties.Resources.SaveAsDXF, Properties.Resources.SaveAsDXF2DHint) { }

        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            var activeWindow = Window.ActiveWindow;
            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int CanRunCommand = LexActivator.IsLicenseGenuine();
                int IsTrialGenuine = LexActivator.IsTrialGenuine();

                if (CanRunCommand == 0 | IsTrialGenuine == 0)
                {
                    command.IsEnabled = activeWindow != null;
                }
            }
            catch (LexActivatorException) { }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            Properties.Settings settings = Properties.Settings.Default;

            // "Save as": the file dialog of SaveAsDXF
            if (settings.Radio3)
            {
                Command.Execute(SaveAsDXFCapsule.CommandName);
                return;
            }

            string folder = settings.Test;
            if (!settings.Radio4)
            {
                // the document's folder: an unsaved document is saved first
                if (window.Document.Path == "")
                    Command.Execute("Save");
                if (window.Document.Path == "")
                    return;
                folder = Path.GetDirectoryName(window.Document.Path);
            }

            Part shown = window.ActiveContext.ActivePart.Master;
            window.Export(WindowExportFormat.Dxf, Path.Combine(folder, (shown.FlatPattern?.FoldedPart ?? shown).Name + ".dxf"));
        }
    }
}
