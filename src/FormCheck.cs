using System.Windows.Forms;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Lists the parts to check (a grid named "dataGridView1" that the commands bind to a list of
    /// CompToCheck).
    /// </summary>
    public class FormCheck : Form
    {
        public FormCheck()
        {
            DataGridView dataGridView1 = new DataGridView();
            dataGridView1.Name = "dataGridView1";
            dataGridView1.Dock = DockStyle.Fill;
            dataGridView1.ReadOnly = true;
            dataGridView1.AllowUserToAddRows = false;
            dataGridView1.AutoSizeColumnsMode = DataGridViewAutoSizeColumnsMode.Fill;
            Controls.Add(dataGridView1);
            Text = "Check";
            Width = 400;
            Height = 300;
            StartPosition = FormStartPosition.CenterScreen;
        }
    }
}
