/*
 * Adds a page to the host's options dialog. The page is backed by a command created on first
 * request and by an ExportOptionsPageControl that the host builds through CreateControl. The host
 * then passes that same control back to OnLoad and OnSave, which leave reading and storing the
 * options to the control.
 */
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;

namespace SpaceClaim.Api.V22.Examples
{
    class ExportOptionsPage : OptionsPage
    {
        private Command command;

        public override Command Command
        {
            get
            {
                // The command is created once and cached, so every read of Command returns the
                // same object.
                if (command == null)
                {
                    command = Command.Create("SheetWorks_v25r1.SheetWorkOptionsPage");
                    command.Text = Resources.SheetWorkOptionsPageText;
                    command.Hint = Resources.SheetWorkOptionsPageHint;
                    command.HintImage = Resources.smtconvert;
                    // Asks the API to keep the command alive for as long as the add-in holds it.
                    Api.KeepAlive(command, true);
                }
                return command;
            }
        }

        public override Control CreateControl()
        {
            return new ExportOptionsPageControl();
        }

        public override void OnLoad(Control pageControl)
        {
            // The cast assumes pageControl is the control returned by CreateControl; a control of
            // any other type throws InvalidCastException.
            ExportOptionsPageControl control = (ExportOptionsPageControl)pageControl;
            control.LoadOptions();
        }

        public override void OnSave(Control pageControl)
        {
            ExportOptionsPageControl control = (ExportOptionsPageControl)pageControl;
            control.SaveOptions();
        }
    }
}
