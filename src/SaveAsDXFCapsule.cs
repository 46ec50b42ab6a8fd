using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Extensibility;

//Using Cryptlex
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// An implementation of <see cref="SpaceClaim.Api.V22.Extensibility.CommandCapsule"/> which
    /// exports the active window to a DXF file.
    /// </summary>
    class SaveAsDXFCapsule : CommandCapsule
    {
        /// <summary>
        /// The name of this command.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.SaveAsDXF";
        /// <summary>
        /// Creates a new instance of the <see cref="SaveAsDXFCapsule"/> class.
        /// </summary>
        public SaveAsDXFCapsule()
            : base(CommandName, Examples.Properties.Resources.SaveAsDXFText, Examples.Properties.Resources.SaveAsDXF, Examples.Properties.Resources.SaveAsDXFHint) { }
        /// <summary>
        /// Update the enabled status of the command (that it can, in fact, be run).
        /// </summary>
        /// <param name="command">The command that is being updated.</param>
        protected override void OnUpdate(Command command)
        {

            // The window is read once, so the enabled state below reflects the same window
            // throughout this update.
            var activeWindow = Window.ActiveWindow;

            // Start disabled so that any exit path, including a caught exception, leaves the
            // command off.
            command.IsEnabled = false;

            //If we are in trial or licensed, can run = true
            try
            {
                //First Param: ProductData. Second Param: ProductID. Found in Cryptlex dashboard.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                // The product data and ID must be set before any licence or trial query.
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);


                int CanRunCommand = LexActivator.IsLicenseGenuine();
                int IsTrialGenuine = LexActivator.IsTrialGenuine();

                // The single | evaluates both checks; a zero from either the licence or the trial
                // enables the command.
                if (CanRunCommand == 0 | IsTrialGenuine == 0)
                {
                    command.IsEnabled = activeWindow != null;
                }

                //Disallow use if license expired
                if (CanRunCommand == 20)
                {
                    // This runs after the trial check, so this licence status turns the command
                    // off even when the trial check passed.
                    command.IsEnabled = false;
                }
            }
            catch (LexActivatorException) { }
        }
        /// <summary>
        /// Perform the action for the command. In this instance, prompt for a file name if needed and
        /// export the active window to it.
        /// </summary>
        /// <param name="command">The command that is being run.</param>
        /// <param name="context">The context for the command.</param>
        /// <param name="buttonRect">The location of the command button that was clicked to run the command,
        /// if it was run from a toolbar.</param>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Debug.Assert(Window.ActiveWindow != null, "Window.ActiveWindow != null");

            // When the context carries no saved export data, this yields null and the user is
            // prompted.
            ExportData exportData = CommandData<ExportData>.FromString(context.Data);
            if (exportData == null)
            {
                exportData = PromptForData();
                // The chosen format and file name are written back to the context, so a run that
                // already carries them skips the dialog.
                context.Data = exportData.ToString();
            }

            // A cancelled dialog leaves the file name null, and nothing is exported.
            if (string.IsNullOrEmpty(exportData.FileName))
                return;

            Window.ActiveWindow.Export(exportData.Format, exportData.FileName);

        }


        /// <summary>
        /// Allow user to prompt custom dialog for save as.
        /// </summary>
        /// <returns></returns>
        private static ExportData PromptForData()
        {
            // This default is returned only when the dialog is cancelled, and in that case it is
            // paired with a null file name.
            WindowExportFormat exportFormat = (WindowExportFormat)2;
            string fileName = null;
            // The dialog is shown through the add-in's Windows Forms helper, and the lambda passes
            // its results out through the captured locals.
            AddIn.ExecuteWindowsFormsCode((ThreadStart)(() =>
            {
                using (SaveFileDialog dialog = new SaveFileDialog())
                {
                    List<WindowExportFormat> captions = new List<WindowExportFormat>();
                    string text1 = string.Empty;
                    // Every export format is tried, but only formats with a filter string appear
                    // in the dialog, so captions stays in the same order as the filter entries.
                    foreach (WindowExportFormat windowExportFormat in System.Enum.GetValues(typeof(WindowExportFormat)))
                    {
                        string filter = GetFilter(windowExportFormat);
                        if (!string.IsNullOrEmpty(filter))
                        {
                            text1 = text1 + filter + "|";
                            captions.Add(windowExportFormat);
                        }
                    }
                    // Removes the separator left after the last entry, for example "AutoCAD DXF
                    // files (*.dxf)|*.dxf|" becomes "AutoCAD DXF files (*.dxf)|*.dxf".
                    string text2 = text1.TrimEnd('|');
                    dialog.Filter = text2;
                    if (dialog.ShowDialog((IWin32Window)SpaceClaim.Api.V22.Application.MainWindow) == DialogResult.OK)
                    {
                        // FilterIndex starts at 1, so with only the DXF entry listed, an index of
                        // 1 maps to captions[0].
                        exportFormat = captions[dialog.FilterIndex - 1];
                        fileName = dialog.FileName;
                    }
                }
            }));
            return new ExportData(exportFormat, fileName);
        }

        private static string GetFilter(WindowExportFormat exportFormat)
        {
            switch (exportFormat)
            {
                // DXF is currently the only format given a filter, so it is the only choice the
                // dialog offers.
                case WindowExportFormat.Dxf:
                    return "AutoCAD DXF files (*.dxf)|*.dxf";
                default:
                    // A null result keeps the format out of the dialog's filter list.
                    return null;
            }
        }
    }

    /// <summary>
    /// Contains data for exporting a file, such as the file name
    /// and the format.
    /// </summary>
    public class ExportData : CommandData<ExportData>
    {
        /// <summary>
        /// Creates a new instance of the <see cref="ExportData"/> class.
        /// </summary>
        /// <param name="format">The format to which to export the file.</param>
        /// <param name="fileName">The name of the file to export.</param>
        public ExportData(WindowExportFormat format, string fileName)
        {
            this.Format = format;
            this.FileName = fileName;
        }

        /// <summary>
        /// Creates a new instance of the <see cref="ExportData"/> class.
        /// </summary>
        protected ExportData() { }

        /// <summary>
        /// Gets or sets the name of the file to export.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "File")]
        public string FileName { get; set; }

        /// <summary>
        /// Gets or sets the format to which to export the file.
        /// </summary>
        [System.Xml.Serialization.XmlElement(ElementName = "Format")]
        public WindowExportFormat Format { get; set; }
    }
}
