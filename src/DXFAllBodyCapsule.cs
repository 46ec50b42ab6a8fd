/*
 * Exports a DXF flat pattern for every sheet-metal body found under the active document's main
 * part, as a command whose button is enabled only after a license or trial check passes. OnExecute
 * first picks localized message strings, then builds the output folder from the saved settings,
 * deletes existing flat-pattern parts, and loops over the bodies. For each sheet-metal body it
 * unfolds from a chosen face, opens the flat part in a new window and builds a file name from up
 * to five setting-selected tokens. It then orients the view, can add a text note, exports the DXF
 * and closes that window. Both OnExecute and SelectedFaces read Window.ActiveWindow.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Linq;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{

    /// <summary>
    /// Command capsule registered under CommandName; SpaceClaim calls OnInitialize once, OnUpdate
    /// to refresh the enabled state and OnExecute when the button is pressed.
    /// </summary>
    class DXFAllBodyCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier under which the command is registered with the base CommandCapsule.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.DXFAllBody";

        /// <summary>
        /// Passes the command name plus the display text, image and hint resources to the base
        /// capsule.
        /// </summary>
        public DXFAllBodyCapsule()
            : base(
            CommandName,
            Properties.Resources.DXFLayerText,
            Properties.Resources.DXFMultiBody,
            Properties.Resources.DXFAllBodyHint)
        { }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled so the button stays unusable until OnUpdate has run the license
            // check.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Captured before the license calls so the enabled state below reflects the window
            // that was active when the update began.
            Window activeWindow = Window.ActiveWindow;
            // Reset to disabled on every update; only a passing check below turns it back on, so
            // any failure leaves the button off.
            command.IsEnabled = false;
            try
            {
                // Product data and id must be set before either genuineness check is made.
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int license = Cryptlex.LexActivator.IsLicenseGenuine();
                int trial = Cryptlex.LexActivator.IsTrialGenuine();

                // The non-short-circuit OR evaluates both results and enables the command when
                // either check returned 0, and only when a window is open.
                if (license == 0 | trial == 0)
                {
                    command.IsEnabled = (activeWindow != null);
                }
            }
            catch (Cryptlex.LexActivatorException)
            {
            }
        }

        /// <summary>
        /// Runs the whole export in one pass; a return from inside the body loop stops it, so files
        /// already written stay on disk and the remaining bodies are not exported.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {

            Window window = Window.ActiveWindow;
            // Switches the active window to solid mode before the model is read and changed.
            window.InteractionMode = InteractionMode.Solid;
            Document doc = window.Document;
            // Main part of the document; its descendants are the bodies that get exported, and its
            // display name feeds the folder and assembly-name tokens.
            Part unitPart = doc.MainPart;

            // ExportDXF
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
            // Localized texts, filled below from the three-letter Windows language name of the
            // current culture.
            string notOpened = "";
            string notSheetMetal = "";
            string nullMatName = "";
            string epaisseurText = "";
            string matiereText = "";
            string nomText = "";
            string nomMatiereContainsPoint = "";

            // Exactly one of the three language blocks applies: FRA gives French, ITA Italian, and
            // any other language English.
            if (ci.ThreeLetterWindowsLanguageName == "FRA")
            {
                notOpened = "Le fichier doit être sauvegardé afin de continuer.";
                notSheetMetal = "Le fichier doit être en tôle.";
                nullMatName = "Matière non renseignée";
                epaisseurText = "Epaisseur : ";
                matiereText = "Matière : ";
                nomText = "Nom : ";
                nomMatiereContainsPoint = "Le nom de la matière contient un . dans son nom de fichier";
            }
            if ((ci.ThreeLetterWindowsLanguageName != "FRA") & (ci.ThreeLetterWindowsLanguageName != "ITA"))
            {
                notOpened = "File must be saved to continue";
                notSheetMetal = "File must be sheetmetal.";
                nullMatName = "Material not specifed";
                epaisseurText = "Thickness: ";
                matiereText = "Material: ";
                nomText = "Name: ";
                nomMatiereContainsPoint = "Material names contains a point. Please modify it";
            }
            if (ci.ThreeLetterWindowsLanguageName == "ITA")
            {
                notOpened = "Il file deve essere salvato per poter continuare";
                notSheetMetal = "Il file deve essere di lamiera";
                nullMatName = "Materiale non specificato";
                epaisseurText = "Spessore: ";
                matiereText = "Materiale: ";
                nomText = "Nome: ";
                nomMatiereContainsPoint = "I nomi dei materiali contengono un punto";
            }

            // Full path of the saved document; it is empty while the document has never been
            // saved.
            string strFolder = Window.ActiveWindow.Document.Path;
            // Output directory that the path options and sub-folder options build up step by step.
            string pathPrenom = "";
            string fileName2 = "";
            string nomMatiere = "";

            // Path Options
            if (Properties.Settings.Default.radioPathSpaceClaim.Equals(true))
            {
                if (strFolder == "")
                {
                    MessageBox.Show(notOpened);
                    Command.Execute("Save");
                    strFolder = Window.ActiveWindow.Document.Path;

                    // The user may cancel the save dialog, leaving the path empty, so nothing is
                    // exported in that case.
                    if (strFolder == "") { return; }
                }
                if (strFolder != "")
                {
                    // Keeps only the directory, e.g. a document at Parts\Frame.scdoc gives Parts.
                    pathPrenom = System.IO.Path.GetDirectoryName(strFolder);
                }
            }

            // Step option: prefers a "folder" custom property stored on the document and falls
            // back to the saved-document directory when that property is absent.
            if (Properties.Settings.Default.radioPathStep.Equals(true))
            {
                if (doc.CustomProperties.ContainsKey("folder"))
                {
                    pathPrenom = doc.CustomProperties["folder"].Value.ToString();
                }
                else
                {
                    if (strFolder == "")
                    {
                        MessageBox.Show(notOpened);
                        Command.Execute("Save");
                        strFolder = Window.ActiveWindow.Document.Path;

                        if (strFolder == "") { return; }
                    }
                    if (strFolder != "")
                    {
                        pathPrenom = System.IO.Path.GetDirectoryName(strFolder);
                    }
                }
            }

            // Fixed-folder option: takes the folder typed in the settings; evaluated last, so it
            // wins if several path options are set.
            if (Properties.Settings.Default.radioPathFolder.Equals(true))
            {
                pathPrenom = Properties.Settings.Default.TextBoxPathFolder;
            }

            // Sous-Dossier
            if (Properties.Settings.Default.SousDossierDXF.Equals(true) & Properties.Settings.Default.add_name_assembly.Equals(false))
            {
                pathPrenom = pathPrenom + "\\DXF";
                if (!System.IO.Directory.Exists(pathPrenom))
                {
                    System.IO.Directory.CreateDirectory(pathPrenom);
                }
            }
            if (Properties.Settings.Default.SousDossierDXF.Equals(true) & Properties.Settings.Default.add_name_assembly.Equals(true))
            {
                // Example: main part "Frame" under Parts gives Parts\DXF_Frame.
                pathPrenom = pathPrenom + "\\" + "DXF_" + unitPart.DisplayName;
                if (!System.IO.Directory.Exists(pathPrenom))
                {
                    System.IO.Directory.CreateDirectory(pathPrenom);
                }
            }
            // Adds one more level named after the main part, on top of any sub-folder above; with
            // both options and part "Frame", Parts becomes Parts\DXF_Frame\Frame.
            if (Properties.Settings.Default.folderNomAsmDXF.Equals(true))
            {
                pathPrenom = pathPrenom + "\\" + unitPart.DisplayName;
                if (!System.IO.Directory.Exists(pathPrenom))
                {
                    System.IO.Directory.CreateDirectory(pathPrenom);
                }
            }

            // Combination Bodies
            ICollection<IPart> bodyList = unitPart.GetDescendants<IPart>();

            // Set to true here, so existing flat patterns are always removed before new ones are
            // made.
            bool combinationBodies = true;

            if (combinationBodies is true)
            {
                // Deletes the parent of every existing flat-pattern part so the unfolds below
                // start from a model without earlier flat patterns.
                foreach (IPart rubbishPart in (bodyList))
                {
                    if (rubbishPart.Type is PartType.FlatPattern)
                    {
                        // Deleting a parent can remove other entries of the collection already
                        // gathered, so parts that are already deleted are skipped.
                        if (rubbishPart.IsDeleted) continue;
                        rubbishPart.Parent.Delete();
                    }
                }
            }

            // Handle Window options
            List<string> ol = new List<string>();
            List<string> myClosedWindows = new List<string>();

            String defaultFileName = "";
            // Counter of processed bodies, used as the increment number in file names; the first
            // exported body gets 1.
            double dxfQty = 0;
            List<IDesignBody> listBodies = new List<IDesignBody>();

            // Get Bodies
            ICollection<IDesignBody> bodies = unitPart.GetDescendants<IDesignBody>();
            IComponent detectPart = null;
            IComponent iCompo2 = null;

            foreach (IDesignBody body in bodies)
            {
                detectPart = body.GetAncestor<IComponent>();
                // A body of the main part itself has no component, so it is no sheet part either.
                if (detectPart == null)
                {
                    continue;
                }
                // Master part of the component; its custom properties, sheet-metal data and
                // display name feed the file name.
                Part master = detectPart.Content.Master;
                // Bodies whose component content is not sheet metal are skipped without a message.
                if (detectPart.Content.Type != PartType.SheetMetal)
                {
                    continue;
                }

                int j = 1;
                List<double> ep = new List<double>();
                var faces = body.Faces;

                #region Chercher face max

                double maxArea = 0;
                IDesignFace maxAreaFace = null;

                foreach (var face in faces)
                {
                    double area = face.Shape.Area;
                    if (area > maxArea)
                    {
                        maxArea = area;
                        maxAreaFace = face;
                    }
                }

                #endregion

                // Sheet-metal thickness is held in metres, so multiplying by 1000 gives
                // millimetres, e.g. 0.0015 m gives 1.5.
                double thickness = detectPart.Content.Master.SheetMetal.Thickness * 1000;
                String res = "";
                // Quantity comes from a "Qty" custom property on the master part; without it res
                // stays empty and any quantity token is left out of the name.
                if (master.CustomProperties.ContainsKey("Qty"))
                {
                    res = master.CustomProperties["Qty"].Value.ToString();
                }
                // Active part of the original window, read before the flat window opens; its type
                // selects which thickness source the thickness tokens use.
                IPart val = Window.ActiveWindow.ActiveContext.ActivePart;

                DesignFace ddd = null;
                faces = body.Faces;
                // The face used as the fixed face for the unfold is the one coloured blue; if
                // several are blue, the last one found wins.
                foreach (var face in faces)
                {
                    var color = face.Master.GetColor(null);
                    if (color == Color.Blue)
                    {
                        ddd = face.Master;
                    }
                }

                // With no blue face, the face of largest area is used instead, e.g. faces of 0.02
                // and 0.05 square metres give the 0.05 face.
                if (ddd == null)
                {

                    // Chercher face max
                    double max_Area = 0;
                    IDesignFace mmaxAreaFace = null;

                    foreach (var face in faces)
                    {
                        double area = face.Shape.Area;
                        if (area > max_Area)
                        {
                            mmaxAreaFace = face;
                            max_Area = area;
                        }
                    }

                    ddd = mmaxAreaFace.Master;
                }

                // Unfolds the master part from the chosen face; the flat pattern's ancestor part
                // is the part that gets shown and exported.
                var flat = master.SheetMetal.Unfold(ddd);

                Part flatPart = flat.GetAncestor<Part>();

                // Opens the flat part in a new window, which then becomes the active window, so
                // window2 and every Window.ActiveWindow call until the close below refer to it.
                Window.Create(flatPart, true);
                Window window2 = Window.ActiveWindow;

                // Active part of the flat window; through Master.FlatPattern.FoldedPart it leads
                // back to the folded part for names and material.
                IPart val2 = window2.ActiveContext.ActivePart;

                // Nom DXF
                var path = pathPrenom + "/";
                // Joined file name built from the five tokens below.
                string val3 = "";
                // The five token variables each hold whatever the matching combo setting selects,
                // whatever their names suggest.
                string materialWrite = "";
                string combo2Write = "";
                string combo3Write = "";
                string nomWrite = "";
                string qtyWrite = "";

                #region Combo1

                // Token 1: material from the folded part. A material name containing a dot stops
                // the command; a missing material gives the no-material text unless the suppress
                // setting leaves the token empty.
                if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Properties.Resources.FileNameMaterialText))
                {
                    if (val2.Master.FlatPattern.FoldedPart.Material != null)
                    {
                        if (val2.Master.FlatPattern.FoldedPart.Material.Name.Contains("."))
                        {
                            MessageBox.Show(nomMatiereContainsPoint);
                            return;
                        }

                        materialWrite = val2.Master.FlatPattern.FoldedPart.Material.Name;
                    }
                    if (val2.Master.FlatPattern.FoldedPart.Material == null)
                    {
                        if (Properties.Settings.Default.checkBoxSuppressEmptyMaterial.Equals(false))
                        {
                            materialWrite = Properties.Resources.NoMaterialText;
                        }

                        if (Properties.Settings.Default.checkBoxSuppressEmptyMaterial.Equals(true))
                        {
                            materialWrite = "";
                        }
                    }
                }

                // Thickness token: a whole number such as 2 gives the abbreviation plus "2"; a
                // fraction such as 1.5 fails the integer parse and is written with one decimal,
                // with a dot turned into a comma, giving "1,5".
                if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Properties.Resources.FileNameThicknessText))
                {
                    if (val.Type is PartType.SheetMetal)
                    {
                        thickness = detectPart.Content.Master.SheetMetal.Thickness * 1000;
                        int val5;
                        if (!int.TryParse(thickness.ToString(), out val5))
                        {
                            materialWrite = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#").Replace(".", ",");
                        }
                        if (int.TryParse(thickness.ToString(), out val5))
                        {
                            materialWrite = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#");
                        }
                    }
                    // When the original active part is not sheet metal, the thickness is taken
                    // from the folded part of the component master's flat pattern instead.
                    if (val.Type != PartType.SheetMetal)
                    {
                        thickness = detectPart.Content.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                        int val5;
                        if (!int.TryParse(thickness.ToString(), out val5))
                        {
                            materialWrite = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#").Replace(".", ",");
                        }
                        if (int.TryParse(thickness.ToString(), out val5))
                        {
                            materialWrite = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#");
                        }
                    }
                }

                // Name token: display name of the folded part behind the flat pattern.
                if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Properties.Resources.FileNameNameText))
                {
                    materialWrite = val2.Master.FlatPattern.FoldedPart.DisplayName;
                }

                // Quantity token: the quantity text followed by the Qty property value, or empty
                // when the property was not found.
                if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Properties.Resources.FileNameQtyText))
                {
                    if (res.ToString() != "")
                    {
                        materialWrite = Properties.Resources.QtyText + res;
                    }

                    if (res.ToString() == "")

                    {
                        materialWrite = "";
                    }
                }

                // Assembly token: the main part's display name, left empty when the body's own
                // master has the same display name as the main part.
                if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Properties.Resources.FileNameAssemblyNameText))
                {
                    if (master.DisplayName != unitPart.DisplayName)
                    {
                        materialWrite = unitPart.DisplayName;
                    }

                    if (master.DisplayName == unitPart.DisplayName)

                    {
                        materialWrite = "";
                    }
                }

                #endregion

                #region Combo2

                // Tokens 2 to 5 follow the same rules as token 1, but read the material from the
                // part active in the flat window and do not apply the suppress-empty-material
                // setting.
                if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Properties.Resources.FileNameMaterialText))
                {
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                    {
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                        {
                            MessageBox.Show(nomMatiereContainsPoint);
                            return;
                        }

                        combo2Write = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                    }
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                    {
                        combo2Write = Properties.Resources.NoMaterialText;
                    }
                }

                // Thickness for token 2; both branches read the component master's own sheet-metal
                // thickness.
                if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Properties.Resources.FileNameThicknessText))
                {
                    if (val.Type is PartType.SheetMetal)
                    {
                        thickness = detectPart.Content.Master.SheetMetal.Thickness * 1000;
                        int val5;
                        if (!int.TryParse(thickness.ToString(), out val5))
                        {
                            combo2Write = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#").Replace(".", ",");
                        }
                        if (int.TryParse(thickness.ToString(), out val5))
                        {
                            combo2Write = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#");
                        }
                    }
                    if (val.Type != PartType.SheetMetal)
                    {
                        thickness = detectPart.Content.Master.SheetMetal.Thickness * 1000;
                        int val5;
                        if (!int.TryParse(thickness.ToString(), out val5))
                        {
                            combo2Write = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#").Replace(".", ",");
                        }
                        if (int.TryParse(thickness.ToString(), out val5))
                        {
                            combo2Write = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#");
                        }
                    }
                }

                if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Properties.Resources.FileNameNameText))
                {
                    combo2Write = val2.Master.FlatPattern.FoldedPart.DisplayName;
                }

                if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Properties.Resources.FileNameQtyText))
                {
                    if (res.ToString() != "")
                    {
                        combo2Write = Properties.Resources.QtyText + res;
                    }

                    if (res.ToString() == "")

                    {
                        combo2Write = "";
                    }
                }

                if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Properties.Resources.FileNameAssemblyNameText))
                {
                    if (master.DisplayName != unitPart.DisplayName)
                    {
                        combo2Write = unitPart.DisplayName;
                    }

                    if (master.DisplayName == unitPart.DisplayName)

                    {
                        combo2Write = "";
                    }
                }

                #endregion

                #region Combo3

                // Token 3: same choices as token 2.
                if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Properties.Resources.FileNameMaterialText))
                {
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                    {
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                        {
                            MessageBox.Show(nomMatiereContainsPoint);
                            return;
                        }

                        combo3Write = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                    }
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                    {
                        combo3Write = Properties.Resources.NoMaterialText;
                    }
                }

                if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Properties.Resources.FileNameThicknessText))
                {
                    if (val.Type is PartType.SheetMetal)
                    {
                        thickness = detectPart.Content.Master.SheetMetal.Thickness * 1000;
                        int val5;
                        if (!int.TryParse(thickness.ToString(), out val5))
                        {
                            combo3Write = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#").Replace(".", ",");
                        }
                        if (int.TryParse(thickness.ToString(), out val5))
                        {
                            combo3Write = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#");
                        }
                    }
                    if (val.Type != PartType.SheetMetal)
                    {
                        thickness = detectPart.Content.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                        int val5;
                        if (!int.TryParse(thickness.ToString(), out val5))
                        {
                            combo3Write = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#").Replace(".", ",");
                        }
                        if (int.TryParse(thickness.ToString(), out val5))
                        {
                            combo3Write = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#");
                        }
                    }
                }

                if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Properties.Resources.FileNameNameText))
                {
                    combo3Write = val2.Master.FlatPattern.FoldedPart.DisplayName;
                }

                if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Properties.Resources.FileNameQtyText))
                {
                    if (res.ToString() != "")
                    {
                        combo3Write = Properties.Resources.QtyText + res;
                    }

                    if (res.ToString() == "")

                    {
                        combo3Write = "";
                    }
                }

                if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Properties.Resources.FileNameAssemblyNameText))
                {
                    if (master.DisplayName != unitPart.DisplayName)
                    {
                        combo3Write = unitPart.DisplayName;
                    }

                    if (master.DisplayName == unitPart.DisplayName)

                    {
                        combo3Write = "";
                    }
                }

                #endregion

                #region Combo4

                // Token 4: same choices as token 2.
                if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Properties.Resources.FileNameMaterialText))
                {
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                    {
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                        {
                            MessageBox.Show(nomMatiereContainsPoint);
                            return;
                        }

                        nomWrite = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                    }
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                    {
                        nomWrite = Properties.Resources.NoMaterialText;
                    }
                }

                if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Properties.Resources.FileNameThicknessText))
                {
                    if (val.Type is PartType.SheetMetal)
                    {
                        thickness = detectPart.Content.Master.SheetMetal.Thickness * 1000;
                        int val5;
                        if (!int.TryParse(thickness.ToString(), out val5))
                        {
                            nomWrite = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#").Replace(".", ",");
                        }
                        if (int.TryParse(thickness.ToString(), out val5))
                        {
                            nomWrite = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#");
                        }
                    }
                    if (val.Type != PartType.SheetMetal)
                    {
                        thickness = detectPart.Content.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                        int val5;
                        if (!int.TryParse(thickness.ToString(), out val5))
                        {
                            nomWrite = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#").Replace(".", ",");
                        }
                        if (int.TryParse(thickness.ToString(), out val5))
                        {
                            nomWrite = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#");
                        }
                    }
                }

                if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Properties.Resources.FileNameNameText))
                {
                    nomWrite = val2.Master.FlatPattern.FoldedPart.DisplayName;
                }

                if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Properties.Resources.FileNameQtyText))
                {
                    if (res.ToString() != "")
                    {
                        nomWrite = Properties.Resources.QtyText + res;
                    }

                    if (res.ToString() == "")

                    {
                        nomWrite = "";
                    }
                }

                if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Properties.Resources.FileNameAssemblyNameText))
                {
                    if (master.DisplayName != unitPart.DisplayName)
                    {
                        nomWrite = unitPart.DisplayName;
                    }

                    if (master.DisplayName == unitPart.DisplayName)

                    {
                        nomWrite = "";
                    }
                }

                #endregion

                #region Combo5

                // Token 5: same choices as token 2.
                if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Properties.Resources.FileNameMaterialText))
                {
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                    {
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                        {
                            MessageBox.Show(nomMatiereContainsPoint);
                            return;
                        }

                        qtyWrite = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                    }
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                    {
                        qtyWrite = Properties.Resources.NoMaterialText;
                    }
                }

                if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Properties.Resources.FileNameThicknessText))
                {
                    if (val.Type is PartType.SheetMetal)
                    {
                        thickness = detectPart.Content.Master.SheetMetal.Thickness * 1000;
                        int val5;
                        if (!int.TryParse(thickness.ToString(), out val5))
                        {
                            qtyWrite = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#").Replace(".", ",");
                        }
                        if (int.TryParse(thickness.ToString(), out val5))
                        {
                            qtyWrite = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#");
                        }
                    }
                    if (val.Type != PartType.SheetMetal)
                    {
                        thickness = detectPart.Content.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                        int val5;
                        if (!int.TryParse(thickness.ToString(), out val5))
                        {
                            qtyWrite = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#").Replace(".", ",");
                        }
                        if (int.TryParse(thickness.ToString(), out val5))
                        {
                            qtyWrite = Properties.Resources.ThicknessAbreviationText + thickness.ToString("0.#");
                        }
                    }
                }

                if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Properties.Resources.FileNameNameText))
                {
                    qtyWrite = val2.Master.FlatPattern.FoldedPart.DisplayName;
                }

                if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Properties.Resources.FileNameQtyText))
                {
                    if (res.ToString() != "")
                    {
                        qtyWrite = Properties.Resources.QtyText + res;
                    }

                    if (res.ToString() == "")

                    {
                        qtyWrite = "";
                    }
                }

                if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Properties.Resources.FileNameAssemblyNameText))
                {
                    if (master.DisplayName != unitPart.DisplayName)
                    {
                        qtyWrite = unitPart.DisplayName;
                    }

                    if (master.DisplayName == unitPart.DisplayName)

                    {
                        qtyWrite = "";
                    }
                }

                #endregion

                // Name DXF

                var separator = Properties.Settings.Default.comboBoxSeparator.ToString();
                // Only non-empty tokens are kept, so a blank token adds no extra separator.
                var valList = new List<string>();

                if (materialWrite.ToString() != "")
                {
                    valList.Add(materialWrite.ToString());
                }
                if (combo2Write.ToString() != "")
                {
                    valList.Add(combo2Write.ToString());
                }
                if (combo3Write.ToString() != "")
                {
                    valList.Add(combo3Write.ToString());
                }
                if (nomWrite.ToString() != "")
                {
                    valList.Add(nomWrite.ToString());
                }
                if (qtyWrite.ToString() != "")
                {
                    valList.Add(qtyWrite.ToString());
                }

                // Example: tokens "Steel", "" and "Ep2" with separator "_" give "Steel_Ep2".
                val3 = string.Join(Properties.Settings.Default.comboBoxSeparator.ToString(), valList);
                // Counted after the name is built, so the first body processed gets number 1.
                dxfQty = dxfQty + 1;

                // With the increment option on, the counter goes before or after the name
                // according to the position setting, e.g. third body and "Steel_Ep2" give
                // "3_Steel_Ep2" or "Steel_Ep2_3".
                if (Properties.Settings.Default.checkBoxAddIncrement.Equals(true))
                {
                    if (Properties.Settings.Default.comboBoxPositionIncrement.Equals(Properties.Resources.StartText))
                    {
                        fileName2 = path + dxfQty.ToString() + "_" + val3;
                    }

                    if (Properties.Settings.Default.comboBoxPositionIncrement.Equals(Properties.Resources.EndText))
                    {
                        fileName2 = path + val3 + "_" + dxfQty.ToString();
                    }
                }

                // Without the increment option, two bodies with the same tokens get the same file
                // name.
                if (Properties.Settings.Default.checkBoxAddIncrement.Equals(false))
                {
                    fileName2 = path + val3;
                }

                // Keeps the last datum plane of the flat part; its frame sets the view direction
                // and its master carries the optional note.
                var localPlanes = val2.DatumPlanes;
                IDatumPlane plane = null;
                foreach (IDatumPlane localObj4 in localPlanes)
                {
                    plane = localObj4;
                }

                // Looks straight onto the flat pattern's plane and zooms to fit, so the exported
                // view shows the whole flat part.
                var frame = plane.Shape.Geometry.Frame;
                Window.ActiveWindow.SetProjection(frame, 0.1);
                Window.ActiveWindow.ZoomExtents();

                // Unfold Note

                if (Properties.Settings.Default.notesUnfold.Equals(true))
                {
                    // Note text uses the flat window's material name, or the localized
                    // not-specified text when no material is set.
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                    {
                        nomMatiere = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                    }
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                    {
                        nomMatiere = nullMatName;
                    }

                    string theNomLabel = nomText + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                    // Thickness in millimetres rounded to one decimal, e.g. 0.00125 m gives 1.2 or
                    // 1.3 depending on midpoint rounding.
                    string theEpaisLabel = epaisseurText + (Math.Round((Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000), 1)).ToString();
                    string theMatLabel = matiereText + nomMatiere;
                    // Three lines joined with CRLF: name, thickness, material.
                    string theNote = theNomLabel + "\r\n" + theEpaisLabel + "\r\n" + theMatLabel;

                    // Reuses the document's "Notes" layer if it exists, else creates it in black;
                    // either way the note is placed at the plane's UV origin on that layer.
                    var myLayer = Window.ActiveWindow.Document.GetLayer("Notes");
                    Layer note1lay = null;
                    if (myLayer == null)
                    {
                        note1lay = SpaceClaim.Api.V22.Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);
                        PointUV note1location = PointUV.Origin;
                        Note note1 = Note.Create(plane.Master, note1location, LocationPoint.Auto, 0.003, theNote);
                        note1.Layer = note1lay;
                    }

                    if (myLayer != null)
                    {
                        note1lay = myLayer;
                        PointUV note1location = PointUV.Origin;
                        Note note1 = Note.Create(plane.Master, note1location, LocationPoint.Auto, 0.003, theNote);
                        note1.Layer = note1lay;
                    }
                }

                // Writes the DXF to the path built above; ol keeps each exported file name.
                window2.Export(WindowExportFormat.Dxf, fileName2);
                ol.Add(fileName2);
                // Closing the flat window keeps one window per body from staying open before the
                // next body is unfolded.
                window2.Close();
            }
        }

        /// <summary>
        /// Faces selected in the active window, or an empty array when no window is open.
        /// </summary>
        static ICollection<IDesignFace> SelectedFaces
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null) return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }

    }
}
