/*
 * Exports a flat DXF pattern of every sheet-metal part in the active document's assembly tree,
 * with file names built from user settings. The command's enabled state comes from a LexActivator
 * license or trial check in OnUpdate. When run, OnExecute resolves an output folder from the
 * application settings, creating subfolders if asked. For each sheet-metal part it unfolds the
 * first body around a chosen face and opens the flat pattern in a new window. It then views that
 * pattern square to its datum plane, adds an optional note, exports the DXF and closes the window.
 * If the auto-open setting is on, each exported file is then reopened and its layers and curve
 * colours are adjusted.
 */
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Unsupported;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using Color = System.Drawing.Color;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Cryptlex;
using System.Globalization;
using System.Runtime.InteropServices;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule that registers the DXF export command with the host and supplies its enable,
    /// update and execute callbacks.
    /// </summary>
    class ImportedMultiBodyDXFCapsule : CommandCapsule
    {
        /// <summary>
        /// Command identifier passed to the base CommandCapsule constructor. The host uses it to
        /// register and find this command.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.ImportedMultiBodyDXF";

        // constructor
        public ImportedMultiBodyDXFCapsule()
            : base(CommandName, "DXF", Resources.DXF, Resources.DXFLayerHint) { }

        /// <summary>
        /// Starts the command disabled, so it stays unavailable until OnUpdate has run a license
        /// check that passes.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            command.IsEnabled = false;
        }

        /// <summary>
        /// Recomputes the enabled state on each update. It resets to disabled, then enables the
        /// command only when a window is open and the license or the trial checks as genuine.
        /// </summary>
        protected override void OnUpdate(Command command) //verification de la période d'essai si une fois activé
        {
            Window window = Window.ActiveWindow;
            command.IsEnabled = false;

            // Product data and product id must be set before the genuine checks, because those
            // checks read the product configured by these two calls.
            try
            {
                // Initialize activator
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");

                // The LA_USER flag scopes the activation data to the current user rather than to
                // the whole machine.
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);


                // Both status codes are read before the test below. The non-short-circuit | then
                // compares both, and a return of zero from either one counts as a pass.
                int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                int isTrialGenuine = LexActivator.IsTrialGenuine();

                if (isLicenseGenuine == 0 | isTrialGenuine == 0)
                {
                    // With no active window the command stays disabled even when the license
                    // passes. If a LexActivatorException is thrown, it is swallowed and the
                    // command simply keeps the disabled state set above.
                    command.IsEnabled = window != null;
                }
            }

            catch (LexActivatorException)
            {
            }
        }

        /// <summary>
        /// Returns the faces selected in the active window's context, or an empty array when no
        /// window is open. Callers therefore never receive null.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFaces
        {
            get
            {
                Window window = Window.ActiveWindow;
                if (window != null) return window.ActiveContext.GetSelection<IDesignFace>();
                else return new IDesignFace[0];
            }
        }

        /// <summary>
        /// Runs the export. It selects the UI language, resolves the output folder, then loops over
        /// all descendant parts, handling only the sheet-metal ones. It returns early if the
        /// document can't be saved or if a material name contains a point.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window activeWindow = Window.ActiveWindow;
            // Solid mode is set before any unfolding or window creation takes place.
            activeWindow.InteractionMode = InteractionMode.Solid;           // Change to solid modelisation mode
            Document myDocument = activeWindow.Document;                    // Store the current document : yourPart

            Part myMainPart = myDocument.MainPart;

            // The culture's three-letter Windows language name selects the message and note-label
            // texts used below.
            CultureInfo currentCulture = CultureInfo.CurrentCulture;

            // These strings hold the user-facing texts. They are filled by exactly one of the
            // three language blocks that follow.
            string languageFileNotSaved = "";
            string languageFileNotSheetmetal = "";
            string languageMaterialNotSpecified = "";
            string languageThickness = "";
            string languageMaterial = "";
            string languagePartNumber = "";
            string languageMaterialWithPoint = "";
            // Language settings for dialog boxes
            if (currentCulture.ThreeLetterWindowsLanguageName == "FRA")
            {
                languageFileNotSaved = "Le fichier doit être sauvegardé afin de continuer.";
                languageFileNotSheetmetal = "Le fichier doit être en tôle.";
                languageMaterialNotSpecified = "Matière non renseignée";
                languageThickness = "Epaisseur : ";
                languageMaterial = "Matière : ";
                languagePartNumber = "Nom : ";
                languageMaterialWithPoint = "Le nom de la matière contient un . dans son nom de fichier";
            }
            // Any culture other than French or Italian falls back to English, so every label is
            // always assigned.
            if (currentCulture.ThreeLetterWindowsLanguageName != "FRA" & currentCulture.ThreeLetterWindowsLanguageName != "ITA")
            {
                languageFileNotSaved = "File must be saved to continue";
                languageFileNotSheetmetal = "File must be sheetmetal.";
                languageMaterialNotSpecified = "Material not specifed";
                languageThickness = "Thickness: ";
                languageMaterial = "Material: ";
                languagePartNumber = "Name: ";
                languageMaterialWithPoint = "Material names contains a point. Please modify it";
            }
            if (currentCulture.ThreeLetterWindowsLanguageName == "ITA")
            {
                languageFileNotSaved = "Il file deve essere salvato per poter continuare";
                languageFileNotSheetmetal = "Il file deve essere di lamiera";
                languageMaterialNotSpecified = "Materiale non specificato";
                languageThickness = "Spessore: ";
                languageMaterial = "Materiale: ";
                languagePartNumber = "Nome: ";
                languageMaterialWithPoint = "I nomi dei materiali contengono un punto";
            }

            // The document path is empty when the file has never been saved. The path-mode
            // branches below test for that empty value.
            string customExportPath = Window.ActiveWindow.Document.Path;
            string folderPath = "";
            string locationNotesUnfold = "";
            string directoryExportDXF = "";


            // The three path radio settings are tested in order, and each one that is true
            // overwrites folderPath. If several are set, the last one that matches wins. If none
            // is set, folderPath stays empty.
            if ((Properties.Settings.Default.radioPathSpaceClaim == true))
            {
                // An unsaved document has no folder. The user is told, the host's Save command is
                // run, and the path is read again. If it is still empty, for example because the
                // save was cancelled, the export stops with nothing written.
                if (customExportPath == "")
                {
                    MessageBox.Show(languageFileNotSaved);
                    Command.Execute("Save");
                    customExportPath = Window.ActiveWindow.Document.Path;
                    if (customExportPath == "")
                    {
                        return;
                    }
                }
                if (customExportPath != "")
                {
                    folderPath = Path.GetDirectoryName(customExportPath);
                }
            }

            // In this mode a document custom property named "folder" takes priority as the output
            // folder. Only when it is absent does the code fall back to the saved document's
            // directory, with the same save prompt as above.
            if ((Properties.Settings.Default.radioPathStep == true))
            {
                if ((myDocument.CustomProperties.ContainsKey("folder")) == true)
                {
                    folderPath = myDocument.CustomProperties["folder"].Value.ToString();                    
                }
                else
                {
                    if (customExportPath == "")
                    {
                        MessageBox.Show(languageFileNotSaved);
                        Command.Execute("Save");
                        customExportPath = Window.ActiveWindow.Document.Path;
                        if (customExportPath == "")
                        {
                            return;
                        }
                    }
                    if (customExportPath != "")
                    {
                        folderPath = Path.GetDirectoryName(customExportPath); 
                    }
                }
            }
            // A fixed folder typed in the settings dialog replaces whatever the earlier branches
            // chose.
            if ((Properties.Settings.Default.radioPathFolder == true))
            {
                folderPath = Properties.Settings.Default.TextBoxPathFolder;
            }
            // The subfolder options add to the path in sequence. With SousDossierDXF and
            // folderNomAsmDXF both on, for example, the result is folder\DXF\<assembly name>. Each
            // level is created if it doesn't exist yet.
            if ((Properties.Settings.Default.SousDossierDXF == true) & (Properties.Settings.Default.add_name_assembly == false))
            {
                folderPath = folderPath + "\\DXF";
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
            }
            // This variant puts the main part's display name into the DXF subfolder name, giving
            // folder\DXF_<assembly name>.
            if ((Properties.Settings.Default.SousDossierDXF == true) & (Properties.Settings.Default.add_name_assembly == true))
            {
                folderPath = folderPath + "\\DXF_" + myMainPart.DisplayName;
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
            }
            if ((Properties.Settings.Default.folderNomAsmDXF == true))
            {
                folderPath = folderPath + "\\" + myMainPart.DisplayName;
                if (!Directory.Exists(folderPath))
                {
                    Directory.CreateDirectory(folderPath);
                }
            }

            // Descendant parts are collected once from the main part. The foreach below walks this
            // collection, and pathName gathers every exported DXF path for the optional reopen
            // step at the end.
            var listPart = myMainPart.GetDescendants<IPart>();
            var listComponent = myMainPart.GetDescendants<IComponent>();
            var listComponentInMainPart = myMainPart.Components;
            var listDesignBody = myMainPart.GetDescendants<IDesignBody>();
            var pathName = new List<string>();
            var listPathname = new List<string>();
            var textpathJPEG = "";
            // Running export counter used as the file-name increment. It goes up only for parts
            // that actually reach the export stage, so numbering starts at 1.
            var printnumber = 0.0;
            var listcompotoDelete = new List<Component>();

            bool gestionAssy = false;
            if (gestionAssy)
            {
                foreach (var item in listPart)
                {
                    if (item.Type == PartType.Normal)
                    {
                        if (item != null)
                        {
                            ((IDeletable)item.Parent).Delete();
                        }
                    }
                }
            }
            // The loop handles each part in the descendant collection. Assigning new values to
            // listPart and listComponent inside the loop does not change the sequence foreach is
            // already walking.
            foreach (var item in listPart)
            {
                listPart = item.Master.GetDescendants<IPart>();
                listComponent = item.Master.GetDescendants<IComponent>();
                // Parts that are empty or have no bodies are skipped, as are normal
                // (non-sheet-metal) parts. Only PartType.SheetMetal goes on to be unfolded and
                // exported.
                if (item.IsEmpty) continue;
                var indexItemfirstBody = item.Bodies;
                if (indexItemfirstBody.Count == 0) continue;
                if (item.Type == PartType.Normal) continue;
                if (item.Type == PartType.SheetMetal)
                {
                    // Sheet-metal thickness is in metres, so multiplying by 1000 gives
                    // millimetres. For example, 0.002 becomes 2.
                    double thickness = item.Master.SheetMetal.Thickness * 1000;
                    string quantité = "";
                    // The quantity comes from the part's "Qty" custom property when it has one.
                    // Otherwise it stays empty, and any quantity slot in the file name is then
                    // left out.
                    if (item.Master.CustomProperties.ContainsKey("Qty") == true)
                    {
                        quantité = item.Master.CustomProperties["Qty"].Value.ToString();
                    }


                    var activeDocument = Window.ActiveWindow.ActiveContext.ActivePart;

                    // finding fixed face to be unfolded.
                    DesignFace theSelectedFace = null;
                    // Only the first body of the part is unfolded. Its faces are searched for the
                    // fixed face.
                    IDesignBody theSelectedDesignBody = (item.Bodies).ToArray()[0];
                    ICollection<IDesignFace> faces = (item.Bodies).ToArray()[0].Faces;


                    // A face coloured exactly Color.Blue marks the face to keep fixed during
                    // unfolding. If several faces are blue, the last one found wins.
                    foreach (IDesignFace face in faces)   //search face color blue
                    {
                        Color? colorSearch = face.Master.GetColor(null);
                        Color colorFindFixedFace = Color.Blue;

                        if (colorSearch == colorFindFixedFace)
                        {
                            theSelectedFace = face.Master;
                        }
                    }
                    // With no blue face, the face of largest area is used. Because the test is a
                    // strict >, the first face reaching the maximum wins on a tie.
                    if (theSelectedFace == null)                          //search the largest face
                    {
                        double faceAreaMax = 0;
                        IDesignFace faceMiddle = null;
                        foreach (IDesignFace face in faces)
                        {
                            double area = face.Area;
                            if (area > faceAreaMax)
                            {
                                faceMiddle = face;
                                faceAreaMax = area;
                            }
                        }
                        theSelectedFace = faceMiddle.Master;
                    }

                    var theSelectedParentMD = theSelectedDesignBody.Parent;
                    // Unfolds the sheet metal of the body's parent around the chosen face. The
                    // returned object lives inside a part that holds the flat pattern.
                    var SMD = theSelectedParentMD.Master.SheetMetal.Unfold(theSelectedFace); // unfold selectred sheet metal
                    // The part that owns the unfolded result is the one exported as a 2D DXF.
                    var ParentPart = SMD.GetAncestor<Part>();            // create new item for export with 2d projection

                    // Opening a window on the flat-pattern part makes it the active window. From
                    // here on, Window.ActiveWindow and its ActivePart refer to the unfolded part,
                    // not to the assembly.
                    Window.Create(ParentPart, true);

                    var myWindow = Window.ActiveWindow;
                    var activeDocument_unfold = myWindow.ActiveContext.ActivePart;      // store the active document NamePartUnfoklded.scdoc //create unfolded part

                    // Build exrpession for title files DXF and PDF
                    var fullPath = folderPath + "/";
                    var textFileName= "";

                    // Five name slots. Each slot is filled according to its own combo setting
                    // (material, thickness, name, quantity or assembly name), and empty slots are
                    // dropped when the name is joined.
                    var inputMaterialCourant = ""; var inputMaterial2 = ""; var inputMaterial3 = ""; var inputMaterial4 = ""; var inputMaterial5 = "";
                    // The material check reads the material name from the active (unfolded) part,
                    // while the stored value comes from item.Master. A point in the name stops the
                    // whole export after a message, and parts already exported stay on disk.
                    if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameMaterialText))
                    {
                        if (item.Master.Material != null)
                        {
                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains(".") == true)
                            {
                                MessageBox.Show(languageMaterialWithPoint);
                                return;
                            }
                            inputMaterialCourant = item.Master.Material.Name;
                        }
                        if (item.Master == null)
                        {
                            inputMaterialCourant = "";
                        }
                    }
                    // Thickness text is the thickness abbreviation resource followed by the
                    // millimetre value formatted with "0.#", which rounds it to one decimal. A
                    // whole value such as 2 gives "2". A value such as 1.5 fails int.TryParse, so
                    // any point in "1.5" is replaced with a comma, giving "1,5".
                    if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameThicknessText))
                    {
                        if (item.Type == PartType.SheetMetal)
                        {
                            thickness = item.Master.SheetMetal.Thickness * 1000;
                            int thicknessInt;
                            if (!int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterialCourant = Resources.ThicknessAbreviationText + (thickness).ToString("0.#").Replace(".", ",");
                            }
                            if (int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterialCourant = Resources.ThicknessAbreviationText + (thickness).ToString("0.#");
                            }
                        }
                        if (item.Type != PartType.SheetMetal)
                        {
                            thickness = item.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                            int thicknessInt;
                            if (!int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterialCourant = Resources.ThicknessAbreviationText + (thickness).ToString("0.#").Replace(".", ",");
                            }
                            if (int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterialCourant = Resources.ThicknessAbreviationText + (thickness).ToString("0.#");
                            }
                        }
                    }
                    if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameNameText))
                    {
                        // Slots 1, 4 and 5 take the name of the folded part behind the unfold
                        // window's flat pattern, while slots 2 and 3 use item.Master.DisplayName.
                        inputMaterialCourant = activeDocument_unfold.Master.FlatPattern.FoldedPart.DisplayName;
                    }
                    // A quantity slot becomes the quantity resource text plus the Qty property
                    // value, or stays empty when the part has no quantity.
                    if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameQtyText))
                    {
                        
                        if (quantité.ToString() != "")
                        {
                            inputMaterialCourant = Resources.QtyText + quantité;
                        }
                        if (quantité.ToString() == "")
                        {
                            inputMaterialCourant = "";
                        }
                    }

                    // The assembly-name slot is left empty when the part's display name equals the
                    // main part's, so a single-part document doesn't repeat its own name.
                    if (Properties.Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameAssemblyNameText))
                    {
                        if (item.Master.DisplayName != myMainPart.DisplayName)
                        {
                            inputMaterialCourant = myMainPart.DisplayName;
                        }
                        if (item.Master.DisplayName == myMainPart.DisplayName)
                        {
                            inputMaterialCourant = "";
                        }
                    }

                    // 2
                    if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameMaterialText))
                    {
                        // Slots 2 to 5 repeat slot 1's logic. Their material lookups read the
                        // active unfolded part's material both for the point check and for the
                        // value.
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                        {
                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains(".") == true)
                            {
                                MessageBox.Show(languageMaterialWithPoint);
                                return;
                            }
                            inputMaterial2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                        }
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                        {
                            inputMaterial2 = "";
                        }
                    }
                    // Same thickness formatting as slot 1. For example, 3 gives the abbreviation
                    // plus "3", and 0.8 gives the abbreviation plus "0,8".
                    if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameThicknessText))
                    {
                        if (item.Type == PartType.SheetMetal)
                        {
                            thickness = item.Master.SheetMetal.Thickness * 1000;
                            int thicknessInt;
                            if (!int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial2 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#").Replace(".", ",");
                            }
                            if (int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial2 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#");
                            }
                        }
                        if (item.Type != PartType.SheetMetal)
                        {
                            thickness = item.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                            int thicknessInt;
                            if (!int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial2 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#").Replace(".", ",");
                            }
                            if (int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial2 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#");
                            }
                        }
                    }
                    // The name slot in position 2 uses the part master's display name.
                    if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameNameText))
                    {
                        inputMaterial2 = item.Master.DisplayName;
                    }
                    if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameQtyText))
                    {                       
                        if (quantité.ToString() != "")
                        {
                            inputMaterial2 = Resources.QtyText + quantité;
                        }
                        if (quantité.ToString() == "")
                        {
                            inputMaterial2 = "";
                        }
                    }

                    if (Properties.Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameAssemblyNameText))
                    {
                        if (item.Master.DisplayName != myMainPart.DisplayName)
                        {
                            inputMaterial2 = myMainPart.DisplayName;
                        }
                        if (item.Master.DisplayName == myMainPart.DisplayName)
                        {
                            inputMaterial2 = "";
                        }
                    }
                    // 3
                    if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameMaterialText))
                    {
                        // Slot 3 material, taken from the active unfolded part. An empty result
                        // happens when that part has no material and is dropped when the name is
                        // joined.
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                        {
                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains(".") == true)
                            {
                                MessageBox.Show(languageMaterialWithPoint);
                                return;
                            }
                            inputMaterial3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                        }
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                        {
                            inputMaterial3 = "";
                        }
                    }
                    if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameThicknessText))
                    {
                        if (item.Type == PartType.SheetMetal)
                        {
                            thickness = item.Master.SheetMetal.Thickness * 1000;
                            int thicknessInt;
                            if (!int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial3 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#").Replace(".", ",");
                            }
                            if (int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial3 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#");
                            }
                        }
                        if (item.Type != PartType.SheetMetal)
                        {
                            thickness = item.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                            int thicknessInt;
                            if (!int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial3 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#").Replace(".", ",");
                            }
                            if (int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial3 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#");
                            }
                        }
                    }
                    // The name slot in position 3 also uses the part master's display name.
                    if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameNameText))
                    {
                        inputMaterial3 = item.Master.DisplayName;
                    }
                    if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameQtyText))
                    {                        
                        if (quantité.ToString() != "")
                        {
                            inputMaterial3 = Resources.QtyText + quantité;
                        }
                        if (quantité.ToString() == "")
                        {
                            inputMaterial3 = "";
                        }
                    }

                    if (Properties.Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameAssemblyNameText))
                    {
                        if (item.Master.DisplayName != myMainPart.DisplayName)
                        {
                            inputMaterial3 = myMainPart.DisplayName;
                        }
                        if (item.Master.DisplayName == myMainPart.DisplayName)
                        {
                            inputMaterial3 = "";
                        }
                    }
                    // 4
                    if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameMaterialText))
                    {
                        // Slot 4 material, same check and source as slots 2 and 3.
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                        {
                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains(".") == true)
                            {
                                MessageBox.Show(languageMaterialWithPoint);
                                return;
                            }
                            inputMaterial4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                        }
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                        {
                            inputMaterial4 = "";
                        }
                    }
                    if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameThicknessText))
                    {
                        if (item.Type == PartType.SheetMetal)
                        {
                            thickness = item.Master.SheetMetal.Thickness * 1000;
                            int thicknessInt;
                            if (!int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial4 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#").Replace(".", ",");
                            }
                            if (int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial4 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#");
                            }
                        }
                        if (item.Type != PartType.SheetMetal)
                        {
                            thickness = item.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                            int thicknessInt;
                            if (!int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial4 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#").Replace(".", ",");
                            }
                            if (int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial4 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#");
                            }
                        }
                    }
                    // The name slot in position 4 is read through the unfold window's flat
                    // pattern.
                    if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameNameText))
                    {
                        inputMaterial4 = activeDocument_unfold.Master.FlatPattern.FoldedPart.DisplayName;
                    }
                    if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameQtyText))
                    {                        
                        if (quantité.ToString() != "")
                        {
                            inputMaterial4 = Resources.QtyText + quantité;
                        }
                        if (quantité.ToString() == "")
                        {
                            inputMaterial4 = "";
                        }
                    }

                    if (Properties.Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameAssemblyNameText))
                    {
                        if (item.Master.DisplayName != myMainPart.DisplayName)
                        {
                            inputMaterial4 = myMainPart.DisplayName;
                        }
                        if (item.Master.DisplayName == myMainPart.DisplayName)
                        {
                            inputMaterial4 = "";
                        }
                    }
                    // 5
                    if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameMaterialText))
                    {
                        // Slot 5 material, same check and source as the other slots.
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                        {
                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains(".") == true)
                            {
                                MessageBox.Show(languageMaterialWithPoint);
                                return;
                            }
                            inputMaterial5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                        }
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                        {
                            inputMaterial5 = "";
                        }
                    }
                    if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameThicknessText))
                    {
                        if (item.Type == PartType.SheetMetal)
                        {
                            thickness = item.Master.SheetMetal.Thickness * 1000;
                            int thicknessInt;
                            if (!int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial5 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#").Replace(".", ",");
                            }
                            if (int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial5 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#");
                            }
                        }
                        if (item.Type != PartType.SheetMetal)
                        {
                            thickness = item.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                            int thicknessInt;
                            if (!int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial5 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#").Replace(".", ",");
                            }
                            if (int.TryParse(thickness.ToString(), out thicknessInt))
                            {
                                inputMaterial5 = Resources.ThicknessAbreviationText + (thickness).ToString("0.#");
                            }
                        }
                    }
                    // The name slot in position 5 is read through the unfold window's flat
                    // pattern, like slot 4.
                    if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameNameText))
                    {
                        inputMaterial5 = activeDocument_unfold.Master.FlatPattern.FoldedPart.DisplayName;
                    }
                    if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameQtyText))
                    {                       
                        if (quantité.ToString() != "")
                        {
                            inputMaterial5 = Resources.QtyText + quantité;
                        }
                        if (quantité.ToString() == "")
                        {
                            inputMaterial5 = "";
                        }
                    }

                    if (Properties.Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameAssemblyNameText))
                    {
                        if (item.Master.DisplayName != myMainPart.DisplayName)
                        {
                            inputMaterial5 = myMainPart.DisplayName;
                        }
                        if (item.Master.DisplayName == myMainPart.DisplayName)
                        {
                            inputMaterial5 = "";
                        }
                    }

                    // Only non-empty slot values are kept, in slot order 1 to 5, so no doubled
                    // separators appear where a slot is empty.
                    var inputMaterial = new List<string>();
                    if (inputMaterialCourant.ToString() != "")
                    {
                        inputMaterial.Add(inputMaterialCourant.ToString());
                    }
                    if (inputMaterial2.ToString() != "")
                    {
                        inputMaterial.Add(inputMaterial2.ToString());
                    }
                    if (inputMaterial3.ToString() != "")
                    {
                        inputMaterial.Add(inputMaterial3.ToString());
                    }
                    if (inputMaterial4.ToString() != "")
                    {
                        inputMaterial.Add(inputMaterial4.ToString());
                    }
                    if (inputMaterial5.ToString() != "")
                    {
                        inputMaterial.Add(inputMaterial5.ToString());
                    }

                    var fichier_separator = Properties.Settings.Default.comboBoxSeparator.ToString();
                    // Joins the kept values with the configured separator. For example, values
                    // "A", "" and "B" with separator "_" give "A_B". If every slot is empty, the
                    // name is an empty string.
                    textFileName = string.Join(fichier_separator, inputMaterial);
                    // The counter goes up before the increment is applied, so the first exported
                    // part is numbered 1.
                    printnumber = printnumber + 1;

                    //recherche de l'option pour rajouter un incrément dans les noms de fichers
                    if (Properties.Settings.Default.checkBoxAddIncrement.Equals(true))
                    {
                        // With increments on, the counter goes in front or behind depending on the
                        // position setting. For example, part 3 named "A_B" becomes "3_A_B" or
                        // "A_B_3".
                        if (Properties.Settings.Default.comboBoxPositionIncrement.Equals(Resources.StartText))      //début
                        {
                            directoryExportDXF = folderPath + "/" + printnumber.ToString()+"_"+textFileName;
                        }
                        if (Properties.Settings.Default.comboBoxPositionIncrement.Equals(Resources.EndText))      //fin
                        {
                            directoryExportDXF = folderPath + "/" + textFileName + "_" + printnumber.ToString();
                        }
                    }
                    // Without increments the path is just the folder and the joined name. Two
                    // parts whose settings give the same name therefore get the same export path.
                    if (Properties.Settings.Default.checkBoxAddIncrement.Equals(false))  //pas d'incrément
                    {
                            directoryExportDXF = folderPath + "/" + textFileName;
                    }   
                        
                     
                    // The last datum plane in the unfolded part's collection is used both as the
                    // viewing plane and as the plane that holds the note.
                    IDatumPlane plane_SM = null;
                    ICollection<IDatumPlane> datumPlaneList = activeDocument_unfold.DatumPlanes;
                    foreach (IDatumPlane datumPlaneSketch in datumPlaneList)
                    {
                        plane_SM = datumPlaneSketch;
                    }
                    // The plane's frame sets the view projection so the flat pattern is seen
                    // square on. ZoomExtents then fits the whole pattern into the view before
                    // export.
                    Frame newframeParam = ((IHasSurfaceShape<Plane>)plane_SM).Shape.Geometry.Frame;
                    Window.ActiveWindow.SetProjection(newframeParam, 0.1);
                    Window.ActiveWindow.ZoomExtents();

                    // Preparing notes above environment
                    if (Properties.Settings.Default.notesUnfold.Equals(true))
                    {
                        // Note text falls back to the localised "material not specified" label
                        // when the active part has no material.
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                        {
                            locationNotesUnfold = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                        }
                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                        {
                            locationNotesUnfold = languageMaterialNotSpecified;
                        }

                        // The name and thickness in the note come from the folded part behind the
                        // flat pattern. Thickness is converted to millimetres and rounded to one
                        // decimal, so 0.0015 m appears as 1.5.
                        var name_part = languagePartNumber + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                        var thickness_part = languageThickness + Math.Round((Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness) * 1000, 1).ToString();
                        var material_part = languageMaterial + locationNotesUnfold;
                        // The three note lines are joined with CRLF so they show as separate lines
                        // on the drawing.
                        var concatNote = name_part + "\r\n" + thickness_part + "\r\n" + material_part;

                        // The note goes on a layer named "Notes". If the layer is missing it is
                        // created in black, otherwise the existing layer is reused. Either way,
                        // one note is placed at the plane origin.
                        Layer layer_name = Window.ActiveWindow.Document.GetLayer("Notes");
                        Layer layerNote = null;
                        if (layer_name == null)
                        {
                            layerNote = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);     //create note with attribute layer for pdf
                            var location = PointUV.Origin;                                                      //origin is the position of the part on the sketch plane
                            // The note is anchored with its origin at the plane's UV origin, on
                            // the datum plane master, with 0.003 as the size argument.
                            Note noteAbove = Note.Create(plane_SM.Master, location, LocationPoint.Origin, 0.003, concatNote);
                            noteAbove.Layer = layerNote;
                        }
                        if (layer_name != null)
                        {
                            layerNote = layer_name;
                            var location = PointUV.Origin;                                                      //origin est la position sur le plan
                            Note noteAbove = Note.Create(plane_SM.Master, location, LocationPoint.Origin, 0.003, concatNote);
                            noteAbove.Layer = layerNote;
                        }
                    }

                    // Exports the active flat-pattern window as a flat DXF. The path has no
                    // extension, and the reopen step below adds ".dxf" when it opens the file.
                    Window.ActiveWindow.Export(WindowExportFormat.DxfFlat, directoryExportDXF);
                    pathName.Add(directoryExportDXF);

                    // Closing the unfold window makes the next loop iteration read
                    // Window.ActiveWindow afresh after its own Window.Create call.
                    Window.ActiveWindow.Close();
                }

            }
            // Optional step: each exported DXF is reopened for layer and colour adjustments. Files
            // are opened in the order they were exported.
            if (Properties.Settings.Default.OuvertureAutoDXF.Equals(true))
            {
                foreach (var item in pathName)
                {
                    // The paths stored during export have no extension, so ".dxf" is appended here
                    // to locate the written file.
                    string itemAdaptedPath = item + ".dxf";

                    // Opening the DXF makes its window the active one, and everything below works
                    // on that window.
                    Document.Open(itemAdaptedPath, null);


                    // Scripting commands run in the current session. They remove empty layers and
                    // make the first datum plane the active sketch plane. Their boolean results
                    // are stored but not checked.
                    ScriptEnvironment environment = ScriptEnvironment.GetOrCreate(false);

                    bool forceDelete = environment.RunCommand("result = Layers.DeleteEmpties()");
                    bool changeActiveDatum = environment.RunCommand("datumToActivate = Selection.Create(GetRootPart().DatumPlanes[0])");
                    bool SketchFeature = environment.RunCommand("result = SketchPlane.ActivateDatum(Selection.Create(GetRootPart().DatumPlanes[0]))");

                    // Back to solid mode after the sketch activation done by the scripts above.
                    Window.ActiveWindow.InteractionMode = InteractionMode.Solid;           // Change to solid modelisation mode

                    //recherche du doc actif
                    Document my_some_Document = Window.ActiveWindow.Document;

                    // The curves on the first datum plane of the opened document are the ones
                    // recoloured below. This assumes the DXF import produced at least one datum
                    // plane.
                    Part Inner_Part = Window.ActiveWindow.Document.MainPart;
                    ICollection<DatumPlane> DatumPlanescol = Inner_Part.DatumPlanes;
                    List<DatumPlane> List1 = new List<DatumPlane>();
                    foreach (DatumPlane data_plane in DatumPlanescol)
                    {
                        List1.Add(data_plane);
                    }
                    ICollection<DesignCurve> DesignCurveS = List1[0].Curves;

                    //récupe des layers existant
                    Layer layercuteblanc = my_some_Document.GetLayer(Resources.LayerNameDefaultText);
                    // Layers are looked up by resource names. Each one may be null when the DXF
                    // has no such layer, and each use below is guarded.
                    Layer layerCote = my_some_Document.GetLayer(Resources.LayerNameDimensionText);
                    Layer layerCotePliage = my_some_Document.GetLayer(Resources.LayerNameCotePliageText);
                    Layer layerbendup = my_some_Document.GetLayer(Resources.LayerNameBendUpText);
                    Layer layerbenddown = my_some_Document.GetLayer(Resources.LayerNameBendDownText);

                    // Clearing the explicit colour on every curve makes each curve follow its
                    // layer colour, so the layer settings below take effect.
                    foreach (DesignCurve data in DesignCurveS)
                    {
                        DesignCurve curve = data;
                        curve.SetColor(null, null);
                    }
                    var Scene = Window.ActiveWindow.Scene;
                    // The cut-layer colour comes from a user setting and is applied to the default
                    // layer when it exists.
                    Color colortoset = (Color)Properties.Settings.Default.CB_color_cutText;
                    if (layercuteblanc != null)
                    {
                        layercuteblanc.SetColor(null, colortoset);
                    }
                    // The bend-up and bend-down layers are made visible when present. The
                    // dimension layers are looked up but not changed here.
                    if (layerbendup != null)
                    {
                        layerbendup.SetVisible(null, true);
                    }
                    if (layerbenddown != null)
                    {
                        layerbenddown.SetVisible(null, true);
                    }
                }
            }
        }
    }
}
