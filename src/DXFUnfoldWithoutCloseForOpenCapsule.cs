/*
 * Exports the flat pattern of the active sheet-metal part to a DXF file from a SpaceClaim command
 * button, building the file name and folder from user settings. The command starts disabled. On
 * each update it is enabled only when a LexActivator licence or trial checks out and the active
 * part is a flat pattern, and, when the marking option is on, exactly one item is selected. On
 * execution it may copy the edges of black faces that are coplanar with the selected face onto a
 * 'marquage' layer, and may run a colour script on each body. It then picks the export folder from
 * the document path, a document property or a fixed folder, with optional subfolders. Finally it
 * fills up to five name segments, joins the non-empty ones, stores the path in the part's
 * 'pathDXF' property and exports the window.
 */
#pragma warning disable 1591

using System;
using System.IO;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using System.Collections.Generic;
using Cryptlex;
using SpaceClaim.AddInLibrary;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Unsupported;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose three overrides carry the whole behaviour: OnInitialize disables the
    /// button, OnUpdate re-enables it from the licence and context checks, and OnExecute does the
    /// marking, naming and export in one pass, reading Properties.Settings.Default at click time.
    /// </summary>
    class DXFUnfoldWithoutCloseForOpenCapsule : CommandCapsule
    {
        // The command name is used to identify this command in Application.Run.
        public const string CommandName = "SheetWorks_v25r1.DXFUnfoldWithoutCloseForOpen";

        /// <summary>
        /// Passes the command name, button text, image and hint from the project resources to the
        /// base capsule; nothing else is set up here, so all later state is read from settings and
        /// the active window when the command runs.
        /// </summary>
        public DXFUnfoldWithoutCloseForOpenCapsule()
            : base(
            CommandName,
            Properties.Resources.DXFUnfoldCommandText,
            Properties.Resources.DXFUnfold,
            Properties.Resources.DXFUnfoldCommandHint)
        {
        }

        /// <summary>
        /// Starting disabled means the button cannot be clicked before OnUpdate has run at least
        /// once and evaluated the licence and the active context.
        /// </summary>
        protected override void OnInitialize(Command command)
        {
            //We disable it until the licences has not been checked in OnUpdate.
            command.IsEnabled = false;
        }

        /// <summary>
        /// Recomputes IsEnabled from scratch on every update: it is set to false first and is only
        /// raised inside the licence branch, so a failed licence query, a thrown
        /// LexActivatorException or a wrong context all leave the button disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {

            var win = Window.ActiveWindow;
            command.IsEnabled = false;

            try
            {
                // Product data and product id are set on every update, before the status queries,
                // because LexActivator needs both in place before it can answer the genuineness
                // checks below.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                //check the licence and the trial
                var licence = LexActivator.IsLicenseGenuine();
                // Both statuses are always queried, and the command is allowed if either the
                // licence or the trial reports LA_OK; any other status code leaves the button
                // disabled.
                var trial = LexActivator.IsTrialGenuine();

                //If a licence is genuine, the plugin is always available, wahtever the number of days it has been used
                if (licence == LexStatusCodes.LA_OK | trial == LexStatusCodes.LA_OK)
                {
                    //The partType check has been added because the button was still active even if the active context was not the part it was needed.
                    //For exemple if the user is in the design mode, the button is still active.
                    //Here we add the clause to make sure the user is on the part.

                    //If the user wants to export the DXF only from the part, we check that the active context is a part
                    if (Properties.Settings.Default.CheckB_marquage.Equals(false))
                    {
                        // partType reads the active window again and falls back to PartType.None
                        // when there is none, so with no window or a non-flat-pattern context this
                        // evaluates to false.
                        command.IsEnabled = win != null && partType == PartType.FlatPattern;
                    }

                    //If the user wants to export the DXF from the selected flat face, we also check if only one entity is selected.
                    if (Properties.Settings.Default.CheckB_marquage.Equals(true))
                    {
                        // Requiring exactly one selected item lets OnExecute read SingleSelection
                        // as the reference face for marking; with zero or several selected items
                        // the button stays disabled even on a flat pattern.
                        command.IsEnabled = win != null && Window.ActiveWindow.ActiveContext.Selection.Count == 1 && partType == PartType.FlatPattern;
                    }
                }
            }
            catch(LexActivatorException e)
            {

            }
        }

        /// <summary>
        /// Runs the export in fixed stages: marking, export folder, localised messages, colour
        /// script, thickness and quantity lookup, five name segments, file name assembly, the
        /// pathDXF property and the DXF export. Several stages can return early, and any document
        /// changes made by earlier stages are kept when that happens.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            var win = Window.ActiveWindow;
            // The window is put into solid interaction mode before any selection or face work
            // takes place.
            win.InteractionMode = InteractionMode.Solid;
            var cInfo = System.Globalization.CultureInfo.CurrentCulture;

            Document doc = win.Document;
            Part main_part = doc.MainPart;
            // The active part is the flat pattern shown in the window; most later values are read
            // through its Master.FlatPattern.FoldedPart, the folded sheet-metal part the pattern
            // comes from.
            IPart active_part = Window.ActiveWindow.ActiveContext.ActivePart;
            string DisplayName_part_nameDXF = active_part.Master.FlatPattern.FoldedPart.DisplayName;           

            // Empty when the document has never been saved; this emptiness drives the save prompts
            // in the folder stage and the save checks in the name-segment stage.
            string actual_file_path = Window.ActiveWindow.Document.Path;

            // exportDirectory collects the folder and subfolders, and exportPath becomes that
            // folder plus the joined file name without an extension.
            string exportPath = "";
            string exportDirectory = "";
            string name_file = "";
            string pepname_mat = "";
            string pepname_ep = "";
            string pepname_pep = "";
            string pepname_name = "";

            // The five pepname_* strings hold the five file-name segments in the order they are
            // joined, each filled from one of the five nameDXF_Combo settings.
            string pepname_mat_3 = "";
            string pepname_ep_3 = "";

            #region Marquage

            // The marking stage only runs when CheckB_marquage is on, the same setting that makes
            // OnUpdate require a single selection.
            if (Properties.Settings.Default.CheckB_marquage.Equals(true))
            {

                   
                // The layer is looked up by name first so that repeated exports reuse one
                // 'marquage' layer instead of creating duplicates.
                var layer_marquage = doc.GetLayer("marquage");


                //Create a new layer if there is no layer with the name 'marquage'
                if (layer_marquage == null)
                {
                    // A new layer takes its colour from the LayerColorMarquage setting.
                    layer_marquage = Layer.Create(doc, "marquage", Properties.Settings.Default.LayerColorMarquage);
                }

                // All three face passes below walk this same body collection, so colours set in
                // the first pass are what the second pass looks for.
                var bodies = active_part.Bodies;

                //We select the face that has been selected by the user before launching the plugin
                var face_selected = Window.ActiveWindow.ActiveContext.SingleSelection as IDesignFace;
                // If the selection is not a design face, plane_sel ends up null; every coincidence
                // test below then fails, so no face is blackened and no edge is copied.
                var trimSurface_sel = face_selected != null ? face_selected.Shape : null;
                // GetGeometry<Plane> gives the plane of the selected face, used as the reference
                // height for every coincidence test.
                var plane_sel = trimSurface_sel != null ? trimSurface_sel.GetGeometry<Plane>() : null;


                //For all the flats faces that are not black and that are at the same alltitude than the face selected, we make them black

                foreach (var body in bodies)
                {
                    var faces = body.Faces;

                    foreach (var face in faces)
                    {
                        bool cooincident = false;

                        // The selected face is never recoloured here, so it only counts as black
                        // in the next pass if it was already black.
                        if (face_selected == face)
                        {
                            continue;
                        }

                        // Only faces whose geometry type is exactly Plane are considered; curved
                        // faces are skipped.
                        if (face.Shape.Geometry.GetType() != typeof(Plane))
                        {
                            continue;
                        }

                        // Only the colour set directly on the face master is read; a face with no
                        // such colour returns null.
                        var color = face.Master.GetColor(null);

                        // Faces with no colour of their own are skipped, so only faces that
                        // already carry a non-black colour can be turned black here.
                        if (color == null || color == System.Drawing.Color.Black)
                        {
                            continue;
                        }

                        var trimFace = face.Shape;
                        var plane = trimFace.GetGeometry<Plane>();

                        // A face counts as coincident when AddInHelper.isCooincident reports its
                        // plane against the selected plane; the null check keeps the helper from
                        // being called without a reference plane.
                        cooincident = plane_sel != null && AddInHelper.isCooincident(plane_sel, plane);

                        if(cooincident == true)
                        {
                            // Black is the marker the next pass uses, so after this loop the black
                            // faces are the ones that were black before plus the coloured faces
                            // coplanar with the selection.
                            face.Master.SetColor(null, System.Drawing.Color.Black);
                        }
                    }
                }

                //We find the biggest black face
                foreach (var body in bodies)
                {
                    var faces = body.Faces;

                    // Reset for each body, so every body gets its own largest black face; starting
                    // at 0 with a strict comparison means a face of zero area is never chosen.
                    double area_stock = 0;

                    // Stays null when a body has no black face; the exclusion test in the next
                    // loop then matches no face.
                    IDesignFace face_stock = null;

                    foreach (var face in faces)
                    {
                        // Same colour read as before, but now only faces that are black are kept.
                        var color = face.Master.GetColor(null);

                        if (color == null || color != System.Drawing.Color.Black)
                        {
                            continue;
                        }

                        double face_area = face.Area;

                        // Strictly greater keeps the first face found among faces of equal area.
                        // For example, black faces of 0.02 and 0.005 in one body leave the 0.02
                        // face in face_stock, so only the 0.005 face can have its edges copied.
                        if(face_area > area_stock)
                        {
                            face_stock = face;
                            area_stock = face_area;
                        }
                       
                    }


                    // Second pass over the same body: every black face except the largest is a
                    // candidate for having its edges copied.
                    foreach (var face in faces)
                    {
                        //We do not include the biggest black face we want to export.
                        if (face_stock == face)
                        {
                            continue;
                        }
                        

                        // Non-black faces are skipped, including coplanar faces that had no colour
                        // and were left uncoloured by the first pass.
                        var color = face.Master.GetColor(null);

                        if (color == null || color != System.Drawing.Color.Black)
                        {
                            continue;
                        }

                        var trimFace = face.Shape;
                        // The plane is read without a type check here; black faces reach this
                        // point whether or not they passed the plane test in the first pass.
                        var plane = trimFace.GetGeometry<Plane>();

                        //From all the faces that are black, coincidents to the face_selected and not the biggest, we copy their edges
                        //They should be the flats faces that are having custom text marking on.
                        if (plane_sel != null && AddInHelper.isCooincident(plane_sel, plane))
                        {
                            //from to find edges that are in contact with the text, we will need them to built the layer in the dxf

                            var edges = face.Edges;



                            //we display the edges in a different layer called 'marquage'
                            foreach (var edge in edges)
                            {
                               // Each edge of a qualifying face becomes a new design curve in the
                               // active part, so the outline of the marked faces exists as
                               // separate curves.
                               IDesignCurve curve = DesignCurve.Create(active_part, edge.Shape);
                               // Putting the curves on the 'marquage' layer keeps them apart from
                               // the body geometry, so they can be told apart in the exported DXF.
                               curve.Master.Layer = layer_marquage;
                            }

                        }

                    }
                }

                

                //We reset the color of all the faces
                foreach (var body in bodies)
                {
                    var faces = body.Faces;
                    foreach (var face in faces)
                    {
                        // The colour is cleared on the face master, the same object whose colour
                        // was read and set above.
                        DesignFace designface = face.Master;
                        // Passing null removes the face colour on every face of every body,
                        // including colours that were set before the command ran, not only the
                        // black set by the first pass.
                        designface.SetColor(null, null);                 

                    }
                }


                //For a strange reason, if the Fix Extra Edge command is not executed, the layer does not appear as white on the DXF. So we have to run the command.
                var script = ScriptEnvironment.GetOrCreate(false);
                // The script environment is fetched or created, and FixExtraEdges.FindAndFix is
                // run as a script command after the curves are created and the colours are reset.
                var success = script.RunCommand("result = FixExtraEdges.FindAndFix()");


            }

             #endregion

            #region downloading parameters
            // When the export folder should follow the SpaceClaim document, an unsaved document
            // triggers a localised prompt and a Save attempt.
            if (Properties.Settings.Default.radioPathSpaceClaim)
            {
                //if the path is empty, the file must be saved first.
                if (actual_file_path == "")
                {
                    // The three language tests are mutually exclusive (French, Italian, everything
                    // else), so exactly one message is shown and one Save is attempted.
                    if (cInfo.ThreeLetterWindowsLanguageName == "FRA")
                    {
                        System.Windows.Forms.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                        
                        // After Save the path is read again; if the user cancels, the path is
                        // still empty and the command ends without exporting.
                        Command.Execute("Save");
                        actual_file_path = Window.ActiveWindow.Document.Path;

                        if (actual_file_path == "")
                        {
                            return;
                        }
                    }

                    //For other Windows languages except French and Italien, we will use english.
                    if (cInfo.ThreeLetterWindowsLanguageName != "FRA" & cInfo.ThreeLetterWindowsLanguageName != "ITA")
                    {
                        System.Windows.Forms.MessageBox.Show("File must be saved to continue");

                        Command.Execute("Save");
                        actual_file_path = Window.ActiveWindow.Document.Path;

                        if (actual_file_path == "")
                        {
                            return;
                        }
                    }

                    // Italian branch: same flow as the French and default branches, with the
                    // Italian message.
                    if (cInfo.ThreeLetterWindowsLanguageName == "ITA")
                    {
                        System.Windows.Forms.MessageBox.Show("Il file deve essere salvato per poter continuare");

                        Command.Execute("Save");
                        actual_file_path = Window.ActiveWindow.Document.Path;

                        if (actual_file_path == "")
                        {
                            return;
                        }
                    }
                }
                // Also reached when the document was already saved, so the folder is the
                // document's own directory in both cases.
                if (actual_file_path != "")
                {
                    exportDirectory = System.IO.Path.GetDirectoryName(actual_file_path);
                }
            }
            #endregion
            
            
            #region Destination for DXF file

            //if the user wants to export in the folder stored in the document
            if (Properties.Settings.Default.radioPathStep)
            {
                // With this option, a 'folder' custom property on the document takes priority over
                // the document's location.
                if (doc.CustomProperties.ContainsKey("folder"))
                {
                    // The property value is used as-is as the export folder and is also copied
                    // into actual_file_path, so the later name checks test this folder text rather
                    // than the document path.
                    exportDirectory = doc.CustomProperties["folder"].Value.ToString();
                    actual_file_path = exportDirectory;

                    // An empty 'folder' value ends the command silently, with no message.
                    if (actual_file_path == "")
                    {
                        return;
                    }
                }else
                {
                    //if the path is empty, the file must be saved first.
                    if (actual_file_path == "")
                    {
                        // Without the property, this branch shows the localised message and
                        // returns; unlike the document-path option, no Save is offered.
                        if (cInfo.ThreeLetterWindowsLanguageName == "FRA")
                        {
                            System.Windows.Forms.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                            return;
                        }

                        //For other Windows languages except French and Italien, we will use english.
                        if (cInfo.ThreeLetterWindowsLanguageName != "FRA" & cInfo.ThreeLetterWindowsLanguageName != "ITA")
                        {
                            System.Windows.Forms.MessageBox.Show("File must be saved to continue");
                            return;
                        }

                        if (cInfo.ThreeLetterWindowsLanguageName == "ITA")
                        {
                            System.Windows.Forms.MessageBox.Show("Il file deve essere salvato per poter continuare");
                            return;
                        }
                    }

                    //if the file has been saved, we export it to the file
                    if (actual_file_path != "")
                    {
                        // Falls back to the directory of the saved document when the 'folder'
                        // property is absent.
                        exportDirectory = System.IO.Path.GetDirectoryName(actual_file_path);
                    }
                }
            }

            //if the user wants to export in the folder that is fixed.
            if (Properties.Settings.Default.radioPathFolder.Equals(true))
            {
                // This runs after the other two folder options, so when it is set it overrides
                // whatever folder they chose.
                exportDirectory = Properties.Settings.Default.TextBoxPathFolder;
                // actual_file_path now holds the fixed folder, so a non-empty folder setting
                // satisfies the later 'file must be saved' checks even for an unsaved document.
                actual_file_path = exportDirectory;
            }

            //We create a subfolder named 'DXF' if the checkbox has been selected
            if (Properties.Settings.Default.SousDossierDXF.Equals(true) & Properties.Settings.Default.add_name_assembly.Equals(false))
            {
                // A plain 'DXF' subfolder is used only when the assembly-name variant is off; the
                // two SousDossierDXF branches exclude each other.
                exportDirectory = exportDirectory + "\\" + "DXF";

                if (!Directory.Exists(exportDirectory))
                {
                    Directory.CreateDirectory(exportDirectory);
                }
            }

            //if we want a special folder for each assembly renamed 'DXF_' + name of the assembly. 
            if(Properties.Settings.Default.SousDossierDXF.Equals(true) & Properties.Settings.Default.add_name_assembly.Equals(true))
            {
                    // Example: folder Out and main part Frame give Out\DXF_Frame; the directory is
                    // created when missing.
                    exportDirectory = exportDirectory + "\\" + "DXF_"+ main_part.DisplayName;
                    if (!Directory.Exists(exportDirectory))
                    {
                        Directory.CreateDirectory(exportDirectory);
                    }
            }


            //We create a subfolder named by the assembly if the checkbox has been checked
            if (Properties.Settings.Default.folderNomAsmDXF.Equals(true))
            {
                // Appended after any DXF subfolder. Example: Out with SousDossierDXF on,
                // add_name_assembly off and this option on gives Out\DXF\Frame, and
                // Directory.CreateDirectory creates every missing level.
                exportDirectory = exportDirectory + "\\" + main_part.DisplayName;
                if (!Directory.Exists(exportDirectory))
                {
                    Directory.CreateDirectory(exportDirectory);
                }
            }

            #endregion



            #region Rules for material name start with a point (dll inventor)
            // Message texts chosen by the Windows UI language; the dot message is the one shown
            // when a material name blocks the export.
            var name_material_not_specified = "";
            var name_material_withcaract = "";

            if (cInfo.ThreeLetterWindowsLanguageName == "FRA")
            {
                name_material_not_specified = "Matière non renseignée";
                name_material_withcaract = "Le nom de la matière contient un . dans son nom de fichier";
            }

            // Any language other than French or Italian gets the English texts, so exactly one of
            // the three blocks fills the strings.
            if (cInfo.ThreeLetterWindowsLanguageName != "FRA" & cInfo.ThreeLetterWindowsLanguageName != "ITA")
            {
                name_material_not_specified = "Material not specifed";
                name_material_withcaract = "Material names contains a point. Please modify it";
            }

            if (cInfo.ThreeLetterWindowsLanguageName == "ITA")
            {
                name_material_not_specified = "Materiale non specificato";
                name_material_withcaract = "I nomi dei materiali contengono un punto";
            }
            #endregion

            //We change the color for the cut part if the user wants to and has chosen the color
            #region color cut

            if (Properties.Settings.Default.checkBox_color_cut == true)
            {
                // Name gives the colour's name, or its ARGB hex value for a colour without a known
                // name.
                var color_text = Properties.Settings.Default.CB_color_cutText;
                var color_name = color_text.Name;

                //we find all the bodies that could be cut with the plane
                var all_part_bodies = active_part.Bodies;

                // The colour file and the script run below live in the same fixed folder under
                // ProgramData; File.WriteAllText throws if that folder does not exist.
                string directory_problem_file = "C:\\ProgramData\\SpaceClaim\\AddIns\\SpaceClaimTools\\" + "SheetWorks_v25r1" + "\\zh-Hans\\" ;

                // The file is written once, before the loop, so every script run in the loop finds
                // the same colour name in it.
                File.WriteAllText(directory_problem_file + "color.txt", color_name.ToString());

                // Each body of the active part is handled once.
                foreach (var part_body in all_part_bodies)
                {
                    var edges_part_body = part_body.Edges;

                    foreach (var edge in edges_part_body)
                    {

                        // Selecting one edge of the body sets the context that the script is run
                        // in.
                        Window.ActiveWindow.ActiveContext.SingleSelection = edge;

                        // The script file is taken from the same folder as color.txt.
                        PythonRunner.RunPythonFile(System.IO.Path.Combine(directory_problem_file, "color_edges.scscript"));

                        // Leaving the loop after the first edge means the script runs once per
                        // body, not once per edge.
                        break;
                    }
                }

                
            }

            #endregion


            #region thickness


            #region Retrieve thickness for a part
            // For a main part that is not sheet metal, the thickness comes from the folded part
            // behind the active flat pattern and is scaled by 1000 before it is formatted.
            if (!main_part.Type.Equals(PartType.SheetMetal))
            {
                double thickness_dxf_prereq;

                //Destination to save the DXF
                thickness_dxf_prereq = active_part.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                int valeur_entier;
     
                // A whole scaled value such as 2 prints as "2" and parses as an integer, taking
                // the branch below; a value such as 1.5 fails the parse and takes this branch.
                if (!int.TryParse(thickness_dxf_prereq.ToString(), out valeur_entier))
                {
                    // "0.#" keeps at most one decimal, rounded, and any point becomes a comma; for
                    // example 1.5 becomes "1,5".
                    pepname_ep_3 = (thickness_dxf_prereq).ToString("0.#").Replace(".", ",");
                }
      
                if (int.TryParse(thickness_dxf_prereq.ToString(), out valeur_entier))
                {
                    // Whole values are written without a decimal part; for example 2 becomes "2".
                    pepname_ep_3 = (thickness_dxf_prereq).ToString("0.#");
                }

            }

            #endregion


            #region Retrieve Qty

            // The folded part serves both as the source of the 'Qty' property and as the part
            // whose display name is compared with the main part for the assembly-name segment.
            var activepart_qty = Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart;
            string activepart_qty_s = "";

            // The quantity is read from the property's value as text; a missing property leaves it
            // empty, and an empty quantity produces no segment.
            if (activepart_qty.CustomProperties.ContainsKey("Qty"))
            {
                activepart_qty_s = activepart_qty.CustomProperties["Qty"].Value.ToString();
            }
            #endregion


            #endregion


            #region ... Write DXF name



            #region 1st line
            // Each segment block compares its combo setting with five resource texts (material,
            // thickness, name, quantity, assembly name); if the setting matches none of them, the
            // segment stays empty and is dropped when the name is joined.
            if ((Properties.Settings.Default.nameDXF_Combo1Text).Equals(Properties.Resources.FileNameMaterialText))
            {
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                {

                    // A dot in the material name stops the command after the marking and colour
                    // stages have already changed the document, and before pathDXF is written or
                    // anything is exported.
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                    {
                        MessageBox.Show(name_material_withcaract);
                        return;
                    }

                    // The material comes from the active part's master, not from the folded part.
                    pepname_mat = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                }

                //We add a rule for the case when the material is not specified
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                {
                    pepname_mat = "";
                }
            }

           
            // Thickness segments get an "Ep" prefix; for example a scaled thickness of 1.5 gives
            // "Ep1,5" and 2 gives "Ep2".
            if ((Properties.Settings.Default.nameDXF_Combo1Text).Equals(Properties.Resources.FileNameThicknessText))
            {

                // A sheet-metal main part supplies its own thickness; otherwise the folded part
                // behind the active flat pattern is used.
                if (main_part.Type == PartType.SheetMetal)
                {

                    var thickness = main_part.SheetMetal.Thickness * 1000;
                    int valeur;

                    // Integer test as in the thickness stage: whole values print without decimals,
                    // others get one decimal with a comma.
                    if (!int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_mat = "Ep" + (thickness).ToString("0.#").Replace(".", ",");
                    }

                    if (int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_mat = "Ep" + (thickness).ToString("0.#");
                    }


                }

                // Same formatting, applied to the folded part's thickness.
                if (!main_part.Type.Equals(PartType.SheetMetal))
                {
                    var thickness = active_part.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                    int valeur;

                    if (!int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_mat = "Ep" + (thickness).ToString("0.#").Replace(".", ",");
                    }

                    if (int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_mat = "Ep" + (thickness).ToString("0.#");
                    }

                }

            }


           
            // A name segment needs a non-empty actual_file_path, which by now may be the document
            // path, the 'folder' property or the fixed folder.
            if ((Properties.Settings.Default.nameDXF_Combo1Text).Equals(Properties.Resources.FileNameNameText))
            {

                // When that path is empty, one localised message is shown and the command ends; no
                // Save is attempted here.
                if (actual_file_path == "")
                {
                    if (cInfo.ThreeLetterWindowsLanguageName == "FRA")
                    {
                        System.Windows.Forms.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                        return;
                    }

                    //For other Windows languages except French and Italien, we will use english.
                    if (cInfo.ThreeLetterWindowsLanguageName != "FRA" & cInfo.ThreeLetterWindowsLanguageName != "ITA")
                    {
                        System.Windows.Forms.MessageBox.Show("File must be saved to continue");
                        return;
                    }

                    if (cInfo.ThreeLetterWindowsLanguageName == "ITA")
                    {
                        System.Windows.Forms.MessageBox.Show("Il file deve essere salvato per poter continuare");
                        return;
                    }
                }

                // The segment is the folded part's display name, not the flat pattern's own name.
                if (actual_file_path != "")
                {
                    //if we have not renamed the part, the DXF has the same name as the part
                    pepname_mat = active_part.Master.FlatPattern.FoldedPart.DisplayName;
                }
            }

           

            // QtyText from the resources is placed before the quantity; with no quantity the
            // segment is left empty.
            if ((Properties.Settings.Default.nameDXF_Combo1Text).Equals(Properties.Resources.FileNameQtyText))
            {
                if (activepart_qty_s.ToString() != "")
                {
                    // For example, a 'Qty' value of 4 gives QtyText followed by 4 as one segment.
                    pepname_mat = Properties.Resources.QtyText + activepart_qty_s;
                }
                //We add a rule for the case when the quantity is not specified
                if (activepart_qty_s.ToString() == "")
                {
                    pepname_mat = "";
                }
            }


            


            // The assembly segment is the main part's display name, except when it matches the
            // folded part's name.
            if ((Properties.Settings.Default.nameDXF_Combo1Text).Equals(Properties.Resources.FileNameAssemblyNameText))
            {
                // Names are compared as text, so a folded part whose display name matches the main
                // part's also yields an empty segment.
                if ( activepart_qty.DisplayName != main_part.DisplayName)
                {
                    pepname_mat = main_part.DisplayName;
                }

                //We add a rule for the case when the part is the main part itself
                if (activepart_qty.DisplayName == main_part.DisplayName)
                {
                    pepname_mat = "";
                }
            }
            #endregion



            #region 2nd line
            // Second segment, filled into pepname_ep with the same five rules as the first,
            // including the dot check that ends the command.
            if ((Properties.Settings.Default.nameDXF_Combo2Text).Equals(Properties.Resources.FileNameMaterialText))
            {
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                {

                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                    {
                        MessageBox.Show(name_material_withcaract);
                        return;
                    }

                    pepname_ep = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                }

                //We add a rule for the case when the material is not specified
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                {
                    pepname_ep = "";
                }
            }


            // Thickness for the second segment uses the same source choice and "Ep" formatting as
            // the first.
            if ((Properties.Settings.Default.nameDXF_Combo2Text).Equals(Properties.Resources.FileNameThicknessText))
            {

                if (main_part.Type == PartType.SheetMetal)
                {
                    var thickness = main_part.SheetMetal.Thickness * 1000;
                    int valeur;

                    if (!int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_ep = "Ep" + (thickness).ToString("0.#").Replace(".", ",");
                    }

                    if (int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_ep = "Ep" + (thickness).ToString("0.#");
                    }

                }

                if (!main_part.Type.Equals(PartType.SheetMetal))
                {
                    var thickness = active_part.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                    int valeur;

                    if (!int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_ep = "Ep" + (thickness).ToString("0.#").Replace(".", ",");
                    }

                    if (int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_ep = "Ep" + (thickness).ToString("0.#");
                    }
                }
            }


            // The second segment applies the same save check before using the folded part's
            // display name.
            if ((Properties.Settings.Default.nameDXF_Combo2Text).Equals(Properties.Resources.FileNameNameText))
            {

                if (actual_file_path == "")
                {
                    if (cInfo.ThreeLetterWindowsLanguageName == "FRA")
                    {
                        System.Windows.Forms.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                        return;
                    }

                    //For other Windows languages except French and Italien, we will use english.
                    if (cInfo.ThreeLetterWindowsLanguageName != "FRA" & cInfo.ThreeLetterWindowsLanguageName != "ITA")
                    {
                        System.Windows.Forms.MessageBox.Show("File must be saved to continue");
                        return;
                    }

                    if (cInfo.ThreeLetterWindowsLanguageName == "ITA")
                    {
                        System.Windows.Forms.MessageBox.Show("Il file deve essere salvato per poter continuare");
                        return;
                    }
                }

                if (actual_file_path != "")
                {
                    pepname_ep = active_part.Master.FlatPattern.FoldedPart.DisplayName;
                }
            }


            // Quantity for the second segment, with the same QtyText prefix and empty fallback.
            if ((Properties.Settings.Default.nameDXF_Combo2Text).Equals(Properties.Resources.FileNameQtyText))
            {
                if (activepart_qty_s.ToString() != "")
                {
                    pepname_ep = Properties.Resources.QtyText + activepart_qty_s;
                }
                //We add a rule for the case when the quantity is not specified
                if (activepart_qty_s.ToString() == "")
                {
                    pepname_ep = "";
                }
            }


           
            // Assembly name for the second segment, empty when the names match.
            if ((Properties.Settings.Default.nameDXF_Combo2Text).Equals(Properties.Resources.FileNameAssemblyNameText))
            {
                if (activepart_qty.DisplayName != main_part.DisplayName)
                {
                    pepname_ep = main_part.DisplayName;
                }

                //We add a rule for the case when the part is the main part itself
                if (activepart_qty.DisplayName == main_part.DisplayName)
                {
                    pepname_ep = "";
                }
            }
            #endregion



            #region 3rd line
            // Third segment, filled into pepname_pep with the same five rules.
            if ((Properties.Settings.Default.nameDXF_Combo3Text).Equals(Properties.Resources.FileNameMaterialText))
            {
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                {

                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                    {
                        MessageBox.Show(name_material_withcaract);
                        return;
                    }

                    pepname_pep = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                }

                //We add a rule for the case when the material is not specified
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                {
                    pepname_pep = "";
                }
            }


            if ((Properties.Settings.Default.nameDXF_Combo3Text).Equals(Properties.Resources.FileNameThicknessText))
            {

                if (main_part.Type == PartType.SheetMetal)
                {
                    var thickness = main_part.SheetMetal.Thickness * 1000;
                    int valeur;

                    if (!int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_pep = "Ep" + (thickness).ToString("0.#").Replace(".", ",");
                    }

                    if (int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_pep = "Ep" + (thickness).ToString("0.#");
                    }


                }

                if (!main_part.Type.Equals(PartType.SheetMetal))
                {
                    var thickness = active_part.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                    int valeur;

                    if (!int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_pep = "Ep" + (thickness).ToString("0.#").Replace(".", ",");
                    }

                    if (int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_pep = "Ep" + (thickness).ToString("0.#");
                    }
                }

            }



            if ((Properties.Settings.Default.nameDXF_Combo3Text).Equals(Properties.Resources.FileNameNameText))
            {

                if (actual_file_path == "")
                {
                    if (cInfo.ThreeLetterWindowsLanguageName == "FRA")
                    {
                        System.Windows.Forms.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                        return;
                    }

                    //For other Windows languages except French and Italien, we will use english.
                    if (cInfo.ThreeLetterWindowsLanguageName != "FRA" & cInfo.ThreeLetterWindowsLanguageName != "ITA")
                    {
                        System.Windows.Forms.MessageBox.Show("File must be saved to continue");
                        return;
                    }

                    if (cInfo.ThreeLetterWindowsLanguageName == "ITA")
                    {
                        System.Windows.Forms.MessageBox.Show("Il file deve essere salvato per poter continuare");
                        return;
                    }
                }


                if (actual_file_path != "")
                {
                    pepname_pep = active_part.Master.FlatPattern.FoldedPart.DisplayName;
                }

            }


            if ((Properties.Settings.Default.nameDXF_Combo3Text).Equals(Properties.Resources.FileNameQtyText))
            {
                if (activepart_qty_s.ToString() != "")
                {
                    pepname_pep = Properties.Resources.QtyText + activepart_qty_s;
                }
                //We add a rule for the case when the quantity is not specified
                if (activepart_qty_s.ToString() == "")
                {
                    pepname_pep = "";
                }
            }


            if ((Properties.Settings.Default.nameDXF_Combo3Text).Equals(Properties.Resources.FileNameAssemblyNameText))
            {
                if (activepart_qty.DisplayName != main_part.DisplayName)
                {
                    pepname_pep = main_part.DisplayName;
                }

                //We add a rule for the case when the part is the main part itself
                if (activepart_qty.DisplayName == main_part.DisplayName)
                {
                    pepname_pep = "";
                }
            }
            #endregion



            #region 4th line
            // Fourth segment, filled into pepname_name with the same five rules.
            if ((Properties.Settings.Default.nameDXF_Combo4Text).Equals(Properties.Resources.FileNameMaterialText))
            {
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                {

                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                    {
                        MessageBox.Show(name_material_withcaract);
                        return;
                    }

                    pepname_name = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                }

                //We add a rule for the case when the material is not specified
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                {
                    pepname_name = "";
                }
            }


            if ((Properties.Settings.Default.nameDXF_Combo4Text).Equals(Properties.Resources.FileNameThicknessText))
            {

                if (main_part.Type == PartType.SheetMetal)
                {
                    var thickness = main_part.SheetMetal.Thickness * 1000;
                    int valeur;

                    if (!int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_name = "Ep" + (thickness).ToString("0.#").Replace(".", ",");
                    }

                    if (int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_name = "Ep" + (thickness).ToString("0.#");
                    }
                }

                if (!main_part.Type.Equals(PartType.SheetMetal))
                {
                    var thickness = active_part.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                    int valeur;

                    if (!int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_name = "Ep" + (thickness).ToString("0.#").Replace(".", ",");
                    }

                    if (int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_name = "Ep" + (thickness).ToString("0.#");
                    }
                }

            }


         

            if ((Properties.Settings.Default.nameDXF_Combo4Text).Equals(Properties.Resources.FileNameNameText))
            {

                if (actual_file_path == "")
                {
                    if (cInfo.ThreeLetterWindowsLanguageName == "FRA")
                    {
                        System.Windows.Forms.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                        return;
                    }

                    //For other Windows languages except French and Italien, we will use english.
                    if (cInfo.ThreeLetterWindowsLanguageName != "FRA" & cInfo.ThreeLetterWindowsLanguageName != "ITA")
                    {
                        System.Windows.Forms.MessageBox.Show("File must be saved to continue");
                        return;
                    }

                    if (cInfo.ThreeLetterWindowsLanguageName == "ITA")
                    {
                        System.Windows.Forms.MessageBox.Show("Il file deve essere salvato per poter continuare");
                        return;
                    }
                }


                if (actual_file_path != "")
                {
                    pepname_name = active_part.Master.FlatPattern.FoldedPart.DisplayName;
                }

            }


            if ((Properties.Settings.Default.nameDXF_Combo4Text).Equals(Properties.Resources.FileNameQtyText))
            {
                if (activepart_qty_s.ToString() != "")
                {
                    pepname_name = Properties.Resources.QtyText + activepart_qty_s;
                }
                //We add a rule for the case when the quantity is not specified
                if (activepart_qty_s.ToString() == "")
                {
                    pepname_name = "";
                }
            }


            if ((Properties.Settings.Default.nameDXF_Combo4Text).Equals(Properties.Resources.FileNameAssemblyNameText))
            {
                if (activepart_qty.DisplayName != main_part.DisplayName)
                {
                    pepname_name = main_part.DisplayName;
                }

                //We add a rule for the case when the part is the main part itself
                if (activepart_qty.DisplayName == main_part.DisplayName)
                {
                    pepname_name = "";
                }
            }
            #endregion



            #region 5th line
            // Fifth segment, filled into pepname_mat_3 with the same five rules.
            if ((Properties.Settings.Default.nameDXF_Combo5Text).Equals(Properties.Resources.FileNameMaterialText))
            {
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                {

                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                    {
                        MessageBox.Show(name_material_withcaract);
                        return;
                    }

                    pepname_mat_3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                }

                //We add a rule for the case when the material is not specified
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                {
                    pepname_mat_3 = "";
                }
            }


            if ((Properties.Settings.Default.nameDXF_Combo5Text).Equals(Properties.Resources.FileNameThicknessText))
            {

                if (main_part.Type == PartType.SheetMetal)
                {
                    var thickness = main_part.SheetMetal.Thickness * 1000;
                    int valeur;

                    if (!int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_mat_3 = "Ep" + (thickness).ToString("0.#").Replace(".", ",");
                    }

                    if (int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_mat_3 = "Ep" + (thickness).ToString("0.#");
                    }
                }

                if (!main_part.Type.Equals(PartType.SheetMetal))
                {
                    var thickness = active_part.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                    int valeur;

                    if (!int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_mat_3 = "Ep" + (thickness).ToString("0.#").Replace(".", ",");
                    }

                    if (int.TryParse(thickness.ToString(), out valeur))
                    {
                        pepname_mat_3 = "Ep" + (thickness).ToString("0.#");
                    }
                }

            }



         
            if ((Properties.Settings.Default.nameDXF_Combo5Text).Equals(Properties.Resources.FileNameNameText))
            {

                if (actual_file_path == "")
                {
                    if (cInfo.ThreeLetterWindowsLanguageName == "FRA")
                    {
                        System.Windows.Forms.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                        return;
                    }

                    //For other Windows languages except French and Italien, we will use english.
                    if (cInfo.ThreeLetterWindowsLanguageName != "FRA" & cInfo.ThreeLetterWindowsLanguageName != "ITA")
                    {
                        System.Windows.Forms.MessageBox.Show("File must be saved to continue");
                        return;
                    }

                    if (cInfo.ThreeLetterWindowsLanguageName == "ITA")
                    {
                        System.Windows.Forms.MessageBox.Show("Il file deve essere salvato per poter continuare");
                        return;
                    }
                }


                if (actual_file_path != "")
                {
                    pepname_mat_3 = active_part.Master.FlatPattern.FoldedPart.DisplayName;
                }

            }


            if ((Properties.Settings.Default.nameDXF_Combo5Text).Equals(Properties.Resources.FileNameQtyText))
            {
                if (activepart_qty_s.ToString() != "")
                {
                    pepname_mat_3 = Properties.Resources.QtyText + activepart_qty_s;
                }
                //We add a rule for the case when the quantity is not specified
                if (activepart_qty_s.ToString() == "")
                {
                    pepname_mat_3 = "";
                }
            }


            if ((Properties.Settings.Default.nameDXF_Combo5Text).Equals(Properties.Resources.FileNameAssemblyNameText))
            {
                if (activepart_qty.DisplayName != main_part.DisplayName)
                {
                    pepname_mat_3 = main_part.DisplayName;
                }

                //We add a rule for the case when the part is the main part itself
                if (activepart_qty.DisplayName == main_part.DisplayName)
                {
                    pepname_mat_3 = "";
                }
            }
            #endregion




            #region Creating path
            // Segments are added in a fixed order, first to fifth combo, whatever content each one
            // holds.
            List<string> valeurs = new List<string>();
            // Empty segments are left out, so the separator never appears twice in a row or at
            // either end.
            if (pepname_mat.ToString() != "")
            {
                valeurs.Add(pepname_mat.ToString());
            }

            if (pepname_ep.ToString() != "")
            {
                valeurs.Add(pepname_ep.ToString());
            }

            if (pepname_pep.ToString() != "")
            {
                valeurs.Add(pepname_pep.ToString());
            }

            if (pepname_name.ToString() != "")
            {
                valeurs.Add(pepname_name.ToString());
            }

            if (pepname_mat_3.ToString() != "")
            {
                valeurs.Add(pepname_mat_3.ToString());
            }

           

            // Example: segments "S235", "", "Ep2", "" and "Plate" with separator "_" give
            // "S235_Ep2_Plate"; when all five are empty the name is an empty string.
            name_file = String.Join(Properties.Settings.Default.comboBoxSeparator.ToString(), valeurs);

            // The path has no extension; the folder part uses backslashes and the name is attached
            // with a forward slash, both of which Windows accepts as separators.
            exportPath = exportDirectory + "/" + name_file;

            #endregion

            #endregion

            //We store the flat pattern path in a custom property so that external macros can find the DXF
            if (active_part.Master.CustomProperties.ContainsKey("pathDXF"))
            {
                // An existing property is overwritten, so it always holds the path of the latest
                // export of this part, with ".dxf" appended.
                active_part.Master.CustomProperties["pathDXF"].Value = exportPath + ".dxf";
            }
            else
            {
                // Created on the active part's master, the same object whose property is updated
                // in the other branch.
                CustomPartProperty.Create(active_part.Master, "pathDXF", exportPath + ".dxf");
            }


            //The DXF is exported.
            win.Export(WindowExportFormat.Dxf, exportPath);
        }

        
        /// <summary>
        /// Static so that OnUpdate can read it without an instance; it queries the active window on
        /// every read.
        /// </summary>
        static PartType partType
        {
            get
            {
                Window win = Window.ActiveWindow;
                // The type of the active part in the active context, such as FlatPattern when a
                // flat pattern is open; PartType.None when no window is open.
                if (win != null) return win.ActiveContext.ActivePart.Type;
                else return PartType.None;
            }
        }
        
    }

}
