/*
 * Edits three density values kept in the application settings: on load the form copies the saved
 * strings into its boxes and takes its captions from the resources, and Ok writes the boxes back,
 * saves and closes.
 */
using System;
using System.Windows.Forms;

namespace SpaceClaim.Api.V22.Examples
{
    public partial class FormMaterialSettings : Form
    {
        public FormMaterialSettings()
        {
            InitializeComponent();

        }

        private void FormMaterialSettings_Load(object sender, EventArgs e)
        {
            var set = Properties.Settings.Default;

            this.textBoxDensityMatAcier.Text = set.textBoxDensityMatAcier;
            this.textBoxDensityMatAlu.Text = set.textBoxDensityMatAlu;
            this.textBoxDensityMatInox.Text = set.textBoxDensityMatInox;

            this.groupBoxMat.Text = Properties.Resources.groupBoxMatText;

            this.labelDensity.Text =Properties.Resources.labelDensityText;
            this.labelAcier.Text = Properties.Resources.labelAcierText;
            this.labelAlu.Text = Properties.Resources.labelAluText;
            this.labelInox.Text = Properties.Resources.labelInoxText;
            this.Text = Properties.Resources.FormMatNameText;

        }

        /// <summary>
        /// Only this handler saves, so closing the form any other way discards the edits.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            var set = Properties.Settings.Default;

            // Text is stored as typed, with no parsing, so readers of these settings must parse
            // it.
            set.textBoxDensityMatAcier = this.textBoxDensityMatAcier.Text;
            set.textBoxDensityMatAlu = this.textBoxDensityMatAlu.Text;
            set.textBoxDensityMatInox = this.textBoxDensityMatInox.Text;

            set.Save();

            this.Close();
        }
    }
}
