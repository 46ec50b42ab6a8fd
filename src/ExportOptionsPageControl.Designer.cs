namespace SpaceClaim.Api.V22.Examples
{
    partial class ExportOptionsPageControl
    {
        /// <summary> 
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary> 
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Component Designer generated code

        /// <summary> 
        /// Required method for Designer support - do not modify 
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.TextBoxPathFolder = new System.Windows.Forms.TextBox();
            this.button1 = new System.Windows.Forms.Button();
            this.radioPathSpaceClaim = new System.Windows.Forms.RadioButton();
            this.radioPathFolder = new System.Windows.Forms.RadioButton();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.CBfolder_add_assembly_name = new System.Windows.Forms.CheckBox();
            this.CBfolder_name_asm = new System.Windows.Forms.CheckBox();
            this.radioPathStep = new System.Windows.Forms.RadioButton();
            this.checkBox1 = new System.Windows.Forms.CheckBox();
            this.checkBox2 = new System.Windows.Forms.CheckBox();
            this.radioButton3 = new System.Windows.Forms.RadioButton();
            this.groupBox2D = new System.Windows.Forms.GroupBox();
            this.radioButton5 = new System.Windows.Forms.RadioButton();
            this.radioButton4 = new System.Windows.Forms.RadioButton();
            this.button2 = new System.Windows.Forms.Button();
            this.textBox1 = new System.Windows.Forms.TextBox();
            this.groupBoxDivers = new System.Windows.Forms.GroupBox();
            this.PolicecomboBox = new System.Windows.Forms.ComboBox();
            this.checkBoxBreakKeepColor = new System.Windows.Forms.CheckBox();
            this.CheckB_marquage = new System.Windows.Forms.CheckBox();
            this.checkBox_color_cut = new System.Windows.Forms.CheckBox();
            this.label3 = new System.Windows.Forms.Label();
            this.checkBoxBeta = new System.Windows.Forms.CheckBox();
            this.label2 = new System.Windows.Forms.Label();
            this.CBColorMarquage = new System.Windows.Forms.ComboBox();
            this.label4 = new System.Windows.Forms.Label();
            this.CB_color_sheet = new System.Windows.Forms.ComboBox();
            this.label1 = new System.Windows.Forms.Label();
            this.CB_color_tube = new System.Windows.Forms.ComboBox();
            this.CB_color_cut = new System.Windows.Forms.ComboBox();
            this.CB_close_deplie = new System.Windows.Forms.CheckBox();
            this.checkBoxNotes = new System.Windows.Forms.CheckBox();
            this.groupBoxOpenStepFolder = new System.Windows.Forms.GroupBox();
            this.radioButton8 = new System.Windows.Forms.RadioButton();
            this.buttonSTEP = new System.Windows.Forms.Button();
            this.textBox2 = new System.Windows.Forms.TextBox();
            this.radioButton7 = new System.Windows.Forms.RadioButton();
            this.groupBox6 = new System.Windows.Forms.GroupBox();
            this.txtBoxVolume = new System.Windows.Forms.TextBox();
            this.label_arrondi = new System.Windows.Forms.Label();
            this.CB_convert_unique = new System.Windows.Forms.CheckBox();
            this.CB_qty_name = new System.Windows.Forms.CheckBox();
            this.CB_tube_qty = new System.Windows.Forms.CheckBox();
            this.checkBox4 = new System.Windows.Forms.CheckBox();
            this.CB_analyse_qty = new System.Windows.Forms.CheckBox();
            this.groupBox3 = new System.Windows.Forms.GroupBox();
            this.CB_drawing_3dview = new System.Windows.Forms.CheckBox();
            this.button3 = new System.Windows.Forms.Button();
            this.txt_drawing_template = new System.Windows.Forms.TextBox();
            this.groupBox5 = new System.Windows.Forms.GroupBox();
            this.groupBox7 = new System.Windows.Forms.GroupBox();
            this.comboBoxPositionIncrement = new System.Windows.Forms.ComboBox();
            this.checkBoxAddIncrement = new System.Windows.Forms.CheckBox();
            this.labelSeparator = new System.Windows.Forms.Label();
            this.comboBoxSeparator = new System.Windows.Forms.ComboBox();
            this.checkBoxSuppressEmptyMaterial = new System.Windows.Forms.CheckBox();
            this.nameDXF_Combo5 = new System.Windows.Forms.ComboBox();
            this.nameDXF_Combo4 = new System.Windows.Forms.ComboBox();
            this.nameDXF_Combo3 = new System.Windows.Forms.ComboBox();
            this.nameDXF_Combo2 = new System.Windows.Forms.ComboBox();
            this.nameDXF_Combo1 = new System.Windows.Forms.ComboBox();
            this.groupBoxColor = new System.Windows.Forms.GroupBox();
            this.labelColorLayerContour = new System.Windows.Forms.Label();
            this.groupBoxFolderText = new System.Windows.Forms.GroupBox();
            this.labelBendTable = new System.Windows.Forms.Label();
            this.button4 = new System.Windows.Forms.Button();
            this.labelCheminImage = new System.Windows.Forms.Label();
            this.textBoxFolderImage = new System.Windows.Forms.TextBox();
            this.btnCheminTable = new System.Windows.Forms.Button();
            this.textBoxCheminTable = new System.Windows.Forms.TextBox();
            this.comboBoxMaterialDefaut = new System.Windows.Forms.ComboBox();
            this.checkBoxMaterialDefaut = new System.Windows.Forms.CheckBox();
            this.groupBoxDetectionOptions = new System.Windows.Forms.GroupBox();
            this.checkBoxAddColorSheet = new System.Windows.Forms.CheckBox();
            this.label5 = new System.Windows.Forms.Label();
            this.textBoxDataBase = new System.Windows.Forms.TextBox();
            this.btnCheminDataBase = new System.Windows.Forms.Button();
            this.groupBoxTenon = new System.Windows.Forms.GroupBox();
            this.checkBoxOptionPercageMortaise = new System.Windows.Forms.CheckBox();
            this.groupBoxDiversBeta = new System.Windows.Forms.GroupBox();
            this.checkBoxActiveDataBase = new System.Windows.Forms.CheckBox();
            this.groupBoxDataBase = new System.Windows.Forms.GroupBox();
            this.groupBoxQty = new System.Windows.Forms.GroupBox();
            this.checkBoxGroupSameBody = new System.Windows.Forms.CheckBox();
            this.radioButtonAvance = new System.Windows.Forms.RadioButton();
            this.radioButtonQtySimple = new System.Windows.Forms.RadioButton();
            this.groupBox1.SuspendLayout();
            this.groupBox2D.SuspendLayout();
            this.groupBoxDivers.SuspendLayout();
            this.groupBoxOpenStepFolder.SuspendLayout();
            this.groupBox3.SuspendLayout();
            this.groupBox5.SuspendLayout();
            this.groupBox7.SuspendLayout();
            this.groupBoxColor.SuspendLayout();
            this.groupBoxFolderText.SuspendLayout();
            this.groupBoxDetectionOptions.SuspendLayout();
            this.groupBoxTenon.SuspendLayout();
            this.groupBoxDiversBeta.SuspendLayout();
            this.groupBoxDataBase.SuspendLayout();
            this.groupBoxQty.SuspendLayout();
            this.SuspendLayout();
            // 
            // TextBoxPathFolder
            // 
            this.TextBoxPathFolder.Enabled = false;
            this.TextBoxPathFolder.Location = new System.Drawing.Point(6, 78);
            this.TextBoxPathFolder.Name = "TextBoxPathFolder";
            this.TextBoxPathFolder.Size = new System.Drawing.Size(317, 20);
            this.TextBoxPathFolder.TabIndex = 0;
            this.TextBoxPathFolder.TextChanged += new System.EventHandler(this.fruitTextBox_TextChanged);
            // 
            // button1
            // 
            this.button1.Location = new System.Drawing.Point(329, 78);
            this.button1.Name = "button1";
            this.button1.Size = new System.Drawing.Size(44, 20);
            this.button1.TabIndex = 2;
            this.button1.Text = "...";
            this.button1.UseVisualStyleBackColor = true;
            this.button1.Click += new System.EventHandler(this.button1_Click);
            // 
            // radioPathSpaceClaim
            // 
            this.radioPathSpaceClaim.AutoSize = true;
            this.radioPathSpaceClaim.Checked = true;
            this.radioPathSpaceClaim.Location = new System.Drawing.Point(6, 20);
            this.radioPathSpaceClaim.Name = "radioPathSpaceClaim";
            this.radioPathSpaceClaim.Size = new System.Drawing.Size(165, 17);
            this.radioPathSpaceClaim.TabIndex = 3;
            this.radioPathSpaceClaim.TabStop = true;
            this.radioPathSpaceClaim.Text = "Chemin du fichier SpaceClaim";
            this.radioPathSpaceClaim.UseVisualStyleBackColor = true;
            this.radioPathSpaceClaim.CheckedChanged += new System.EventHandler(this.radioButton1_CheckedChanged);
            // 
            // radioPathFolder
            // 
            this.radioPathFolder.AutoSize = true;
            this.radioPathFolder.Location = new System.Drawing.Point(6, 58);
            this.radioPathFolder.Name = "radioPathFolder";
            this.radioPathFolder.Size = new System.Drawing.Size(103, 17);
            this.radioPathFolder.TabIndex = 4;
            this.radioPathFolder.Text = "Dossier au choix";
            this.radioPathFolder.UseVisualStyleBackColor = true;
            this.radioPathFolder.CheckedChanged += new System.EventHandler(this.radioButton2_CheckedChanged);
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.CBfolder_add_assembly_name);
            this.groupBox1.Controls.Add(this.CBfolder_name_asm);
            this.groupBox1.Controls.Add(this.radioPathStep);
            this.groupBox1.Controls.Add(this.checkBox1);
            this.groupBox1.Controls.Add(this.radioPathFolder);
            this.groupBox1.Controls.Add(this.radioPathSpaceClaim);
            this.groupBox1.Controls.Add(this.button1);
            this.groupBox1.Controls.Add(this.TextBoxPathFolder);
            this.groupBox1.Location = new System.Drawing.Point(3, 100);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(855, 156);
            this.groupBox1.TabIndex = 5;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Dossier des fichiers DXF";
            // 
            // CBfolder_add_assembly_name
            // 
            this.CBfolder_add_assembly_name.AutoSize = true;
            this.CBfolder_add_assembly_name.Enabled = false;
            this.CBfolder_add_assembly_name.Location = new System.Drawing.Point(164, 105);
            this.CBfolder_add_assembly_name.Name = "CBfolder_add_assembly_name";
            this.CBfolder_add_assembly_name.Size = new System.Drawing.Size(233, 17);
            this.CBfolder_add_assembly_name.TabIndex = 11;
            this.CBfolder_add_assembly_name.Text = "Ajoute le nom du fichier dans le dossier DXF";
            this.CBfolder_add_assembly_name.UseVisualStyleBackColor = true;
            // 
            // CBfolder_name_asm
            // 
            this.CBfolder_name_asm.AutoSize = true;
            this.CBfolder_name_asm.Location = new System.Drawing.Point(8, 125);
            this.CBfolder_name_asm.Name = "CBfolder_name_asm";
            this.CBfolder_name_asm.Size = new System.Drawing.Size(255, 17);
            this.CBfolder_name_asm.TabIndex = 10;
            this.CBfolder_name_asm.Text = "Créer un sous dossier avec nom de l\'assemblage";
            this.CBfolder_name_asm.UseVisualStyleBackColor = true;
            // 
            // radioPathStep
            // 
            this.radioPathStep.AutoSize = true;
            this.radioPathStep.Checked = true;
            this.radioPathStep.Location = new System.Drawing.Point(6, 39);
            this.radioPathStep.Name = "radioPathStep";
            this.radioPathStep.Size = new System.Drawing.Size(137, 17);
            this.radioPathStep.TabIndex = 9;
            this.radioPathStep.TabStop = true;
            this.radioPathStep.Text = "Chemin du fichier STEP";
            this.radioPathStep.UseVisualStyleBackColor = true;
            this.radioPathStep.CheckedChanged += new System.EventHandler(this.radioButton6_CheckedChanged);
            // 
            // checkBox1
            // 
            this.checkBox1.AutoSize = true;
            this.checkBox1.Location = new System.Drawing.Point(8, 104);
            this.checkBox1.Name = "checkBox1";
            this.checkBox1.Size = new System.Drawing.Size(151, 17);
            this.checkBox1.TabIndex = 5;
            this.checkBox1.Text = "Créer un sous dossier DXF";
            this.checkBox1.UseVisualStyleBackColor = true;
            this.checkBox1.CheckedChanged += new System.EventHandler(this.checkBox1_CheckedChanged);
            // 
            // checkBox2
            // 
            this.checkBox2.AutoSize = true;
            this.checkBox2.Location = new System.Drawing.Point(6, 42);
            this.checkBox2.Name = "checkBox2";
            this.checkBox2.Size = new System.Drawing.Size(173, 17);
            this.checkBox2.TabIndex = 6;
            this.checkBox2.Text = "Ouvrir automatiquement le DXF";
            this.checkBox2.UseVisualStyleBackColor = true;
            // 
            // radioButton3
            // 
            this.radioButton3.AutoSize = true;
            this.radioButton3.Checked = true;
            this.radioButton3.Location = new System.Drawing.Point(6, 36);
            this.radioButton3.Name = "radioButton3";
            this.radioButton3.Size = new System.Drawing.Size(100, 17);
            this.radioButton3.TabIndex = 7;
            this.radioButton3.TabStop = true;
            this.radioButton3.Text = "Enregistrer sous";
            this.radioButton3.UseVisualStyleBackColor = true;
            this.radioButton3.CheckedChanged += new System.EventHandler(this.radioButton3_CheckedChanged);
            // 
            // groupBox2D
            // 
            this.groupBox2D.Controls.Add(this.radioButton5);
            this.groupBox2D.Controls.Add(this.radioButton4);
            this.groupBox2D.Controls.Add(this.radioButton3);
            this.groupBox2D.Controls.Add(this.button2);
            this.groupBox2D.Controls.Add(this.textBox1);
            this.groupBox2D.Location = new System.Drawing.Point(7, 965);
            this.groupBox2D.Name = "groupBox2D";
            this.groupBox2D.Size = new System.Drawing.Size(853, 88);
            this.groupBox2D.TabIndex = 6;
            this.groupBox2D.TabStop = false;
            this.groupBox2D.Text = "Export 2D";
            this.groupBox2D.Visible = false;
            // 
            // radioButton5
            // 
            this.radioButton5.AutoSize = true;
            this.radioButton5.Checked = true;
            this.radioButton5.Location = new System.Drawing.Point(6, 16);
            this.radioButton5.Name = "radioButton5";
            this.radioButton5.Size = new System.Drawing.Size(106, 17);
            this.radioButton5.TabIndex = 10;
            this.radioButton5.TabStop = true;
            this.radioButton5.Text = "Chemin du fichier";
            this.radioButton5.UseVisualStyleBackColor = true;
            // 
            // radioButton4
            // 
            this.radioButton4.AutoSize = true;
            this.radioButton4.Location = new System.Drawing.Point(7, 56);
            this.radioButton4.Name = "radioButton4";
            this.radioButton4.Size = new System.Drawing.Size(103, 17);
            this.radioButton4.TabIndex = 9;
            this.radioButton4.Text = "Dossier au choix";
            this.radioButton4.UseVisualStyleBackColor = true;
            this.radioButton4.CheckedChanged += new System.EventHandler(this.radioButton4_CheckedChanged_1);
            // 
            // button2
            // 
            this.button2.Location = new System.Drawing.Point(453, 54);
            this.button2.Name = "button2";
            this.button2.Size = new System.Drawing.Size(44, 20);
            this.button2.TabIndex = 8;
            this.button2.Text = "...";
            this.button2.UseVisualStyleBackColor = true;
            this.button2.Click += new System.EventHandler(this.button2_Click_1);
            // 
            // textBox1
            // 
            this.textBox1.Enabled = false;
            this.textBox1.Location = new System.Drawing.Point(116, 54);
            this.textBox1.Name = "textBox1";
            this.textBox1.Size = new System.Drawing.Size(331, 20);
            this.textBox1.TabIndex = 7;
            // 
            // groupBoxDivers
            // 
            this.groupBoxDivers.Controls.Add(this.PolicecomboBox);
            this.groupBoxDivers.Controls.Add(this.checkBoxBreakKeepColor);
            this.groupBoxDivers.Controls.Add(this.CheckB_marquage);
            this.groupBoxDivers.Controls.Add(this.checkBox_color_cut);
            this.groupBoxDivers.Controls.Add(this.label3);
            this.groupBoxDivers.Location = new System.Drawing.Point(3, 542);
            this.groupBoxDivers.Name = "groupBoxDivers";
            this.groupBoxDivers.Size = new System.Drawing.Size(263, 142);
            this.groupBoxDivers.TabIndex = 7;
            this.groupBoxDivers.TabStop = false;
            this.groupBoxDivers.Text = "Divers";
            // 
            // PolicecomboBox
            // 
            this.PolicecomboBox.FormattingEnabled = true;
            this.PolicecomboBox.Items.AddRange(new object[] {
            "Arial",
            "Gunplay",
            "1CamBam_Stick_1",
            "Stencil"});
            this.PolicecomboBox.Location = new System.Drawing.Point(9, 107);
            this.PolicecomboBox.Name = "PolicecomboBox";
            this.PolicecomboBox.Size = new System.Drawing.Size(196, 21);
            this.PolicecomboBox.TabIndex = 11;
            // 
            // checkBoxBreakKeepColor
            // 
            this.checkBoxBreakKeepColor.AutoSize = true;
            this.checkBoxBreakKeepColor.Location = new System.Drawing.Point(8, 20);
            this.checkBoxBreakKeepColor.Name = "checkBoxBreakKeepColor";
            this.checkBoxBreakKeepColor.Size = new System.Drawing.Size(78, 17);
            this.checkBoxBreakKeepColor.TabIndex = 0;
            this.checkBoxBreakKeepColor.Text = "Keep Color";
            this.checkBoxBreakKeepColor.UseVisualStyleBackColor = true;
            // 
            // CheckB_marquage
            // 
            this.CheckB_marquage.AutoSize = true;
            this.CheckB_marquage.Location = new System.Drawing.Point(8, 65);
            this.CheckB_marquage.Name = "CheckB_marquage";
            this.CheckB_marquage.Size = new System.Drawing.Size(119, 17);
            this.CheckB_marquage.TabIndex = 15;
            this.CheckB_marquage.Text = "Créer un marquage ";
            this.CheckB_marquage.UseVisualStyleBackColor = true;
            // 
            // checkBox_color_cut
            // 
            this.checkBox_color_cut.AutoSize = true;
            this.checkBox_color_cut.Location = new System.Drawing.Point(8, 42);
            this.checkBox_color_cut.Name = "checkBox_color_cut";
            this.checkBox_color_cut.Size = new System.Drawing.Size(194, 17);
            this.checkBox_color_cut.TabIndex = 12;
            this.checkBox_color_cut.Text = "Couleur découpe DXF  (plus long) : ";
            this.checkBox_color_cut.UseVisualStyleBackColor = true;
            this.checkBox_color_cut.CheckedChanged += new System.EventHandler(this.CB_calque_deplie_CheckedChanged);
            // 
            // label3
            // 
            this.label3.AutoSize = true;
            this.label3.Location = new System.Drawing.Point(7, 89);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(92, 13);
            this.label3.TabIndex = 10;
            this.label3.Text = "Police marquage :";
            // 
            // checkBoxBeta
            // 
            this.checkBoxBeta.AutoSize = true;
            this.checkBoxBeta.Location = new System.Drawing.Point(14, 19);
            this.checkBoxBeta.Name = "checkBoxBeta";
            this.checkBoxBeta.Size = new System.Drawing.Size(183, 17);
            this.checkBoxBeta.TabIndex = 16;
            this.checkBoxBeta.Text = "Active les fonctions à venir (beta)";
            this.checkBoxBeta.UseVisualStyleBackColor = true;
            this.checkBoxBeta.Visible = false;
            // 
            // label2
            // 
            this.label2.AutoSize = true;
            this.label2.Location = new System.Drawing.Point(5, 102);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(61, 13);
            this.label2.TabIndex = 14;
            this.label2.Text = "Marquage :";
            // 
            // CBColorMarquage
            // 
            this.CBColorMarquage.FormattingEnabled = true;
            this.CBColorMarquage.Location = new System.Drawing.Point(85, 100);
            this.CBColorMarquage.Name = "CBColorMarquage";
            this.CBColorMarquage.Size = new System.Drawing.Size(181, 21);
            this.CBColorMarquage.TabIndex = 13;
            // 
            // label4
            // 
            this.label4.AutoSize = true;
            this.label4.Location = new System.Drawing.Point(7, 50);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(34, 13);
            this.label4.TabIndex = 11;
            this.label4.Text = "Tôle :";
            // 
            // CB_color_sheet
            // 
            this.CB_color_sheet.FormattingEnabled = true;
            this.CB_color_sheet.Location = new System.Drawing.Point(85, 45);
            this.CB_color_sheet.Name = "CB_color_sheet";
            this.CB_color_sheet.Size = new System.Drawing.Size(181, 21);
            this.CB_color_sheet.TabIndex = 10;
            // 
            // label1
            // 
            this.label1.AutoSize = true;
            this.label1.Location = new System.Drawing.Point(7, 76);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(38, 13);
            this.label1.TabIndex = 11;
            this.label1.Text = "Tube :";
            // 
            // CB_color_tube
            // 
            this.CB_color_tube.FormattingEnabled = true;
            this.CB_color_tube.Location = new System.Drawing.Point(85, 73);
            this.CB_color_tube.Name = "CB_color_tube";
            this.CB_color_tube.Size = new System.Drawing.Size(181, 21);
            this.CB_color_tube.TabIndex = 10;
            // 
            // CB_color_cut
            // 
            this.CB_color_cut.Enabled = false;
            this.CB_color_cut.FormattingEnabled = true;
            this.CB_color_cut.Location = new System.Drawing.Point(85, 18);
            this.CB_color_cut.Name = "CB_color_cut";
            this.CB_color_cut.Size = new System.Drawing.Size(181, 21);
            this.CB_color_cut.TabIndex = 9;
            // 
            // CB_close_deplie
            // 
            this.CB_close_deplie.AutoSize = true;
            this.CB_close_deplie.Location = new System.Drawing.Point(6, 65);
            this.CB_close_deplie.Name = "CB_close_deplie";
            this.CB_close_deplie.Size = new System.Drawing.Size(181, 17);
            this.CB_close_deplie.TabIndex = 13;
            this.CB_close_deplie.Text = "Ferme automatiquement le déplié";
            this.CB_close_deplie.UseVisualStyleBackColor = true;
            // 
            // checkBoxNotes
            // 
            this.checkBoxNotes.AutoSize = true;
            this.checkBoxNotes.Location = new System.Drawing.Point(6, 88);
            this.checkBoxNotes.Name = "checkBoxNotes";
            this.checkBoxNotes.Size = new System.Drawing.Size(159, 17);
            this.checkBoxNotes.TabIndex = 6;
            this.checkBoxNotes.Text = "Créer des notes sur le déplié";
            this.checkBoxNotes.UseVisualStyleBackColor = true;
            // 
            // groupBoxOpenStepFolder
            // 
            this.groupBoxOpenStepFolder.Controls.Add(this.radioButton8);
            this.groupBoxOpenStepFolder.Controls.Add(this.buttonSTEP);
            this.groupBoxOpenStepFolder.Controls.Add(this.textBox2);
            this.groupBoxOpenStepFolder.Controls.Add(this.radioButton7);
            this.groupBoxOpenStepFolder.Location = new System.Drawing.Point(3, 9);
            this.groupBoxOpenStepFolder.Name = "groupBoxOpenStepFolder";
            this.groupBoxOpenStepFolder.Size = new System.Drawing.Size(855, 85);
            this.groupBoxOpenStepFolder.TabIndex = 9;
            this.groupBoxOpenStepFolder.TabStop = false;
            this.groupBoxOpenStepFolder.Text = "Fichier STEP";
            // 
            // radioButton8
            // 
            this.radioButton8.AutoSize = true;
            this.radioButton8.Checked = true;
            this.radioButton8.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton8.Location = new System.Drawing.Point(6, 38);
            this.radioButton8.Name = "radioButton8";
            this.radioButton8.Size = new System.Drawing.Size(108, 17);
            this.radioButton8.TabIndex = 4;
            this.radioButton8.TabStop = true;
            this.radioButton8.Text = "Choix du dossier :";
            this.radioButton8.UseVisualStyleBackColor = true;
            this.radioButton8.CheckedChanged += new System.EventHandler(this.radioButton8_CheckedChanged);
            // 
            // buttonSTEP
            // 
            this.buttonSTEP.Location = new System.Drawing.Point(328, 59);
            this.buttonSTEP.Name = "buttonSTEP";
            this.buttonSTEP.Size = new System.Drawing.Size(44, 20);
            this.buttonSTEP.TabIndex = 3;
            this.buttonSTEP.Text = "...";
            this.buttonSTEP.UseVisualStyleBackColor = true;
            this.buttonSTEP.Click += new System.EventHandler(this.buttonSTEP_Click);
            // 
            // textBox2
            // 
            this.textBox2.Enabled = false;
            this.textBox2.Location = new System.Drawing.Point(5, 59);
            this.textBox2.Name = "textBox2";
            this.textBox2.Size = new System.Drawing.Size(317, 20);
            this.textBox2.TabIndex = 1;
            // 
            // radioButton7
            // 
            this.radioButton7.AutoSize = true;
            this.radioButton7.Checked = true;
            this.radioButton7.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.radioButton7.Location = new System.Drawing.Point(6, 20);
            this.radioButton7.Name = "radioButton7";
            this.radioButton7.Size = new System.Drawing.Size(104, 17);
            this.radioButton7.TabIndex = 3;
            this.radioButton7.TabStop = true;
            this.radioButton7.Text = "Dossier en cours";
            this.radioButton7.UseVisualStyleBackColor = true;
            this.radioButton7.CheckedChanged += new System.EventHandler(this.radioButton7_CheckedChanged);
            // 
            // groupBox6
            // 
            this.groupBox6.Location = new System.Drawing.Point(292, 159);
            this.groupBox6.Name = "groupBox6";
            this.groupBox6.Size = new System.Drawing.Size(262, 71);
            this.groupBox6.TabIndex = 12;
            this.groupBox6.TabStop = false;
            this.groupBox6.Text = "Quantité pièce identique";
            this.groupBox6.Visible = false;
            // 
            // txtBoxVolume
            // 
            this.txtBoxVolume.Location = new System.Drawing.Point(197, 22);
            this.txtBoxVolume.Name = "txtBoxVolume";
            this.txtBoxVolume.Size = new System.Drawing.Size(60, 20);
            this.txtBoxVolume.TabIndex = 17;
            // 
            // label_arrondi
            // 
            this.label_arrondi.AutoSize = true;
            this.label_arrondi.Location = new System.Drawing.Point(6, 25);
            this.label_arrondi.Name = "label_arrondi";
            this.label_arrondi.Size = new System.Drawing.Size(46, 13);
            this.label_arrondi.TabIndex = 18;
            this.label_arrondi.Text = "Arrondi :";
            // 
            // CB_convert_unique
            // 
            this.CB_convert_unique.AutoSize = true;
            this.CB_convert_unique.Location = new System.Drawing.Point(6, 20);
            this.CB_convert_unique.Name = "CB_convert_unique";
            this.CB_convert_unique.Size = new System.Drawing.Size(114, 17);
            this.CB_convert_unique.TabIndex = 15;
            this.CB_convert_unique.Text = "Conversion unique";
            this.CB_convert_unique.UseVisualStyleBackColor = true;
            // 
            // CB_qty_name
            // 
            this.CB_qty_name.AutoSize = true;
            this.CB_qty_name.Location = new System.Drawing.Point(547, 40);
            this.CB_qty_name.Name = "CB_qty_name";
            this.CB_qty_name.Size = new System.Drawing.Size(181, 17);
            this.CB_qty_name.TabIndex = 14;
            this.CB_qty_name.Text = "Ajouter la quantité dans les noms";
            this.CB_qty_name.UseVisualStyleBackColor = true;
            // 
            // CB_tube_qty
            // 
            this.CB_tube_qty.AutoSize = true;
            this.CB_tube_qty.Location = new System.Drawing.Point(547, 19);
            this.CB_tube_qty.Name = "CB_tube_qty";
            this.CB_tube_qty.Size = new System.Drawing.Size(167, 17);
            this.CB_tube_qty.TabIndex = 13;
            this.CB_tube_qty.Text = "Analyser la quantité des tubes";
            this.CB_tube_qty.UseVisualStyleBackColor = true;
            // 
            // checkBox4
            // 
            this.checkBox4.AutoSize = true;
            this.checkBox4.Location = new System.Drawing.Point(14, 42);
            this.checkBox4.Name = "checkBox4";
            this.checkBox4.Size = new System.Drawing.Size(232, 17);
            this.checkBox4.TabIndex = 16;
            this.checkBox4.Text = "Analyser la quantité de tous les composants";
            this.checkBox4.UseVisualStyleBackColor = true;
            // 
            // CB_analyse_qty
            // 
            this.CB_analyse_qty.AutoSize = true;
            this.CB_analyse_qty.Location = new System.Drawing.Point(279, 19);
            this.CB_analyse_qty.Name = "CB_analyse_qty";
            this.CB_analyse_qty.Size = new System.Drawing.Size(198, 17);
            this.CB_analyse_qty.TabIndex = 12;
            this.CB_analyse_qty.Text = "Activer l\'analyse avancée (plus long)";
            this.CB_analyse_qty.UseVisualStyleBackColor = true;
            // 
            // groupBox3
            // 
            this.groupBox3.BackgroundImageLayout = System.Windows.Forms.ImageLayout.Center;
            this.groupBox3.Controls.Add(this.CB_drawing_3dview);
            this.groupBox3.Controls.Add(this.button3);
            this.groupBox3.Controls.Add(this.txt_drawing_template);
            this.groupBox3.Location = new System.Drawing.Point(10, 76);
            this.groupBox3.Name = "groupBox3";
            this.groupBox3.Size = new System.Drawing.Size(810, 77);
            this.groupBox3.TabIndex = 13;
            this.groupBox3.TabStop = false;
            this.groupBox3.Text = "Drawing";
            this.groupBox3.Visible = false;
            // 
            // CB_drawing_3dview
            // 
            this.CB_drawing_3dview.AutoSize = true;
            this.CB_drawing_3dview.Location = new System.Drawing.Point(6, 45);
            this.CB_drawing_3dview.Name = "CB_drawing_3dview";
            this.CB_drawing_3dview.Size = new System.Drawing.Size(106, 17);
            this.CB_drawing_3dview.TabIndex = 15;
            this.CB_drawing_3dview.Text = "Crée une vue iso";
            this.CB_drawing_3dview.UseVisualStyleBackColor = true;
            // 
            // button3
            // 
            this.button3.Location = new System.Drawing.Point(660, 19);
            this.button3.Name = "button3";
            this.button3.Size = new System.Drawing.Size(44, 20);
            this.button3.TabIndex = 11;
            this.button3.Text = "...";
            this.button3.UseVisualStyleBackColor = true;
            this.button3.Click += new System.EventHandler(this.button3_Click);
            // 
            // txt_drawing_template
            // 
            this.txt_drawing_template.Location = new System.Drawing.Point(14, 20);
            this.txt_drawing_template.Name = "txt_drawing_template";
            this.txt_drawing_template.Size = new System.Drawing.Size(648, 20);
            this.txt_drawing_template.TabIndex = 11;
            // 
            // groupBox5
            // 
            this.groupBox5.Controls.Add(this.CB_convert_unique);
            this.groupBox5.Controls.Add(this.checkBox2);
            this.groupBox5.Controls.Add(this.CB_close_deplie);
            this.groupBox5.Controls.Add(this.checkBoxNotes);
            this.groupBox5.Location = new System.Drawing.Point(574, 542);
            this.groupBox5.Name = "groupBox5";
            this.groupBox5.Size = new System.Drawing.Size(284, 142);
            this.groupBox5.TabIndex = 14;
            this.groupBox5.TabStop = false;
            this.groupBox5.Text = "Déplié";
            // 
            // groupBox7
            // 
            this.groupBox7.Controls.Add(this.comboBoxPositionIncrement);
            this.groupBox7.Controls.Add(this.checkBoxAddIncrement);
            this.groupBox7.Controls.Add(this.labelSeparator);
            this.groupBox7.Controls.Add(this.comboBoxSeparator);
            this.groupBox7.Controls.Add(this.checkBoxSuppressEmptyMaterial);
            this.groupBox7.Controls.Add(this.nameDXF_Combo5);
            this.groupBox7.Controls.Add(this.nameDXF_Combo4);
            this.groupBox7.Controls.Add(this.nameDXF_Combo3);
            this.groupBox7.Controls.Add(this.nameDXF_Combo2);
            this.groupBox7.Controls.Add(this.nameDXF_Combo1);
            this.groupBox7.Location = new System.Drawing.Point(3, 262);
            this.groupBox7.Name = "groupBox7";
            this.groupBox7.Size = new System.Drawing.Size(855, 144);
            this.groupBox7.TabIndex = 15;
            this.groupBox7.TabStop = false;
            this.groupBox7.Text = "Nom des fichiers DXF";
            // 
            // comboBoxPositionIncrement
            // 
            this.comboBoxPositionIncrement.FormattingEnabled = true;
            this.comboBoxPositionIncrement.Location = new System.Drawing.Point(126, 84);
            this.comboBoxPositionIncrement.Name = "comboBoxPositionIncrement";
            this.comboBoxPositionIncrement.Size = new System.Drawing.Size(78, 21);
            this.comboBoxPositionIncrement.TabIndex = 19;
            // 
            // checkBoxAddIncrement
            // 
            this.checkBoxAddIncrement.AutoSize = true;
            this.checkBoxAddIncrement.Location = new System.Drawing.Point(8, 86);
            this.checkBoxAddIncrement.Name = "checkBoxAddIncrement";
            this.checkBoxAddIncrement.Size = new System.Drawing.Size(94, 17);
            this.checkBoxAddIncrement.TabIndex = 12;
            this.checkBoxAddIncrement.Text = "Add increment";
            this.checkBoxAddIncrement.UseVisualStyleBackColor = true;
            this.checkBoxAddIncrement.CheckedChanged += new System.EventHandler(this.checkBoxAddIncrement_CheckedChanged);
            // 
            // labelSeparator
            // 
            this.labelSeparator.AutoSize = true;
            this.labelSeparator.Location = new System.Drawing.Point(9, 54);
            this.labelSeparator.Name = "labelSeparator";
            this.labelSeparator.Size = new System.Drawing.Size(59, 13);
            this.labelSeparator.TabIndex = 15;
            this.labelSeparator.Text = "Separator :";
            // 
            // comboBoxSeparator
            // 
            this.comboBoxSeparator.FormattingEnabled = true;
            this.comboBoxSeparator.Items.AddRange(new object[] {
            "-",
            "_"});
            this.comboBoxSeparator.Location = new System.Drawing.Point(84, 51);
            this.comboBoxSeparator.Name = "comboBoxSeparator";
            this.comboBoxSeparator.Size = new System.Drawing.Size(39, 21);
            this.comboBoxSeparator.TabIndex = 16;
            // 
            // checkBoxSuppressEmptyMaterial
            // 
            this.checkBoxSuppressEmptyMaterial.AutoSize = true;
            this.checkBoxSuppressEmptyMaterial.Location = new System.Drawing.Point(8, 112);
            this.checkBoxSuppressEmptyMaterial.Name = "checkBoxSuppressEmptyMaterial";
            this.checkBoxSuppressEmptyMaterial.Size = new System.Drawing.Size(127, 17);
            this.checkBoxSuppressEmptyMaterial.TabIndex = 12;
            this.checkBoxSuppressEmptyMaterial.Text = "Delete empty material";
            this.checkBoxSuppressEmptyMaterial.UseVisualStyleBackColor = true;
            // 
            // nameDXF_Combo5
            // 
            this.nameDXF_Combo5.FormattingEnabled = true;
            this.nameDXF_Combo5.Location = new System.Drawing.Point(468, 21);
            this.nameDXF_Combo5.Name = "nameDXF_Combo5";
            this.nameDXF_Combo5.Size = new System.Drawing.Size(101, 21);
            this.nameDXF_Combo5.TabIndex = 18;
            // 
            // nameDXF_Combo4
            // 
            this.nameDXF_Combo4.FormattingEnabled = true;
            this.nameDXF_Combo4.Location = new System.Drawing.Point(353, 21);
            this.nameDXF_Combo4.Name = "nameDXF_Combo4";
            this.nameDXF_Combo4.Size = new System.Drawing.Size(101, 21);
            this.nameDXF_Combo4.TabIndex = 17;
            // 
            // nameDXF_Combo3
            // 
            this.nameDXF_Combo3.FormattingEnabled = true;
            this.nameDXF_Combo3.Location = new System.Drawing.Point(238, 21);
            this.nameDXF_Combo3.Name = "nameDXF_Combo3";
            this.nameDXF_Combo3.Size = new System.Drawing.Size(101, 21);
            this.nameDXF_Combo3.TabIndex = 16;
            // 
            // nameDXF_Combo2
            // 
            this.nameDXF_Combo2.FormattingEnabled = true;
            this.nameDXF_Combo2.Location = new System.Drawing.Point(123, 21);
            this.nameDXF_Combo2.Name = "nameDXF_Combo2";
            this.nameDXF_Combo2.Size = new System.Drawing.Size(101, 21);
            this.nameDXF_Combo2.TabIndex = 16;
            // 
            // nameDXF_Combo1
            // 
            this.nameDXF_Combo1.FormattingEnabled = true;
            this.nameDXF_Combo1.Location = new System.Drawing.Point(8, 21);
            this.nameDXF_Combo1.Name = "nameDXF_Combo1";
            this.nameDXF_Combo1.Size = new System.Drawing.Size(101, 21);
            this.nameDXF_Combo1.TabIndex = 15;
            // 
            // groupBoxColor
            // 
            this.groupBoxColor.Controls.Add(this.CB_color_tube);
            this.groupBoxColor.Controls.Add(this.label4);
            this.groupBoxColor.Controls.Add(this.label2);
            this.groupBoxColor.Controls.Add(this.CBColorMarquage);
            this.groupBoxColor.Controls.Add(this.labelColorLayerContour);
            this.groupBoxColor.Controls.Add(this.label1);
            this.groupBoxColor.Controls.Add(this.CB_color_sheet);
            this.groupBoxColor.Controls.Add(this.CB_color_cut);
            this.groupBoxColor.Location = new System.Drawing.Point(276, 542);
            this.groupBoxColor.Name = "groupBoxColor";
            this.groupBoxColor.Size = new System.Drawing.Size(287, 142);
            this.groupBoxColor.TabIndex = 16;
            this.groupBoxColor.TabStop = false;
            this.groupBoxColor.Text = "Couleur";
            // 
            // labelColorLayerContour
            // 
            this.labelColorLayerContour.AutoSize = true;
            this.labelColorLayerContour.Location = new System.Drawing.Point(6, 24);
            this.labelColorLayerContour.Name = "labelColorLayerContour";
            this.labelColorLayerContour.Size = new System.Drawing.Size(50, 13);
            this.labelColorLayerContour.TabIndex = 11;
            this.labelColorLayerContour.Text = "Contour :";
            // 
            // groupBoxFolderText
            // 
            this.groupBoxFolderText.Controls.Add(this.labelBendTable);
            this.groupBoxFolderText.Controls.Add(this.button4);
            this.groupBoxFolderText.Controls.Add(this.labelCheminImage);
            this.groupBoxFolderText.Controls.Add(this.textBoxFolderImage);
            this.groupBoxFolderText.Controls.Add(this.btnCheminTable);
            this.groupBoxFolderText.Controls.Add(this.textBoxCheminTable);
            this.groupBoxFolderText.Location = new System.Drawing.Point(3, 416);
            this.groupBoxFolderText.Name = "groupBoxFolderText";
            this.groupBoxFolderText.Size = new System.Drawing.Size(855, 120);
            this.groupBoxFolderText.TabIndex = 17;
            this.groupBoxFolderText.TabStop = false;
            this.groupBoxFolderText.Text = "Dossier";
            // 
            // labelBendTable
            // 
            this.labelBendTable.AutoSize = true;
            this.labelBendTable.Location = new System.Drawing.Point(8, 22);
            this.labelBendTable.Name = "labelBendTable";
            this.labelBendTable.Size = new System.Drawing.Size(89, 13);
            this.labelBendTable.TabIndex = 32;
            this.labelBendTable.Text = "Table de pliage : ";
            // 
            // button4
            // 
            this.button4.Location = new System.Drawing.Point(539, 85);
            this.button4.Name = "button4";
            this.button4.Size = new System.Drawing.Size(35, 21);
            this.button4.TabIndex = 31;
            this.button4.Text = "...";
            this.button4.UseVisualStyleBackColor = true;
            this.button4.Click += new System.EventHandler(this.button4_Click);
            // 
            // labelCheminImage
            // 
            this.labelCheminImage.AutoSize = true;
            this.labelCheminImage.Location = new System.Drawing.Point(7, 68);
            this.labelCheminImage.Name = "labelCheminImage";
            this.labelCheminImage.Size = new System.Drawing.Size(107, 13);
            this.labelCheminImage.TabIndex = 29;
            this.labelCheminImage.Text = "Chemin des images : ";
            // 
            // textBoxFolderImage
            // 
            this.textBoxFolderImage.Location = new System.Drawing.Point(9, 86);
            this.textBoxFolderImage.Name = "textBoxFolderImage";
            this.textBoxFolderImage.Size = new System.Drawing.Size(524, 20);
            this.textBoxFolderImage.TabIndex = 30;
            // 
            // btnCheminTable
            // 
            this.btnCheminTable.Location = new System.Drawing.Point(539, 40);
            this.btnCheminTable.Name = "btnCheminTable";
            this.btnCheminTable.Size = new System.Drawing.Size(35, 21);
            this.btnCheminTable.TabIndex = 28;
            this.btnCheminTable.Text = "...";
            this.btnCheminTable.UseVisualStyleBackColor = true;
            this.btnCheminTable.Click += new System.EventHandler(this.btnCheminTable_Click);
            // 
            // textBoxCheminTable
            // 
            this.textBoxCheminTable.Location = new System.Drawing.Point(8, 40);
            this.textBoxCheminTable.Name = "textBoxCheminTable";
            this.textBoxCheminTable.Size = new System.Drawing.Size(525, 20);
            this.textBoxCheminTable.TabIndex = 27;
            // 
            // comboBoxMaterialDefaut
            // 
            this.comboBoxMaterialDefaut.FormattingEnabled = true;
            this.comboBoxMaterialDefaut.Items.AddRange(new object[] {
            "Acier",
            "Alu",
            "Inox"});
            this.comboBoxMaterialDefaut.Location = new System.Drawing.Point(391, 40);
            this.comboBoxMaterialDefaut.Name = "comboBoxMaterialDefaut";
            this.comboBoxMaterialDefaut.Size = new System.Drawing.Size(129, 21);
            this.comboBoxMaterialDefaut.TabIndex = 1;
            // 
            // checkBoxMaterialDefaut
            // 
            this.checkBoxMaterialDefaut.AutoSize = true;
            this.checkBoxMaterialDefaut.Location = new System.Drawing.Point(279, 42);
            this.checkBoxMaterialDefaut.Name = "checkBoxMaterialDefaut";
            this.checkBoxMaterialDefaut.Size = new System.Drawing.Size(112, 17);
            this.checkBoxMaterialDefaut.TabIndex = 0;
            this.checkBoxMaterialDefaut.Text = "Matière par défaut";
            this.checkBoxMaterialDefaut.UseVisualStyleBackColor = true;
            // 
            // groupBoxDetectionOptions
            // 
            this.groupBoxDetectionOptions.Controls.Add(this.checkBoxAddColorSheet);
            this.groupBoxDetectionOptions.Controls.Add(this.label_arrondi);
            this.groupBoxDetectionOptions.Controls.Add(this.txtBoxVolume);
            this.groupBoxDetectionOptions.Location = new System.Drawing.Point(574, 691);
            this.groupBoxDetectionOptions.Name = "groupBoxDetectionOptions";
            this.groupBoxDetectionOptions.Size = new System.Drawing.Size(284, 86);
            this.groupBoxDetectionOptions.TabIndex = 19;
            this.groupBoxDetectionOptions.TabStop = false;
            this.groupBoxDetectionOptions.Text = "Options de détection";
            // 
            // checkBoxAddColorSheet
            // 
            this.checkBoxAddColorSheet.AutoSize = true;
            this.checkBoxAddColorSheet.Location = new System.Drawing.Point(9, 48);
            this.checkBoxAddColorSheet.Name = "checkBoxAddColorSheet";
            this.checkBoxAddColorSheet.Size = new System.Drawing.Size(78, 17);
            this.checkBoxAddColorSheet.TabIndex = 16;
            this.checkBoxAddColorSheet.Text = "Keep Color";
            this.checkBoxAddColorSheet.UseVisualStyleBackColor = true;
            // 
            // label5
            // 
            this.label5.AutoSize = true;
            this.label5.Location = new System.Drawing.Point(6, 41);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(60, 13);
            this.label5.TabIndex = 23;
            this.label5.Text = "DataBase :";
            // 
            // textBoxDataBase
            // 
            this.textBoxDataBase.Location = new System.Drawing.Point(6, 57);
            this.textBoxDataBase.Name = "textBoxDataBase";
            this.textBoxDataBase.Size = new System.Drawing.Size(397, 20);
            this.textBoxDataBase.TabIndex = 21;
            // 
            // btnCheminDataBase
            // 
            this.btnCheminDataBase.Location = new System.Drawing.Point(409, 57);
            this.btnCheminDataBase.Name = "btnCheminDataBase";
            this.btnCheminDataBase.Size = new System.Drawing.Size(41, 20);
            this.btnCheminDataBase.TabIndex = 22;
            this.btnCheminDataBase.Text = "...";
            this.btnCheminDataBase.UseVisualStyleBackColor = true;
            this.btnCheminDataBase.Click += new System.EventHandler(this.btnCheminDataBase_Click);
            // 
            // groupBoxTenon
            // 
            this.groupBoxTenon.Controls.Add(this.checkBoxOptionPercageMortaise);
            this.groupBoxTenon.Location = new System.Drawing.Point(10, 159);
            this.groupBoxTenon.Name = "groupBoxTenon";
            this.groupBoxTenon.Size = new System.Drawing.Size(244, 52);
            this.groupBoxTenon.TabIndex = 20;
            this.groupBoxTenon.TabStop = false;
            this.groupBoxTenon.Text = "groupBoxTenon";
            this.groupBoxTenon.Visible = false;
            // 
            // checkBoxOptionPercageMortaise
            // 
            this.checkBoxOptionPercageMortaise.AutoSize = true;
            this.checkBoxOptionPercageMortaise.Location = new System.Drawing.Point(6, 19);
            this.checkBoxOptionPercageMortaise.Name = "checkBoxOptionPercageMortaise";
            this.checkBoxOptionPercageMortaise.Size = new System.Drawing.Size(207, 17);
            this.checkBoxOptionPercageMortaise.TabIndex = 19;
            this.checkBoxOptionPercageMortaise.Text = "Créer des percages dans les mortaises";
            this.checkBoxOptionPercageMortaise.UseVisualStyleBackColor = true;
            // 
            // groupBoxDiversBeta
            // 
            this.groupBoxDiversBeta.Controls.Add(this.groupBoxTenon);
            this.groupBoxDiversBeta.Controls.Add(this.checkBoxBeta);
            this.groupBoxDiversBeta.Controls.Add(this.groupBox3);
            this.groupBoxDiversBeta.Controls.Add(this.CB_qty_name);
            this.groupBoxDiversBeta.Controls.Add(this.comboBoxMaterialDefaut);
            this.groupBoxDiversBeta.Controls.Add(this.CB_tube_qty);
            this.groupBoxDiversBeta.Controls.Add(this.checkBox4);
            this.groupBoxDiversBeta.Controls.Add(this.groupBox6);
            this.groupBoxDiversBeta.Controls.Add(this.CB_analyse_qty);
            this.groupBoxDiversBeta.Controls.Add(this.checkBoxMaterialDefaut);
            this.groupBoxDiversBeta.Location = new System.Drawing.Point(5, 1059);
            this.groupBoxDiversBeta.Name = "groupBoxDiversBeta";
            this.groupBoxDiversBeta.Size = new System.Drawing.Size(844, 269);
            this.groupBoxDiversBeta.TabIndex = 21;
            this.groupBoxDiversBeta.TabStop = false;
            this.groupBoxDiversBeta.Text = "Beta";
            this.groupBoxDiversBeta.Visible = false;
            // 
            // checkBoxActiveDataBase
            // 
            this.checkBoxActiveDataBase.AutoSize = true;
            this.checkBoxActiveDataBase.Location = new System.Drawing.Point(9, 19);
            this.checkBoxActiveDataBase.Name = "checkBoxActiveDataBase";
            this.checkBoxActiveDataBase.Size = new System.Drawing.Size(114, 17);
            this.checkBoxActiveDataBase.TabIndex = 1;
            this.checkBoxActiveDataBase.Text = "Active la database";
            this.checkBoxActiveDataBase.UseVisualStyleBackColor = true;
            // 
            // groupBoxDataBase
            // 
            this.groupBoxDataBase.Controls.Add(this.checkBoxActiveDataBase);
            this.groupBoxDataBase.Controls.Add(this.btnCheminDataBase);
            this.groupBoxDataBase.Controls.Add(this.textBoxDataBase);
            this.groupBoxDataBase.Controls.Add(this.label5);
            this.groupBoxDataBase.Location = new System.Drawing.Point(3, 691);
            this.groupBoxDataBase.Name = "groupBoxDataBase";
            this.groupBoxDataBase.Size = new System.Drawing.Size(560, 86);
            this.groupBoxDataBase.TabIndex = 22;
            this.groupBoxDataBase.TabStop = false;
            this.groupBoxDataBase.Text = "Data Base";
            // 
            // groupBoxQty
            // 
            this.groupBoxQty.Controls.Add(this.checkBoxGroupSameBody);
            this.groupBoxQty.Controls.Add(this.radioButtonAvance);
            this.groupBoxQty.Controls.Add(this.radioButtonQtySimple);
            this.groupBoxQty.Location = new System.Drawing.Point(8, 845);
            this.groupBoxQty.Name = "groupBoxQty";
            this.groupBoxQty.Size = new System.Drawing.Size(845, 112);
            this.groupBoxQty.TabIndex = 23;
            this.groupBoxQty.TabStop = false;
            this.groupBoxQty.Text = "groupBox2";
            this.groupBoxQty.Visible = false;
            // 
            // checkBoxGroupSameBody
            // 
            this.checkBoxGroupSameBody.AutoSize = true;
            this.checkBoxGroupSameBody.Location = new System.Drawing.Point(13, 83);
            this.checkBoxGroupSameBody.Name = "checkBoxGroupSameBody";
            this.checkBoxGroupSameBody.Size = new System.Drawing.Size(127, 17);
            this.checkBoxGroupSameBody.TabIndex = 16;
            this.checkBoxGroupSameBody.Text = "Regroupe same body";
            this.checkBoxGroupSameBody.UseVisualStyleBackColor = true;
            // 
            // radioButtonAvance
            // 
            this.radioButtonAvance.AutoSize = true;
            this.radioButtonAvance.Checked = true;
            this.radioButtonAvance.Location = new System.Drawing.Point(11, 51);
            this.radioButtonAvance.Name = "radioButtonAvance";
            this.radioButtonAvance.Size = new System.Drawing.Size(89, 17);
            this.radioButtonAvance.TabIndex = 13;
            this.radioButtonAvance.TabStop = true;
            this.radioButtonAvance.Text = "Avancé (sym)";
            this.radioButtonAvance.UseVisualStyleBackColor = true;
            // 
            // radioButtonQtySimple
            // 
            this.radioButtonQtySimple.AutoSize = true;
            this.radioButtonQtySimple.Checked = true;
            this.radioButtonQtySimple.Location = new System.Drawing.Point(11, 28);
            this.radioButtonQtySimple.Name = "radioButtonQtySimple";
            this.radioButtonQtySimple.Size = new System.Drawing.Size(56, 17);
            this.radioButtonQtySimple.TabIndex = 12;
            this.radioButtonQtySimple.TabStop = true;
            this.radioButtonQtySimple.Text = "Simple";
            this.radioButtonQtySimple.UseVisualStyleBackColor = true;
            // 
            // ExportOptionsPageControl
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.Controls.Add(this.groupBoxQty);
            this.Controls.Add(this.groupBoxDataBase);
            this.Controls.Add(this.groupBoxDiversBeta);
            this.Controls.Add(this.groupBoxDetectionOptions);
            this.Controls.Add(this.groupBoxFolderText);
            this.Controls.Add(this.groupBoxColor);
            this.Controls.Add(this.groupBox7);
            this.Controls.Add(this.groupBox5);
            this.Controls.Add(this.groupBoxOpenStepFolder);
            this.Controls.Add(this.groupBoxDivers);
            this.Controls.Add(this.groupBox2D);
            this.Controls.Add(this.groupBox1);
            this.Name = "ExportOptionsPageControl";
            this.Size = new System.Drawing.Size(1046, 1426);
            this.Load += new System.EventHandler(this.ExportOptionsPageControl_Load);
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.groupBox2D.ResumeLayout(false);
            this.groupBox2D.PerformLayout();
            this.groupBoxDivers.ResumeLayout(false);
            this.groupBoxDivers.PerformLayout();
            this.groupBoxOpenStepFolder.ResumeLayout(false);
            this.groupBoxOpenStepFolder.PerformLayout();
            this.groupBox3.ResumeLayout(false);
            this.groupBox3.PerformLayout();
            this.groupBox5.ResumeLayout(false);
            this.groupBox5.PerformLayout();
            this.groupBox7.ResumeLayout(false);
            this.groupBox7.PerformLayout();
            this.groupBoxColor.ResumeLayout(false);
            this.groupBoxColor.PerformLayout();
            this.groupBoxFolderText.ResumeLayout(false);
            this.groupBoxFolderText.PerformLayout();
            this.groupBoxDetectionOptions.ResumeLayout(false);
            this.groupBoxDetectionOptions.PerformLayout();
            this.groupBoxTenon.ResumeLayout(false);
            this.groupBoxTenon.PerformLayout();
            this.groupBoxDiversBeta.ResumeLayout(false);
            this.groupBoxDiversBeta.PerformLayout();
            this.groupBoxDataBase.ResumeLayout(false);
            this.groupBoxDataBase.PerformLayout();
            this.groupBoxQty.ResumeLayout(false);
            this.groupBoxQty.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion

        private System.Windows.Forms.TextBox TextBoxPathFolder;
        private System.Windows.Forms.Button button1;
        private System.Windows.Forms.RadioButton radioPathSpaceClaim;
        private System.Windows.Forms.RadioButton radioPathFolder;
        private System.Windows.Forms.GroupBox groupBox1;
        private System.Windows.Forms.CheckBox checkBox1;
        private System.Windows.Forms.CheckBox checkBox2;
        private System.Windows.Forms.RadioButton radioButton3;
        private System.Windows.Forms.GroupBox groupBox2D;
        private System.Windows.Forms.RadioButton radioButton4;
        private System.Windows.Forms.Button button2;
        private System.Windows.Forms.TextBox textBox1;
        private System.Windows.Forms.GroupBox groupBoxDivers;
        private System.Windows.Forms.CheckBox checkBoxNotes;

        private System.Windows.Forms.GroupBox groupBoxOpenStepFolder;
        private System.Windows.Forms.Button buttonSTEP;
        private System.Windows.Forms.TextBox textBox2;
        private System.Windows.Forms.RadioButton radioButton5;
        private System.Windows.Forms.ComboBox CB_color_cut;
        private System.Windows.Forms.RadioButton radioPathStep;
        private System.Windows.Forms.RadioButton radioButton8;
        private System.Windows.Forms.RadioButton radioButton7;
        private System.Windows.Forms.ComboBox PolicecomboBox;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.CheckBox CBfolder_name_asm;
        private System.Windows.Forms.CheckBox checkBox_color_cut;
        private System.Windows.Forms.CheckBox CBfolder_add_assembly_name;
        private System.Windows.Forms.CheckBox CB_close_deplie;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.ComboBox CB_color_tube;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.ComboBox CB_color_sheet;
        private System.Windows.Forms.GroupBox groupBox6;
        private System.Windows.Forms.CheckBox CB_analyse_qty;
        private System.Windows.Forms.CheckBox CB_tube_qty;
        private System.Windows.Forms.CheckBox CB_qty_name;
        private System.Windows.Forms.GroupBox groupBox3;
        private System.Windows.Forms.Button button3;
        private System.Windows.Forms.TextBox txt_drawing_template;
        private System.Windows.Forms.CheckBox CB_drawing_3dview;
        private System.Windows.Forms.CheckBox CB_convert_unique;
        private System.Windows.Forms.GroupBox groupBox5;
        private System.Windows.Forms.GroupBox groupBox7;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.ComboBox CBColorMarquage;
        private System.Windows.Forms.ComboBox nameDXF_Combo2;
        private System.Windows.Forms.ComboBox nameDXF_Combo1;
        private System.Windows.Forms.ComboBox nameDXF_Combo3;
        private System.Windows.Forms.ComboBox nameDXF_Combo4;
        private System.Windows.Forms.ComboBox nameDXF_Combo5;
        private System.Windows.Forms.GroupBox groupBoxColor;
        private System.Windows.Forms.CheckBox CheckB_marquage;
        private System.Windows.Forms.Label labelColorLayerContour;
        private System.Windows.Forms.CheckBox checkBoxBeta;
        private System.Windows.Forms.CheckBox checkBox4;
        private System.Windows.Forms.TextBox txtBoxVolume;
        private System.Windows.Forms.Label label_arrondi;
        private System.Windows.Forms.GroupBox groupBoxFolderText;
        private System.Windows.Forms.ComboBox comboBoxMaterialDefaut;
        private System.Windows.Forms.CheckBox checkBoxMaterialDefaut;
        private System.Windows.Forms.Button btnCheminTable;
        private System.Windows.Forms.TextBox textBoxCheminTable;
        private System.Windows.Forms.GroupBox groupBoxDetectionOptions;
        private System.Windows.Forms.GroupBox groupBoxTenon;
        private System.Windows.Forms.CheckBox checkBoxOptionPercageMortaise;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox textBoxDataBase;
        private System.Windows.Forms.Button btnCheminDataBase;
        private System.Windows.Forms.GroupBox groupBoxDiversBeta;
        private System.Windows.Forms.CheckBox checkBoxBreakKeepColor;
        private System.Windows.Forms.CheckBox checkBoxActiveDataBase;
        private System.Windows.Forms.GroupBox groupBoxDataBase;
        private System.Windows.Forms.GroupBox groupBoxQty;
        private System.Windows.Forms.CheckBox checkBoxGroupSameBody;
        private System.Windows.Forms.RadioButton radioButtonAvance;
        private System.Windows.Forms.RadioButton radioButtonQtySimple;
        private System.Windows.Forms.CheckBox checkBoxSuppressEmptyMaterial;
        private System.Windows.Forms.Label labelSeparator;
        private System.Windows.Forms.ComboBox comboBoxSeparator;
        private System.Windows.Forms.CheckBox checkBoxAddColorSheet;
        private System.Windows.Forms.Button button4;
        private System.Windows.Forms.Label labelCheminImage;
        private System.Windows.Forms.TextBox textBoxFolderImage;
        private System.Windows.Forms.Label labelBendTable;
        private System.Windows.Forms.CheckBox checkBoxAddIncrement;
        private System.Windows.Forms.ComboBox comboBoxPositionIncrement;
    }
}
