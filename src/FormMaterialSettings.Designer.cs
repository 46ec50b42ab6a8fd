namespace SpaceClaim.Api.V22.Examples
{
    partial class FormMaterialSettings
    {
        /// <summary>
        /// Variable nécessaire au concepteur.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Nettoyage des ressources utilisées.
        /// </summary>
        /// <param name="disposing">true si les ressources managées doivent être supprimées ; sinon, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Code généré par le Concepteur Windows Form

        /// <summary>
        /// Méthode requise pour la prise en charge du concepteur - ne pas modifier
        /// le contenu de cette méthode avec l'éditeur de code.
        /// </summary>
        private void InitializeComponent()
        {
            this.groupBoxMat = new System.Windows.Forms.GroupBox();
            this.labelInox = new System.Windows.Forms.Label();
            this.textBoxDensityMatInox = new System.Windows.Forms.TextBox();
            this.labelAlu = new System.Windows.Forms.Label();
            this.textBoxDensityMatAcier = new System.Windows.Forms.TextBox();
            this.textBoxDensityMatAlu = new System.Windows.Forms.TextBox();
            this.labelDensity = new System.Windows.Forms.Label();
            this.labelAcier = new System.Windows.Forms.Label();
            this.button1 = new System.Windows.Forms.Button();
            this.groupBoxMat.SuspendLayout();
            this.SuspendLayout();
            // 
            // groupBoxMat
            // 
            this.groupBoxMat.Controls.Add(this.labelInox);
            this.groupBoxMat.Controls.Add(this.textBoxDensityMatInox);
            this.groupBoxMat.Controls.Add(this.labelAlu);
            this.groupBoxMat.Controls.Add(this.textBoxDensityMatAcier);
            this.groupBoxMat.Controls.Add(this.textBoxDensityMatAlu);
            this.groupBoxMat.Controls.Add(this.labelDensity);
            this.groupBoxMat.Controls.Add(this.labelAcier);
            this.groupBoxMat.Location = new System.Drawing.Point(12, 12);
            this.groupBoxMat.Name = "groupBoxMat";
            this.groupBoxMat.Size = new System.Drawing.Size(170, 161);
            this.groupBoxMat.TabIndex = 8;
            this.groupBoxMat.TabStop = false;
            this.groupBoxMat.Text = "Matière par défaut";
            // 
            // labelInox
            // 
            this.labelInox.AutoSize = true;
            this.labelInox.Location = new System.Drawing.Point(13, 117);
            this.labelInox.Name = "labelInox";
            this.labelInox.Size = new System.Drawing.Size(27, 13);
            this.labelInox.TabIndex = 103;
            this.labelInox.Text = "Inox";
            // 
            // textBoxDensityMatInox
            // 
            this.textBoxDensityMatInox.Location = new System.Drawing.Point(64, 119);
            this.textBoxDensityMatInox.Name = "textBoxDensityMatInox";
            this.textBoxDensityMatInox.Size = new System.Drawing.Size(80, 20);
            this.textBoxDensityMatInox.TabIndex = 6;
            // 
            // labelAlu
            // 
            this.labelAlu.AutoSize = true;
            this.labelAlu.Location = new System.Drawing.Point(13, 90);
            this.labelAlu.Name = "labelAlu";
            this.labelAlu.Size = new System.Drawing.Size(22, 13);
            this.labelAlu.TabIndex = 102;
            this.labelAlu.Text = "Alu";
            // 
            // textBoxDensityMatAcier
            // 
            this.textBoxDensityMatAcier.Location = new System.Drawing.Point(64, 59);
            this.textBoxDensityMatAcier.Name = "textBoxDensityMatAcier";
            this.textBoxDensityMatAcier.Size = new System.Drawing.Size(80, 20);
            this.textBoxDensityMatAcier.TabIndex = 4;
            // 
            // textBoxDensityMatAlu
            // 
            this.textBoxDensityMatAlu.Location = new System.Drawing.Point(64, 87);
            this.textBoxDensityMatAlu.Name = "textBoxDensityMatAlu";
            this.textBoxDensityMatAlu.Size = new System.Drawing.Size(80, 20);
            this.textBoxDensityMatAlu.TabIndex = 5;
            // 
            // labelDensity
            // 
            this.labelDensity.AutoSize = true;
            this.labelDensity.Location = new System.Drawing.Point(61, 30);
            this.labelDensity.Name = "labelDensity";
            this.labelDensity.Size = new System.Drawing.Size(83, 13);
            this.labelDensity.TabIndex = 100;
            this.labelDensity.Text = "Densité (kg/m3)";
            // 
            // labelAcier
            // 
            this.labelAcier.AutoSize = true;
            this.labelAcier.Location = new System.Drawing.Point(11, 59);
            this.labelAcier.Name = "labelAcier";
            this.labelAcier.Size = new System.Drawing.Size(31, 13);
            this.labelAcier.TabIndex = 101;
            this.labelAcier.Text = "Acier";
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(129, 179);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(53, 23);
            this.button1.TabIndex = 7;
            this.button1.TabStop = false;
            this.button1.Text = "Ok";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // FormMaterialSettings
            // 
            this.AcceptButton = this.button1;
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(199, 212);
            this.Controls.Add(this.groupBoxMat);
            this.Controls.Add(this.button1);
            this.Name = "FormMaterialSettings";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Density";
            this.Load += new System.EventHandler(this.FormMaterialSettings_Load);
            this.groupBoxMat.ResumeLayout(false);
            this.groupBoxMat.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.GroupBox groupBoxMat;
        private System.Windows.Forms.TextBox textBoxDensityMatInox;
        private System.Windows.Forms.TextBox textBoxDensityMatAlu;
        private System.Windows.Forms.TextBox textBoxDensityMatAcier;
        private System.Windows.Forms.Label labelDensity;
        private System.Windows.Forms.Label labelInox;
        private System.Windows.Forms.Label labelAlu;
        private System.Windows.Forms.Label labelAcier;
        private System.Windows.Forms.Button button1;
    }
}
