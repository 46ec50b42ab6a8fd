/*
 * A small dialog for licence activation. A click on Activate, or Enter in the key box, sends the
 * typed key to LexActivator along with the product data and id. The status label then shows one of
 * three things: success, the status number the library returned, or the code and message of a
 * LexActivatorException.
 */
using System;
using System.Windows.Forms;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Activates a licence key through the licensing library and shows its answer.
    /// </summary>
    public class ActivationForm : Form
    {
        TextBox textBoxKey = new TextBox();
        Button buttonActivate = new Button();
        Label labelStatus = new Label();

        public ActivationForm()
        {
            Text = Properties.Resources.activationCommandText;
            Width = 420;
            Height = 150;
            StartPosition = FormStartPosition.CenterScreen;
            textBoxKey.Name = "textBoxKey";
            textBoxKey.SetBounds(12, 12, 280, 22);
            buttonActivate.Name = "buttonActivate";
            buttonActivate.Text = "Activate";
            buttonActivate.SetBounds(300, 11, 90, 24);
            buttonActivate.Click += buttonActivate_Click;
            labelStatus.Name = "labelStatus";
            labelStatus.SetBounds(12, 48, 380, 40);
            Controls.AddRange(new Control[] { textBoxKey, buttonActivate, labelStatus });
            // Setting AcceptButton makes Enter in the key box act as a click on Activate.
            AcceptButton = buttonActivate;
        }

        private void buttonActivate_Click(object sender, EventArgs e)
        {
            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                // Trim drops spaces pasted around the key, so " ABC-123 " is sent as "ABC-123".
                LexActivator.SetLicenseKey(textBoxKey.Text.Trim());
                int status = LexActivator.ActivateLicense();
                // Any status other than LA_OK is shown as its number after the fixed text, so a
                // failed activation still tells which status came back.
                labelStatus.Text = status == LexStatusCodes.LA_OK ? "License is activated." : "License is not activated: " + status;
            }
            catch (LexActivatorException ex)
            {
                // An exception from any of the four library calls ends here. The click handler
                // then shows its code and message instead of letting it escape.
                labelStatus.Text = "Error code: " + ex.Code + " Error message: " + ex.Message;
            }
        }
    }
}
