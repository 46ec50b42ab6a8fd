/*
 * Binds the export options page to the persisted application settings. LoadOptions copies each
 * stored value into its control, and SaveOptions copies the controls back and calls Save, so a
 * value round-trips only when both methods list the same pair. The Load handler replaces the
 * designer captions with resource strings and fills the color, file-name-part and
 * increment-position lists. The remaining handlers keep path boxes and dependent controls enabled
 * only while the radio button or check box that governs them is on. The browse buttons write a
 * chosen folder or file path into their text box. Colors are stored as Color values but shown by
 * name.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
    public partial class ExportOptionsPageControl : UserControl
    {
        /// <summary>
        /// InitializeComponent builds the control tree with designer captions and empty color and
        /// name lists; the resource captions and list items arrive only when the Load handler runs.
        /// </summary>
        public ExportOptionsPageControl()
        {
            this.InitializeComponent();
        }

        /// <summary>
        /// Restores the controls from Properties.Settings.Default by plain assignment. Many of
        /// these assignments raise CheckedChanged or TextChanged, so the enable and disable
        /// handlers below run as a side effect and leave the boxes matching the restored choices.
        /// </summary>
        public void LoadOptions()
        {
            // Get the previously saved options
            Properties.Settings settings = Properties.Settings.Default;

            // This assignment raises fruitTextBox_TextChanged, which looks at radioPathFolder
            // before the radio buttons below are restored, so it sees the current choice rather
            // than the saved one.
            this.TextBoxPathFolder.Text = settings.TextBoxPathFolder;

            textBox1.Text = settings.Test;

            // The three path radio buttons share groupBox1, so setting one to true clears the
            // other two. If more than one stored flag were true, the last assignment would win;
            // for example, radioPathFolder would win over radioPathStep. Each change fires its
            // handler, which sets TextBoxPathFolder.Enabled.
            radioPathSpaceClaim.Checked = settings.radioPathSpaceClaim;
            radioPathStep.Checked = settings.radioPathStep;
            radioPathFolder.Checked = settings.radioPathFolder;
            // radioButton3 and radioButton4 share groupBox2D, and radioButton7 and radioButton8
            // share groupBoxOpenStepFolder. The same rule applies within each group: the last true
            // assignment wins. Their handlers set whether textBox1 and textBox2 are enabled.
            radioButton3.Checked = settings.Radio3;
            radioButton4.Checked = settings.Radio4;
            radioButton7.Checked = settings.Radio7;
            radioButton8.Checked = settings.Radio8;

            checkBox1.Checked = settings.SousDossierDXF;
            checkBox2.Checked = settings.OuvertureAutoDXF;
            checkBoxNotes.Checked = settings.notesUnfold;
            // Only the stored color's Name is shown. SaveOptions rebuilds a Color from this text
            // with Color.FromName, so the text survives a save and load.
            CB_color_cut.Text = settings.CB_color_cutText.Name;
            textBox2.Text = settings.StepPath;
            PolicecomboBox.Text = settings.PoliceMarquage;

            // If the value changes, CB_calque_deplie_CheckedChanged runs and sets CB_color_cut's
            // enabled state to match.
            checkBox_color_cut.Checked = settings.checkBox_color_cut;
            CBfolder_name_asm.Checked = settings.folderNomAsmDXF;
            // checkBox1 was restored above, so its handler has already set whether this box is
            // enabled before the stored value is assigned. That handler clears this box only when
            // checkBox1 changes to unchecked.
            CBfolder_add_assembly_name.Checked = settings.add_name_assembly;

            CB_close_deplie.Checked = settings.close_deplie;

            CB_color_tube.Text = settings.CB_color_tubeText.Name;
            CB_color_sheet.Text = settings.CB_color_sheetText.Name;

            CB_analyse_qty.Checked = settings.CB_analyse_qtyText;
            CB_tube_qty.Checked = settings.CB_tube_qtyText;
            CB_qty_name.Checked = settings.CB_qty_nameText;

            CB_drawing_3dview.Checked = settings.CB_drawing_3dviewText;
            CB_convert_unique.Checked = settings.CB_convert_uniqueText;
            txt_drawing_template.Text = settings.txt_drawing_template;
            CBColorMarquage.Text = settings.LayerColorMarquage.Name;
            // Each of the five combos holds one part of the DXF file name. The combos keep the
            // default DropDown style, so they accept stored text even when it is not one of the
            // items the Load handler adds.
            nameDXF_Combo1.Text = settings.nameDXF_Combo1Text;
            nameDXF_Combo2.Text = settings.nameDXF_Combo2Text;
            nameDXF_Combo3.Text = settings.nameDXF_Combo3Text;
            nameDXF_Combo4.Text = settings.nameDXF_Combo4Text;
            nameDXF_Combo5.Text = settings.nameDXF_Combo5Text;
            CheckB_marquage.Checked = settings.CheckB_marquage;
            // The volume rounding value is kept as raw text; nothing here parses it or checks its
            // range.
            txtBoxVolume.Text = settings.txtBoxVolume;

            checkBoxMaterialDefaut.Checked = settings.checkBoxMaterialDefaut;
            comboBoxMaterialDefaut.Text = settings.comboBoxMaterialDefaut;
            textBoxCheminTable.Text = settings.textBoxCheminTable;
            checkBoxOptionPercageMortaise.Checked = settings.CBOptionPercageMortaise;
            textBoxDataBase.Text = settings.textBoxDataBase;
            checkBoxBreakKeepColor.Checked = settings.checkBoxBreakKeepColor;
            checkBoxActiveDataBase.Checked = settings.checkBoxActiveDataBase;
            checkBoxGroupSameBody.Checked = settings.checkBoxGroupSameBody;
            checkBoxSuppressEmptyMaterial.Checked = settings.checkBoxSuppressEmptyMaterial;
            comboBoxSeparator.Text = settings.comboBoxSeparator;
            checkBoxAddColorSheet.Checked = settings.checkBoxAddColorSheet;
            textBoxFolderImage.Text = settings.textBoxFolderImage;
            // Restored before comboBoxPositionIncrement. If the value changes, its handler enables
            // or disables that combo.
            checkBoxAddIncrement.Checked = settings.checkBoxAddIncrement;
            comboBoxPositionIncrement.Text = settings.comboBoxPositionIncrement;
        }

        /// <summary>
        /// Copies the controls into the shared settings object and then persists it. The
        /// assignments can run in any order, but Save must come last; a value assigned after Save
        /// would stay in memory only.
        /// </summary>
        public void SaveOptions()
        {
            Properties.Settings settings = Properties.Settings.Default;

            settings.TextBoxPathFolder = this.TextBoxPathFolder.Text;
            settings.Test = this.textBox1.Text;

            settings.radioPathSpaceClaim = this.radioPathSpaceClaim.Checked;
            settings.radioPathFolder = this.radioPathFolder.Checked;
            settings.Radio3 = this.radioButton3.Checked;
            settings.Radio4 = this.radioButton4.Checked;
            settings.Radio5 = this.radioButton5.Checked;
            settings.radioPathStep = this.radioPathStep.Checked;
            settings.Radio7 = this.radioButton7.Checked;
            settings.Radio8 = this.radioButton8.Checked;

            settings.SousDossierDXF = this.checkBox1.Checked;
            settings.OuvertureAutoDXF = this.checkBox2.Checked;
            settings.notesUnfold = this.checkBoxNotes.Checked;
            // Color.FromName accepts any text. A known name such as Red yields that color; an
            // unknown name yields a color whose Name is the text and whose components are zero.
            // Either way, LoadOptions gets the same text back through Name.
            settings.CB_color_cutText = Color.FromName(this.CB_color_cut.Text);
            settings.PoliceMarquage = this.PolicecomboBox.Text;
            settings.StepPath = this.textBox2.Text;

            settings.checkBox_color_cut = this.checkBox_color_cut.Checked;
            settings.folderNomAsmDXF = this.CBfolder_name_asm.Checked;
            settings.add_name_assembly = this.CBfolder_add_assembly_name.Checked;

            settings.close_deplie = this.CB_close_deplie.Checked;

            settings.CB_color_tubeText = Color.FromName(this.CB_color_tube.Text);
            settings.CB_color_sheetText = Color.FromName(this.CB_color_sheet.Text);

            settings.CB_analyse_qtyText = this.CB_analyse_qty.Checked;
            settings.CB_tube_qtyText = this.CB_tube_qty.Checked;
            settings.CB_qty_nameText = this.CB_qty_name.Checked;

            settings.txt_drawing_template = this.txt_drawing_template.Text;
            settings.CB_drawing_3dviewText = this.CB_drawing_3dview.Checked;
            settings.CB_convert_uniqueText = this.CB_convert_unique.Checked;
            settings.LayerColorMarquage = Color.FromName(this.CBColorMarquage.Text);
            settings.nameDXF_Combo1Text = this.nameDXF_Combo1.Text;
            settings.nameDXF_Combo2Text = this.nameDXF_Combo2.Text;
            settings.nameDXF_Combo3Text = this.nameDXF_Combo3.Text;
            settings.nameDXF_Combo4Text = this.nameDXF_Combo4.Text;
            settings.nameDXF_Combo5Text = this.nameDXF_Combo5.Text;
            settings.CheckB_marquage = this.CheckB_marquage.Checked;
            settings.txtBoxVolume = this.txtBoxVolume.Text;

            settings.checkBoxMaterialDefaut = this.checkBoxMaterialDefaut.Checked;
            settings.comboBoxMaterialDefaut = this.comboBoxMaterialDefaut.Text;
            settings.textBoxCheminTable = this.textBoxCheminTable.Text;
            settings.CBOptionPercageMortaise = this.checkBoxOptionPercageMortaise.Checked;
            settings.textBoxDataBase = this.textBoxDataBase.Text;
            settings.checkBoxBreakKeepColor = this.checkBoxBreakKeepColor.Checked;
            settings.checkBoxActiveDataBase = this.checkBoxActiveDataBase.Checked;
            settings.checkBoxGroupSameBody = this.checkBoxGroupSameBody.Checked;
            settings.checkBoxSuppressEmptyMaterial = this.checkBoxSuppressEmptyMaterial.Checked;
            settings.comboBoxSeparator = this.comboBoxSeparator.Text;
            settings.checkBoxAddColorSheet = this.checkBoxAddColorSheet.Checked;
            settings.textBoxFolderImage = textBoxFolderImage.Text;
            settings.checkBoxAddIncrement = this.checkBoxAddIncrement.Checked;
            settings.comboBoxPositionIncrement = this.comboBoxPositionIncrement.Text;


            // Persists the assigned values. Without this call the changes last only for the
            // running process.
            settings.Save();
        }

        /// <summary>
        /// Opens a folder picker rooted at My Computer. On OK the selected path replaces
        /// TextBoxPathFolder's text, which also fires fruitTextBox_TextChanged; on cancel the box
        /// keeps its text.
        /// </summary>
        private void button1_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog openFileDialog1 = new FolderBrowserDialog();
            openFileDialog1.RootFolder = Environment.SpecialFolder.MyComputer;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                TextBoxPathFolder.Text = openFileDialog1.SelectedPath;
        }

        /// <summary>
        /// CheckedChanged fires both on the button that became checked and on the one that lost the
        /// check. Each path handler therefore acts only when its own button is checked and leaves
        /// the other case to its sibling's handler. Here, choosing the SpaceClaim file path
        /// disables the custom folder box.
        /// </summary>
        private void radioButton1_CheckedChanged(object sender, EventArgs e)
        {
            if (radioPathSpaceClaim.Checked.Equals(true))
            {
                TextBoxPathFolder.Enabled = false;
            }
        }

        /// <summary>
        /// Enables the folder box when its text changes while radioPathFolder is checked, for
        /// example after LoadOptions or button1_Click assigns a path. It never disables the box.
        /// </summary>
        private void fruitTextBox_TextChanged(object sender, EventArgs e)
        {
            if (radioPathFolder.Checked)
            {
                TextBoxPathFolder.Enabled = true;
            }
        }

        /// <summary>
        /// Of the three path choices, only radioPathFolder enables TextBoxPathFolder; the other two
        /// handlers disable it.
        /// </summary>
        private void radioButton2_CheckedChanged(object sender, EventArgs e)
        {
            if (radioPathFolder.Checked.Equals(true))
            {
                TextBoxPathFolder.Enabled = true;
            }
        }

        /// <summary>
        /// Same folder picker as button1_Click, but the chosen path goes into textBox1 in the 2D
        /// export group.
        /// </summary>
        private void button2_Click_1(object sender, EventArgs e)
        {
            FolderBrowserDialog openFileDialog1 = new FolderBrowserDialog();
            openFileDialog1.RootFolder = Environment.SpecialFolder.MyComputer;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                textBox1.Text = openFileDialog1.SelectedPath;
        }

        /// <summary>
        /// Choosing radioButton4 enables textBox1, and radioButton3_CheckedChanged disables it
        /// again. Checking radioButton5 runs no handler, so it leaves textBox1 as it is.
        /// </summary>
        private void radioButton4_CheckedChanged_1(object sender, EventArgs e)
        {
            if (radioButton4.Checked.Equals(true))
            {
                textBox1.Enabled = true;
            }
        }

        private void radioButton3_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton3.Checked.Equals(true))
            {
                textBox1.Enabled = false;
            }
        }

        /// <summary>
        /// Runs when the control first loads. It overwrites the designer captions with resource
        /// strings, so what the user sees comes from the resources. It then fills the drop-down
        /// lists that LoadOptions and SaveOptions read and write as text.
        /// </summary>
        private void ExportOptionsPageControl_Load(object sender, EventArgs e)
        {
            radioPathSpaceClaim.Text = Resources.radioButton1Text;
            radioPathFolder.Text = Resources.radioButton2Text;
            checkBox1.Text = Resources.checkBox1Text;
            groupBox1.Text = Resources.groupBox1Text;
            checkBox2.Text = Resources.checkBox2Text;
            checkBoxNotes.Text = Resources.checkBoxNotesText;
            radioButton4.Text = Resources.radioButton4Text;
            radioButton3.Text = Resources.radioButton3Text;
            radioButton7.Text = Resources.radioButton7Text;
            radioButton8.Text = Resources.radioButton8Text;
            // radioButton5 reuses radioButton1Text, the same caption as radioPathSpaceClaim.
            radioButton5.Text = Resources.radioButton1Text;
            checkBox_color_cut.Text = Resources.checkBox_color_cutText;
            label1.Text = Resources.label1Text;
            label2.Text = Resources.label2Text;
            label3.Text = Resources.label3Text;
            label4.Text = Resources.label4Text;
            label_arrondi.Text = Resources.label_arrondiText;

            CB_close_deplie.Text = Resources.CB_close_deplieText;
            CB_analyse_qty.Text = Resources.CB_analyse_qtyText;
            CB_qty_name.Text = Resources.CB_qty_nameText;
            CB_tube_qty.Text = Resources.CB_tube_qtyText;
            CBfolder_add_assembly_name.Text = Resources.CBfolder_add_assembly_nameText;

            // radioPathStep takes radioButton6Text, which pairs it with
            // radioButton6_CheckedChanged, its handler.
            radioPathStep.Text = Resources.radioButton6Text;
            groupBox3.Text = Resources.groupBox3Text;
            groupBoxOpenStepFolder.Text = Resources.groupBoxOpenStepFolderText;
            groupBox5.Text = Resources.groupBox5Text;
            groupBox6.Text = Resources.groupBox6Text;
            groupBox7.Text = Resources.groupBox7Text;

            CBfolder_name_asm.Text = Resources.CBfolder_name_asmText;
            CB_convert_unique.Text = Resources.CB_convert_uniqueText;
            CheckB_marquage.Text = Resources.CheckB_marquageText;
            groupBoxFolderText.Text = Resources.groupBoxFolderText;
            groupBox2D.Text = Resources.groupBox2DText;
            groupBoxTenon.Text = Resources.TenonGroupText;
            checkBoxOptionPercageMortaise.Text = Resources.checkBoxOptionPercageMortaiseText;
            groupBoxDetectionOptions.Text = Resources.groupBoxDetectionOptionsText;
            labelColorLayerContour.Text = Resources.labelColorLayerContourText;
            groupBoxColor.Text = Resources.groupBoxColorText;
            groupBoxDivers.Text = Resources.DiversTabText;
            checkBoxActiveDataBase.Text = Resources.checkBoxActiveDataBaseText;
            checkBoxBreakKeepColor.Text = Resources.checkBoxBreakKeepColorText;
            checkBoxSuppressEmptyMaterial.Text = Resources.checkBoxSuppressEmptyMaterialText;
            labelSeparator.Text = Resources.labelSeparatorText;
            checkBoxAddColorSheet.Text = Resources.checkBoxAddColorSheetText;
            labelBendTable.Text = Resources.labelBendTableText;
            checkBoxAddIncrement.Text = Resources.checkBoxAddIncrementText;
            System.Globalization.CultureInfo culture = System.Globalization.CultureInfo.CurrentCulture;

            // The six-color list feeds the tube and sheet combos, and the four-color list feeds
            // the contour and marking combos. The combos hold the colors' Names as strings, the
            // same form LoadOptions writes into their Text.
            Color[] colorsCut = {Color.Gray,
                           Color.Green, Color.LightPink, Color.LightGray, Color.LightGreen, Color.LightSteelBlue};
            Color[] colorsMarquage = {Color.Yellow,
                           Color.Red, Color.Black, Color.Blue};
            string[] colorsCutString = Array.ConvertAll(colorsCut, color => color.Name);
            string[] colorsMarquageString = Array.ConvertAll(colorsMarquage, color => color.Name);
            this.CB_color_cut.Items.AddRange(colorsMarquageString);
            this.CB_color_tube.Items.AddRange(colorsCutString);
            this.CB_color_sheet.Items.AddRange(colorsCutString);
            this.CBColorMarquage.Items.AddRange(colorsMarquageString);
            // Each name-part combo gets the same five resource captions plus an empty entry, so
            // the parts can be put in any order and a slot can hold no text. SaveOptions stores
            // the caption text itself, so the stored value depends on the resource strings in use.
            this.nameDXF_Combo1.Items.AddRange(new object[] { Resources.FileNameMaterialText, Resources.FileNameThicknessText, Resources.FileNameNameText, Resources.FileNameQtyText, Resources.FileNameAssemblyNameText, "" });
            this.nameDXF_Combo2.Items.AddRange(new object[] { Resources.FileNameMaterialText, Resources.FileNameThicknessText, Resources.FileNameNameText, Resources.FileNameQtyText, Resources.FileNameAssemblyNameText, "" });
            this.nameDXF_Combo3.Items.AddRange(new object[] { Resources.FileNameMaterialText, Resources.FileNameThicknessText, Resources.FileNameNameText, Resources.FileNameQtyText, Resources.FileNameAssemblyNameText, "" });
            this.nameDXF_Combo4.Items.AddRange(new object[] { Resources.FileNameMaterialText, Resources.FileNameThicknessText, Resources.FileNameNameText, Resources.FileNameQtyText, Resources.FileNameAssemblyNameText, "" });
            this.nameDXF_Combo5.Items.AddRange(new object[] { Resources.FileNameMaterialText, Resources.FileNameThicknessText, Resources.FileNameNameText, Resources.FileNameQtyText, Resources.FileNameAssemblyNameText, "" });
            // Two captions, start and end, decide where the increment goes. The chosen caption's
            // text is what SaveOptions stores.
            this.comboBoxPositionIncrement.Items.AddRange(new object[] { Resources.StartText, Resources.EndText });
        }

        /// <summary>
        /// Same folder picker again; the chosen folder goes into textBox2, the STEP folder box.
        /// </summary>
        private void buttonSTEP_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog openFileDialog1 = new FolderBrowserDialog();
            openFileDialog1.RootFolder = Environment.SpecialFolder.MyComputer;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                textBox2.Text = openFileDialog1.SelectedPath;
        }

        /// <summary>
        /// Choosing radioButton8 enables textBox2, and radioButton7_CheckedChanged disables it
        /// again.
        /// </summary>
        private void radioButton8_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton8.Checked.Equals(true))
            {
                textBox2.Enabled = true;
            }
        }

        /// <summary>
        /// Choosing the STEP file path disables the custom folder box, the same effect as choosing
        /// the SpaceClaim path.
        /// </summary>
        private void radioButton6_CheckedChanged(object sender, EventArgs e)
        {
            if (radioPathStep.Checked.Equals(true))
            {
                TextBoxPathFolder.Enabled = false;
            }
        }

        private void radioButton7_CheckedChanged(object sender, EventArgs e)
        {
            if (radioButton7.Checked.Equals(true))
            {
                textBox2.Enabled = false;
            }
        }

        /// <summary>
        /// The two opposite tests amount to setting CB_color_cut.Enabled to
        /// checkBox_color_cut.Checked. The designer starts the combo disabled, to match the
        /// unchecked box.
        /// </summary>
        private void CB_calque_deplie_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox_color_cut.Checked.Equals(true))
            {
                CB_color_cut.Enabled = true;
            }
            if (checkBox_color_cut.Checked.Equals(false))
            {
                CB_color_cut.Enabled = false;
            }
        }

        /// <summary>
        /// Unchecking checkBox1 also clears CBfolder_add_assembly_name, so that option stays on
        /// only while the DXF subfolder option is on. Checking checkBox1 re-enables the option but
        /// leaves its value unchanged.
        /// </summary>
        private void checkBox1_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBox1.Checked.Equals(true))
            {
                CBfolder_add_assembly_name.Enabled = true;
            }

            if (checkBox1.Checked.Equals(false))
            {
                CBfolder_add_assembly_name.Enabled = false;
                CBfolder_add_assembly_name.Checked = false;
            }
        }

        /// <summary>
        /// No filter is set, so any file can be picked; on OK its full path goes into
        /// txt_drawing_template.
        /// </summary>
        private void button3_Click(object sender, EventArgs e)
        {
            OpenFileDialog openFileDialog1 = new OpenFileDialog();
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                txt_drawing_template.Text = openFileDialog1.FileName;
        }

        private void btnCheminTable_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog openFileDialog1 = new FolderBrowserDialog();
            openFileDialog1.RootFolder = Environment.SpecialFolder.MyComputer;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                textBoxCheminTable.Text = openFileDialog1.SelectedPath;
        }

        /// <summary>
        /// The dialog offers only *.db files and starts in c:\\. RestoreDirectory puts the
        /// process's current directory back after the dialog closes, and the using block disposes
        /// the dialog.
        /// </summary>
        private void btnCheminDataBase_Click(object sender, EventArgs e)
        {
            string fileContent = string.Empty;
            string filePath = string.Empty;

            using (OpenFileDialog openFileDialog = new OpenFileDialog())
            {
                openFileDialog.InitialDirectory = "c:\\";
                openFileDialog.Filter = "Data Base files (*.db)|*.db";
                openFileDialog.FilterIndex = 2;
                openFileDialog.RestoreDirectory = true;

                if (openFileDialog.ShowDialog() == DialogResult.OK)
                {
                    //Get the path of specified file
                    filePath = openFileDialog.FileName;
                }
            }
            // The text box receives filePath only when a file was chosen.
            if (!string.IsNullOrEmpty(filePath))
                textBoxDataBase.Text = filePath;
        }

        

        /// <summary>
        /// Same folder picker; the chosen folder goes into textBoxFolderImage.
        /// </summary>
        private void button4_Click(object sender, EventArgs e)
        {
            FolderBrowserDialog openFileDialog1 = new FolderBrowserDialog();
            openFileDialog1.RootFolder = Environment.SpecialFolder.MyComputer;
            if (openFileDialog1.ShowDialog() == DialogResult.OK)
                textBoxFolderImage.Text = openFileDialog1.SelectedPath;
        }

        /// <summary>
        /// comboBoxPositionIncrement is enabled exactly while the increment box is checked. Unlike
        /// checkBox1_CheckedChanged, disabling keeps the combo's current text.
        /// </summary>
        private void checkBoxAddIncrement_CheckedChanged(object sender, EventArgs e)
        {
            if (checkBoxAddIncrement.Checked.Equals(false))
            {
                comboBoxPositionIncrement.Enabled = false;
            }
            if (checkBoxAddIncrement.Checked.Equals(true))
            {
                comboBoxPositionIncrement.Enabled = true;
            }
        }
    }
}
