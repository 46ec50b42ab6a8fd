/*
 * Adds a SpaceClaim command that exports the active flat pattern as a DXF file, gated by a
 * LexActivator license or trial check. OnUpdate enables the button only for a flat-pattern part,
 * and with the marking option on only when exactly one item is selected. OnExecute runs in a fixed
 * order: optional marking curves traced from faces coplanar with the selected face, choice of the
 * output folder, optional edge colouring through an external script, a file name built from up to
 * five configured tokens, the export itself, then optionally closing the window and reopening the
 * DXF. The options come from Settings.Default, and the token labels compared against them come
 * from Resources.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Design;
using System.Drawing;
using Windows = System.Windows.Forms;
using System.Globalization;
using System.IO;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Unsupported;
using System.Linq;
using SpaceClaim.AddInLibrary;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule with no state of its own. Each call reads what it needs from the active
    /// window, the user settings and the license library.
    /// </summary>
    internal class DXFUnfoldCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier passed to the base CommandCapsule. Anything that looks the command up by name
        /// must use this exact string.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.DXFUnfold";

        /// <summary>
        /// Passes the command text, the DXF icon and the hint from the project resources to the
        /// base capsule.
        /// </summary>
        public DXFUnfoldCapsule() : base(CommandName, Properties.Resources.DXFUnfoldCommandText, Properties.Resources.DXF, Properties.Resources.DXFUnfoldCommandHint)
        {
        }

        // Disable the command until its state is updated
        protected override void OnInitialize(Command command)
        {
            // Starts disabled so the button cannot be used before OnUpdate has checked the license
            // and the active part.
            command.IsEnabled = false;
        }

        // Enable or disable the command based on the state of the current document
        protected override void OnUpdate(Command command)
        {
            // Read once for the test used when marking is off. The marking branch reads
            // Window.ActiveWindow again instead of using this value.
            var WindowActives = Window.ActiveWindow;
            // Defaults to disabled, so any path that does not set IsEnabled leaves the command
            // off. That includes a failed license check and a caught exception.
            command.IsEnabled = false;

            try
            {
                // Product data and id are set on every update, before the genuineness checks read
                // the license for this product.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                // check if the license or the trial is genuine
                var licenseStatus = LexActivator.IsLicenseGenuine();
                // A status of zero from either call counts as success.
                var licenseTrialk = LexActivator.IsTrialGenuine();

                // The single | evaluates both sides, so both statuses are always fetched. Either a
                // genuine license or a genuine trial is enough to continue.
                if (licenseStatus == 0 | licenseTrialk == 0)
                {
                    // With marking off, a flat pattern in an open window is enough. partType
                    // returns Normal when no window is open, so the flat-pattern test also fails
                    // then.
                    if (Settings.Default.CheckB_marquage.Equals(false))
                    {
                        command.IsEnabled = partType == PartType.FlatPattern && WindowActives != null;

                    }
                    // With marking on, OnExecute reads one selected face, so exactly one selected
                    // item is required here as well.
                    if (Settings.Default.CheckB_marquage.Equals(true))
                    {
                        command.IsEnabled = partType == PartType.FlatPattern && Window.ActiveWindow.ActiveContext.Selection.Count == 1;
                    }

                }
            }
            catch (LexActivatorException ex)
            {
                // A license library error keeps the command disabled instead of letting the
                // exception leave the update.
                command.IsEnabled = false;

            }
        }

        // Execute the command
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Puts the active window in solid interaction mode before any selection or geometry
            // work.
            Window activeWindow = Window.ActiveWindow;
            activeWindow.InteractionMode = InteractionMode.Solid;
            // The current culture picks the language of each message box below. FRA gives French,
            // ITA gives Italian, and any other value gives English.
            CultureInfo ci = CultureInfo.CurrentCulture;
            // This is the document whose layers, custom properties and path are used throughout.
            // It is reassigned only when the DXF is reopened at the end.
            Document project_active_doc = activeWindow.Document;

            //Part de niveau 0
            Part baseRootPart = project_active_doc.MainPart;
            //sous part
            IPart basePart = Window.ActiveWindow.ActiveContext.ActivePart;

            // Reading FlatPattern.FoldedPart assumes the active part is a flat pattern, which
            // OnUpdate requires before enabling the command.
            string nomSW = basePart.Master.FlatPattern.FoldedPart.DisplayName;

            //prefix unfold
            string path = Window.ActiveWindow.Document.Path;
            // name holds the token chosen by the first naming combo, and the nameDXF_Combo
            // variables hold the other four. Any token left empty is dropped from the file name.
            string name = "";
            string Ep = "";
            // pathFolder is the export directory. One of the folder options fills it, then the
            // subfolder options extend it.
            string pathFolder = "";
            string fileName = "";
            var tab = "";


            //DEFINE NAME
            string nameDXF_Combo2 = "";
            string nameDXF_Combo3 = "";
            string nameDXF_Combo4 = "";
            string nameDXF_Combo5 = "";


            //RENOMMAGE AUTO DU FICHIER PAR OPERATEUR LOGIQUE
            #region renomApply

            //IF CHECKBOX MARQUAGE IS CHECK
            if (Settings.Default.CheckB_marquage.Equals(true))
            {

                // Marking curves go on a layer named "marquage". It is created with the configured
                // colour the first time it is needed and reused afterwards.
                Layer layer3 = project_active_doc.GetLayer("marquage");
                if (layer3 == null)
                {
                    layer3 = Layer.Create(project_active_doc, "marquage", global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.LayerColorMarquage);
                }

                // The marking pass sweeps the active part's bodies three times, using face colour
                // as a temporary flag. First black marks faces coplanar with the selected face,
                // then the black faces feed curve creation, then all face colours are cleared.
                IEnumerable<IDesignBody> bodies = basePart.Bodies;

                // The as cast yields null for anything that is not a design face, including an
                // empty selection, and the command then stops.
                IDesignFace idesignFace = Window.ActiveWindow.ActiveContext.SingleSelection as IDesignFace;

                // The selected face must be a planar face with a trimmed surface. Otherwise the
                // command stops here.
                if (idesignFace == null)
                {
                    return;
                }
                // The face's trimmed surface gives access to the geometry underneath it.
                ITrimmedSurface surfaceMarquage = ((IHasTrimmedSurface)idesignFace).Shape;

                // GetGeometry returns null when the surface is not a plane, so only a planar
                // selected face lets the marking pass continue.
                global::SpaceClaim.Api.V22.Geometry.Plane planeMarquage = ((IShape)surfaceMarquage).GetGeometry<global::SpaceClaim.Api.V22.Geometry.Plane>();
                if (planeMarquage == null)
                {
                    return;
                }

                // First sweep: paint black every other planar face that passes the isCooincident
                // test against the selected plane.
                foreach (IDesignBody item in bodies)
                {
                    ICollection<IDesignFace> faces2 = item.Faces;

                    foreach (IDesignFace item2 in faces2)
                    {
                        // The selected face itself is never painted in this sweep.
                        if (idesignFace == item2)
                        {
                            continue;
                        }

                        //compare if surface is declined on same plane

                        if (((ISurfaceShape)((IHasTrimmedSurface)item2).Shape).Geometry.GetType() != typeof(global::SpaceClaim.Api.V22.Geometry.Plane))
                        {
                            // Faces are compared by the runtime type of their geometry, so only
                            // faces whose geometry is exactly a Plane reach the coincidence test.
                            continue;
                        }

                        //exclude color
                        System.Drawing.Color? ExclusionColor = item2.Master.GetColor(null);
                        // Black is the flag colour shared by all three sweeps.
                        System.Drawing.Color ExclusionColor2 = System.Drawing.Color.Black;
                        // The nested conditional skips a face only when it has a colour and that
                        // colour equals black. A face with no colour set is kept. Faces already
                        // black need no repainting.
                        if ((ExclusionColor.HasValue ? ExclusionColor.HasValue ? ExclusionColor.GetValueOrDefault() == ExclusionColor2 : true : false))
                        {
                            continue;
                        }

                        ITrimmedSurface useless = ((IHasTrimmedSurface)item2).Shape;
                        global::SpaceClaim.Api.V22.Geometry.Plane planeuseless = ((IShape)useless).GetGeometry<global::SpaceClaim.Api.V22.Geometry.Plane>();

                        // Faces that pass the test are flagged by setting the colour of their
                        // master to black.
                        if (AddInHelper.isCooincident(planeMarquage, planeuseless))
                        {
                            item2.Master.SetColor(null, System.Drawing.Color.Black);
                        }
                    }
                }

                // Second sweep, body by body: find the largest black face, then turn the edges of
                // the other black faces that pass the coincidence test into marking curves.
                foreach (IDesignBody item in bodies)
                {
                    ICollection<IDesignFace> faces2 = item.Faces;

                    // area starts at zero and a face is picked only when its area is strictly
                    // larger. In a body with no black face, selectedFace stays null and no face is
                    // excluded in the next loop.
                    double area = 0;

                    IDesignFace selectedFace = null;

                    foreach (IDesignFace item2 in faces2)
                    {
                        //exclude color

                        System.Drawing.Color? ExclusionColor = item2.Master.GetColor(null);
                        System.Drawing.Color ExclusionColor2 = System.Drawing.Color.Black;
                        // This filter is the reverse of the first sweep's. A face is kept only
                        // when it has a colour equal to black; faces with no colour or another
                        // colour are skipped.
                        if ((ExclusionColor.HasValue ? ExclusionColor.HasValue ? ExclusionColor.GetValueOrDefault() != ExclusionColor2 : false : true))
                        {
                            continue;
                        }

                        // Example: black faces with areas 20, 5 and 3 leave selectedFace on the
                        // face of area 20. The two smaller faces then become candidates for
                        // curves.
                        double item2Area = ((IHasArea)item2).Area;

                        if (item2Area > area)
                        {
                            selectedFace = item2;
                            area = item2Area;
                        }
                    }

                    foreach (IDesignFace item2 in faces2)
                    {
                        // The largest black face of each body gets no curves; only the other black
                        // faces can.
                        if (selectedFace == item2)
                        {
                            continue;
                        }

                        //exclude color

                        System.Drawing.Color? ExclusionColor = item2.Master.GetColor(null);
                        System.Drawing.Color ExclusionColor2 = System.Drawing.Color.Black;
                        if ((ExclusionColor.HasValue ? ExclusionColor.HasValue ? ExclusionColor.GetValueOrDefault() != ExclusionColor2 : false : true))
                        {
                            continue;
                        }

                        ITrimmedSurface ifaceMarquage = ((IHasTrimmedSurface)item2).Shape;

                        // Faces that were already black before the command ran also pass the
                        // colour filter, so their plane is read and tested here too.
                        global::SpaceClaim.Api.V22.Geometry.Plane planeface = ((IShape)ifaceMarquage).GetGeometry<global::SpaceClaim.Api.V22.Geometry.Plane>();

                        if (AddInHelper.isCooincident(planeMarquage, planeface))
                        {
                            // Every edge of a qualifying face gets its own design curve in the
                            // active part. An edge shared by two qualifying faces therefore yields
                            // two curves.
                            ICollection<IDesignEdge> edges = item2.Edges;

                            foreach (IDesignEdge edge in edges)
                            {

                                IDesignCurve designCurve = DesignCurve.Create(basePart, ((IHasTrimmedCurve)edge).Shape);
                                // Each new curve moves to the marking layer, which keeps it apart
                                // from the part geometry.
                                designCurve.Master.Layer = layer3;
                            }
                        }
                    }

                }

                // Third sweep: clear the colour of every face in every body, removing the black
                // flags. Any colour a face carried before the command is cleared as well.
                foreach (IDesignBody item in bodies)
                {
                    ICollection<IDesignFace> faces2 = item.Faces;
                    foreach (IDesignFace item2 in faces2)
                    {

                        DesignFace df = item2.Master;
                        System.Drawing.Color? nullColor = default(System.Drawing.Color?);
                        // Setting a null colour removes the face's colour override instead of
                        // assigning a colour.
                        df.SetColor(null, nullColor);

                    }
                }

                // Runs the FixExtraEdges.FindAndFix script command in the SpaceClaim scripting
                // environment once the three sweeps are done.
                ScriptEnvironment enviro = ScriptEnvironment.GetOrCreate(false);
                bool resultMarquage = enviro.RunCommand("result = FixExtraEdges.FindAndFix()");
            }


            //CHEMIN DUPLICATION SELON RADIOBUTTON

            // FILENAME
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.radioPathSpaceClaim)
            {
                // Folder option that writes next to the saved document. An unsaved document, shown
                // by an empty path, triggers a message and the Save command.
                if (path == "")
                {
                    if (ci.ThreeLetterWindowsLanguageName == "FRA")
                    {
                        Windows.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                        Command.Execute("Save");
                        // The Save dialog can be cancelled, so the path is read again and an empty
                        // path still stops the command.
                        path = Window.ActiveWindow.Document.Path;
                        if (path == "")
                        {
                            return;
                        }
                    }
                    // Only one of the three language branches can run for a given culture. Each
                    // one ends in the same check of the path.
                    if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
                    {
                        Windows.MessageBox.Show("File must be saved to continue");
                        Command.Execute("Save");
                        path = Window.ActiveWindow.Document.Path;
                        if (path == "")
                        {
                            return;
                        }
                    }
                    if (ci.ThreeLetterWindowsLanguageName == "ITA")
                    {
                        Windows.MessageBox.Show("Il file deve essere salvato per poter continuare");
                        Command.Execute("Save");
                        path = Window.ActiveWindow.Document.Path;
                        if (path == "")
                        {
                            return;
                        }
                    }
                }

                if (path != "")
                {
                    // Example: a document saved as C:\Jobs\Frame.scdoc gives the folder C:\Jobs.
                    pathFolder = System.IO.Path.GetDirectoryName(path);
                }
            }
            //

            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.radioPathStep)
            {

                // In this option a document custom property named "folder" wins when present, and
                // its value is used as it stands. Without that property the document must already
                // be saved; unlike the first option, no Save is offered.
                if (project_active_doc.CustomProperties.ContainsKey("folder"))
                {
                    pathFolder = project_active_doc.CustomProperties["folder"].Value.ToString();
                    // path takes the folder value so that the later name-token check for an empty
                    // path sees this folder and not the document path.
                    path = pathFolder;
                    if (path == "")
                    {
                        return;
                    }

                }
                else
                {
                    // An unsaved document without a "folder" property shows the save message in
                    // the user's language and ends the command.
                    if (path == "")
                    {
                        if (ci.ThreeLetterWindowsLanguageName == "FRA")
                        {
                            Windows.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                            return;
                        }
                        if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
                        {
                            Windows.MessageBox.Show("File must be saved to continue");
                            return;
                        }
                        if (ci.ThreeLetterWindowsLanguageName == "ITA")
                        {
                            Windows.MessageBox.Show("Il file deve essere salvato per poter continuare");
                            return;
                        }
                    }
                    if (path != "")
                    {
                        pathFolder = System.IO.Path.GetDirectoryName(path);
                    }
                }
            }
            //
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.radioPathFolder.Equals(true))
            {
                // The folder typed in the settings text box is used, and path gets the same value.
                // The three folder options are tested in turn, so when several are set the last
                // one that applies decides pathFolder.
                pathFolder = global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.TextBoxPathFolder;
                path = pathFolder;
            }

            //DEFINE FOLDER PATH FOR DXF EXPORT
            if (Settings.Default.SousDossierDXF.Equals(true) && Settings.Default.add_name_assembly.Equals(false))
            {
                // Subfolder options add to whatever folder was chosen. Example: C:\Jobs with
                // SousDossierDXF on and add_name_assembly off gives C:\Jobs\DXF, created if it
                // does not exist.
                pathFolder = pathFolder + "\\DXF";
                if (Directory.Exists(pathFolder) == false)
                {
                    Directory.CreateDirectory(pathFolder);
                }

            }
            if (Settings.Default.SousDossierDXF.Equals(true) && Settings.Default.add_name_assembly.Equals(true))
            {
                // With add_name_assembly on, the subfolder carries the root part name. Example: a
                // root part named Frame gives C:\Jobs\DXF_Frame.
                pathFolder = pathFolder + "\\DXF_" + baseRootPart.DisplayName;
                if (Directory.Exists(pathFolder) == false)
                {
                    Directory.CreateDirectory(pathFolder);
                }
            }
            // This option stacks on the previous ones, so C:\Jobs\DXF_Frame becomes
            // C:\Jobs\DXF_Frame\Frame. Directory.CreateDirectory also creates any missing parent
            // directories.
            if (Settings.Default.folderNomAsmDXF.Equals(true))
            {
                pathFolder = pathFolder + "\\" + baseRootPart.DisplayName;
                if (Directory.Exists(pathFolder) == false)
                {
                    Directory.CreateDirectory(pathFolder);
                }
            }
            //


            //NAME FOR DXF DEPEND ON LANGUAGE
            string mess1;

            string mess2;

            // mess2 is shown when a material name containing a dot would become a file-name token,
            // and the command then stops.
            mess1 = ""; 
            mess2 = ""; 
            // The same culture test as for the save messages chooses the language of these texts.
            if (ci.ThreeLetterWindowsLanguageName == "FRA")
            {
                mess1 = "Matière non renseignée";
                mess2 = "Le nom de la matière contient un . dans son nom de fichier";
            }
            if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
            {
                mess1 = "Material not specifed";
                mess2 = "Material names contains a point. Please modify it";
            }
            if (ci.ThreeLetterWindowsLanguageName == "ITA")
            {
                mess1 = "Materiale non specificato";
                mess2 = "I nomi dei materiali contengono un punto";
            }
            //

            // COOLOCALLOR EDGE CUT
            if(Settings.Default.checkBox_color_cut == true)
            {
                
                // Edge-colour option: the colour chosen in the settings reaches a script through a
                // text file.
                Color CB_color_cutText = Settings.Default.CB_color_cutText;
                
                // Color.Name gives the colour's known name, or its hexadecimal ARGB value when the
                // colour has no name.
                String nameColor = CB_color_cutText.Name;

                var edgescut = basePart.Bodies;

                // Fixed add-in folder. color.txt is written to, and color_edges.scscript read
                // from, its zh-Hans subfolder.
                string MyCommandsCut = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
                string addinName = "SheetWorks_v25r1";
                string cmdAddinFolder = MyCommandsCut + addinName + @"\zh-Hans\";

                // The file is overwritten on each run, before any script call below.
                File.WriteAllText(cmdAddinFolder + "color.txt", nameColor.ToString());

                foreach (IDesignBody item in edgescut)
                {
                    ICollection<IDesignEdge> faces = item.Edges;

                    foreach (IDesignEdge item2 in faces)
                    {
                        // The selection is set to an edge of the body, and the script then runs
                        // with that selection.
                        Window.ActiveWindow.ActiveContext.SingleSelection = item2;
                        PythonRunner.RunPythonFile(System.IO.Path.Combine(cmdAddinFolder, "color_edges.scscript"));
                        // The break ends the inner loop after the first edge, so the script runs
                        // once per body with one edge selected.
                        break;
                    }
                }
            }
            //

            // DEFINE THICKNESS
            double thickness = 0;

            // Ep is filled only when the root part is not itself sheet metal, using the folded
            // part's thickness. Otherwise Ep stays empty.
            if (!(baseRootPart.Type == PartType.SheetMetal))
            {
                // Multiplying by 1000 turns the API's thickness in metres into millimetres.
                thickness = basePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000.0;

                int resultInt;
                // A thickness whose text does not parse as an integer is shown with at most one
                // decimal and a comma. Example: 0.0015 m gives 1.5, possibly with a tiny
                // floating-point tail that "0.#" drops, so "1.5" becomes "1,5". 0.002 m gives 2,
                // which parses and stays "2".
                if (!(int.TryParse(thickness.ToString(), out resultInt)))
                {
                    Ep = thickness.ToString("0.#").Replace(".",",");
                }
                if (int.TryParse(thickness.ToString(), out resultInt))
                {
                    Ep = thickness.ToString("0.#");
                }
            }

            // FOLDED PART
            Part partSW = Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart;
            // The quantity comes from the folded part's "Qty" custom property and stays empty when
            // that property is missing. It feeds the quantity token.
            string partSWQty = "";
            if (partSW.CustomProperties.ContainsKey("Qty"))
            {

                partSWQty = partSW.CustomProperties["Qty"].Value.ToString();

            }

            // RENOM ASSIGNMENT
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameMaterialText))
            {

                // First naming combo, material token: the active part's material name. A name
                // containing a dot aborts the export with mess2, and a part with no material
                // leaves the token empty.
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                {
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                    {
                        Windows.MessageBox.Show(mess2);
                        return;
                    };
                    name = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                };

                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                {
                    name = "";
                }

            };

            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameThicknessText))
            {
                // Thickness token: the root part's own sheet metal thickness when the root is
                // sheet metal, otherwise the folded part's. It uses the Ep formatting with an "Ep"
                // prefix, so 1.5 mm gives "Ep1,5" and 3 mm gives "Ep3".
                if (baseRootPart.Type == PartType.SheetMetal)
                {
                    thickness = baseRootPart.SheetMetal.Thickness * 1000.0;
                    int resultInt;

                    if (!(int.TryParse(thickness.ToString(), out resultInt)))
                    {
                        name = "Ep" + thickness.ToString("0.#").Replace(".", ",");
                    }
                    if (int.TryParse(thickness.ToString(), out resultInt))
                    {
                        name = "Ep" + thickness.ToString("0.#");
                    }

                }

                if (!(baseRootPart.Type == PartType.SheetMetal))
                {
                    thickness = basePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000.0;
                    int resultInt;

                    if (!(int.TryParse(thickness.ToString(), out resultInt)))
                    {
                        name = "Ep" + thickness.ToString("0.#").Replace(".", ",");
                    }
                    if (int.TryParse(thickness.ToString(), out resultInt))
                    {
                        name = "Ep" + thickness.ToString("0.#");
                    }
                }
            }

            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameNameText))
            {
                // Name token: requires a non-empty path. Depending on the folder option, path
                // holds the document path or the chosen folder. An empty path shows the save
                // message and stops.
                if (path == "")
                {
                    if (ci.ThreeLetterWindowsLanguageName == "FRA")
                    {

                        Windows.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                        return;
                    }
                    if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
                    {
                        Windows.MessageBox.Show("File must be saved to continue");
                        return;
                    }
                    if (ci.ThreeLetterWindowsLanguageName == "ITA")
                    {

                        Windows.MessageBox.Show("Il file deve essere salvato per poter continuare");
                        return;
                    }
                }

                if (path != "")
                {
                    // The token is the display name of the folded part behind the flat pattern.
                    name = basePart.Master.FlatPattern.FoldedPart.DisplayName;
                }
            }


            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameQtyText))
            {

                // Quantity token: Resources.QtyText followed by the Qty value. It is empty when
                // the property is missing or empty.
                if (partSWQty.ToString() != "")
                {
                    name = Resources.QtyText + partSWQty;
                }

                if (partSWQty.ToString() == "")
                {
                    name = "";
                }
            }


            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameAssemblyNameText))
            {
                // Assembly token: the root part name, used only when the folded part is not the
                // root itself. The two are compared by display name; otherwise the token is empty.
                if (partSW.DisplayName != baseRootPart.DisplayName)
                {
                    name = baseRootPart.DisplayName;
                }

                if (partSW.DisplayName == baseRootPart.DisplayName)
                {
                    name = "";
                }
            }

            //
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameMaterialText))
            {
                // Second combo: the same material rule writes nameDXF_Combo2. A material name with
                // a dot aborts here too, even if an earlier combo already checked it.
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                {
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                    {
                        Windows.MessageBox.Show(mess2);
                        return;
                    };
                    nameDXF_Combo2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                };
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                {
                    nameDXF_Combo2 = "";
                }

            };

            // Same thickness rule as the first combo, written into nameDXF_Combo2.
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameThicknessText))
            {
                if (baseRootPart.Type == PartType.SheetMetal)
                {
                    thickness = baseRootPart.SheetMetal.Thickness * 1000.0;
                    int resultInt;

                    if (!(int.TryParse(thickness.ToString(), out resultInt)))
                    {
                        nameDXF_Combo2 = "Ep" + thickness.ToString("0.#").Replace(".", ",");
                    }
                    if (int.TryParse(thickness.ToString(), out resultInt))
                    {
                        nameDXF_Combo2 = "Ep" + thickness.ToString("0.#");
                    }

                }

                if (!(baseRootPart.Type == PartType.SheetMetal))
                {
                    thickness = basePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000.0;
                    int resultInt;

                    if (!(int.TryParse(thickness.ToString(), out resultInt)))
                    {
                        nameDXF_Combo2 = "Ep" + thickness.ToString("0.#").Replace(".", ",");
                    }
                    if (int.TryParse(thickness.ToString(), out resultInt))
                    {
                        nameDXF_Combo2 = "Ep" + thickness.ToString("0.#");
                    }
                }
            }

            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameNameText))
            {
                // Same save requirement as for the first combo's name token.
                if (path == "")
                {
                    if (ci.ThreeLetterWindowsLanguageName == "FRA")
                    {

                        Windows.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                        return;
                    }
                    if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
                    {
                        Windows.MessageBox.Show("File must be saved to continue");
                        return;
                    }
                    if (ci.ThreeLetterWindowsLanguageName == "ITA")
                    {

                        Windows.MessageBox.Show("Il file deve essere salvato per poter continuare");
                        return;
                    }
                }

                if (path != "")
                {
                    nameDXF_Combo2 = basePart.Master.FlatPattern.FoldedPart.DisplayName;
                }
            }


            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameQtyText))
            {

                // Same quantity rule, written into nameDXF_Combo2.
                if (partSWQty.ToString() != "")
                {
                    nameDXF_Combo2 = Resources.QtyText + partSWQty;
                }

                if (partSWQty.ToString() == "")
                {
                    nameDXF_Combo2 = "";
                }
            }


            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameAssemblyNameText))
            {
                // Same assembly-name rule, written into nameDXF_Combo2.
                if (partSW.DisplayName != baseRootPart.DisplayName)
                {
                    nameDXF_Combo2 = baseRootPart.DisplayName;
                }

                if (partSW.DisplayName == baseRootPart.DisplayName)
                {
                    nameDXF_Combo2 = "";
                }
            }
            //
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameMaterialText))
            {
                // Third combo: same material rule, written into nameDXF_Combo3.
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                {
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                    {
                        Windows.MessageBox.Show(mess2);
                        return;
                    };
                    nameDXF_Combo3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                };
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                {
                    nameDXF_Combo3 = "";
                }
            };

            // Same thickness rule, written into nameDXF_Combo3.
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameThicknessText))
            {
                if (baseRootPart.Type == PartType.SheetMetal)
                {
                    thickness = baseRootPart.SheetMetal.Thickness * 1000.0;
                    int resultInt;

                    if (!(int.TryParse(thickness.ToString(), out resultInt)))
                    {
                        nameDXF_Combo3 = "Ep" + thickness.ToString("0.#").Replace(".", ",");
                    }
                    if (int.TryParse(thickness.ToString(), out resultInt))
                    {
                        nameDXF_Combo3 = "Ep" + thickness.ToString("0.#");
                    }

                }

                if (!(baseRootPart.Type == PartType.SheetMetal))
                {
                    thickness = basePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000.0;
                    int resultInt;

                    if (!(int.TryParse(thickness.ToString(), out resultInt)))
                    {
                        nameDXF_Combo3 = "Ep" + thickness.ToString("0.#").Replace(".", ",");
                    }
                    if (int.TryParse(thickness.ToString(), out resultInt))
                    {
                        nameDXF_Combo3 = "Ep" + thickness.ToString("0.#");
                    }
                }
            }

            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameNameText))

            {
                // Same save requirement and folded-part name, written into nameDXF_Combo3.
                if (path == "")
                {
                    if (ci.ThreeLetterWindowsLanguageName == "FRA")
                    {

                        Windows.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                        return;
                    }
                    if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
                    {
                        Windows.MessageBox.Show("File must be saved to continue");
                        return;
                    }
                    if (ci.ThreeLetterWindowsLanguageName == "ITA")
                    {

                        Windows.MessageBox.Show("Il file deve essere salvato per poter continuare");
                        return;
                    }
                }

                if (path != "")
                {
                    nameDXF_Combo3 = basePart.Master.FlatPattern.FoldedPart.DisplayName;
                }
            }


            // Same quantity rule, written into nameDXF_Combo3.
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameQtyText))
            {

                if (partSWQty.ToString() != "")
                {
                    nameDXF_Combo3 = Resources.QtyText + partSWQty;
                }

                if (partSWQty.ToString() == "")
                {
                    nameDXF_Combo3 = "";
                }
            }


            // Same assembly-name rule, written into nameDXF_Combo3.
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameAssemblyNameText))
            {
                if (partSW.DisplayName != baseRootPart.DisplayName)
                {
                    nameDXF_Combo3 = baseRootPart.DisplayName;
                }

                if (partSW.DisplayName == baseRootPart.DisplayName)
                {
                    nameDXF_Combo3 = "";
                }
            }
            //
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameMaterialText))
            {
                //test si matière existe
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                {
                    // Fourth combo: same material rule, written into nameDXF_Combo4.
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                    {
                        Windows.MessageBox.Show(mess2);
                        return;
                    };
                    nameDXF_Combo4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                };

                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                {
                    nameDXF_Combo4 = "";
                }
            };


            // Same thickness rule, written into nameDXF_Combo4.
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameThicknessText))
            {
                if (baseRootPart.Type == PartType.SheetMetal)
                {
                    thickness = baseRootPart.SheetMetal.Thickness * 1000.0;
                    int resultInt;

                    if (!(int.TryParse(thickness.ToString(), out resultInt)))
                    {
                        nameDXF_Combo4 = "Ep" + thickness.ToString("0.#").Replace(".", ",");
                    }
                    if (int.TryParse(thickness.ToString(), out resultInt))
                    {
                        nameDXF_Combo4 = "Ep" + thickness.ToString("0.#");
                    }

                }

                if (!(baseRootPart.Type == PartType.SheetMetal))
                {
                    thickness = basePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000.0;
                    int resultInt;

                    if (!(int.TryParse(thickness.ToString(), out resultInt)))
                    {
                        nameDXF_Combo4 = "Ep" + thickness.ToString("0.#").Replace(".", ",");
                    }
                    if (int.TryParse(thickness.ToString(), out resultInt))
                    {
                        nameDXF_Combo4 = "Ep" + thickness.ToString("0.#");
                    }
                }
            }

            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameNameText))

            {
                // Same save requirement and folded-part name, written into nameDXF_Combo4.
                if (path == "")
                {
                    if (ci.ThreeLetterWindowsLanguageName == "FRA")
                    {

                        Windows.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                        return;
                    }
                    if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
                    {
                        Windows.MessageBox.Show("File must be saved to continue");
                        return;
                    }
                    if (ci.ThreeLetterWindowsLanguageName == "ITA")
                    {

                        Windows.MessageBox.Show("Il file deve essere salvato per poter continuare");
                        return;
                    }
                }

                if (path != "")
                {
                    nameDXF_Combo4 = basePart.Master.FlatPattern.FoldedPart.DisplayName;
                }
            }


            // Same quantity rule and assembly-name rule follow, written into nameDXF_Combo4.
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameQtyText))
            {

                if (partSWQty.ToString() != "")
                {
                    nameDXF_Combo4 = Resources.QtyText + partSWQty;
                }

                if (partSWQty.ToString() == "")
                {
                    nameDXF_Combo4 = "";
                }
            }

            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameAssemblyNameText))
            {
                if (partSW.DisplayName != baseRootPart.DisplayName)
                {
                    nameDXF_Combo4 = baseRootPart.DisplayName;
                }

                if (partSW.DisplayName == baseRootPart.DisplayName)
                {
                    nameDXF_Combo4 = "";
                }
            }
            //

            //
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameMaterialText))
            {
                // Fifth combo: same material rule, written into nameDXF_Combo5.
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                {
                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                    {
                        Windows.MessageBox.Show(mess2);
                        return;
                    };
                    nameDXF_Combo5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                };
                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                {
                    nameDXF_Combo5 = "";
                }
            };


            // Same thickness rule, written into nameDXF_Combo5.
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameThicknessText))
            {
                if (baseRootPart.Type == PartType.SheetMetal)
                {
                    thickness = baseRootPart.SheetMetal.Thickness * 1000.0;
                    int resultInt;

                    if (!(int.TryParse(thickness.ToString(), out resultInt)))
                    {
                        nameDXF_Combo5 = "Ep" + thickness.ToString("0.#").Replace(".", ",");
                    }
                    if (int.TryParse(thickness.ToString(), out resultInt))
                    {
                        nameDXF_Combo5 = "Ep" + thickness.ToString("0.#");
                    }

                }

                if (!(baseRootPart.Type == PartType.SheetMetal))
                {
                    thickness = basePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000.0;
                    int resultInt;

                    if (!(int.TryParse(thickness.ToString(), out resultInt)))
                    {

                        nameDXF_Combo5 = "Ep" + thickness.ToString("0.#").Replace(".", ",");
                    }
                    if (int.TryParse(thickness.ToString(), out resultInt))
                    {
                        nameDXF_Combo5 = "Ep" + thickness.ToString("0.#");
                    }

                }
            }

            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameNameText))

            {
                // Same save requirement and folded-part name, written into nameDXF_Combo5.
                if (path == "")
                {
                    if (ci.ThreeLetterWindowsLanguageName == "FRA")
                    {

                        Windows.MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                        return;
                    }
                    if (ci.ThreeLetterWindowsLanguageName != "FRA" && ci.ThreeLetterWindowsLanguageName != "ITA")
                    {
                        Windows.MessageBox.Show("File must be saved to continue");
                        return;
                    }
                    if (ci.ThreeLetterWindowsLanguageName == "ITA")
                    {

                        Windows.MessageBox.Show("Il file deve essere salvato per poter continuare");
                        return;
                    }
                }

                if (path != "")
                {
                    nameDXF_Combo5 = basePart.Master.FlatPattern.FoldedPart.DisplayName;
                }
            }


            // Same quantity rule and assembly-name rule, written into nameDXF_Combo5.
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameQtyText))
            {

                if (partSWQty.ToString() != "")
                {
                    nameDXF_Combo5 = Resources.QtyText + partSWQty;
                }

                if (partSWQty.ToString() == "")
                {
                    nameDXF_Combo5 = "";
                }
            }
            if (global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameAssemblyNameText))
            {
                if (partSW.DisplayName != baseRootPart.DisplayName)
                {
                    nameDXF_Combo5 = baseRootPart.DisplayName;
                }

                if (partSW.DisplayName == baseRootPart.DisplayName)
                {
                    nameDXF_Combo5 = "";
                }
            }

            // Non-empty tokens are collected in combo order, first to fifth, so an empty token
            // never leaves a doubled separator.
            List<String> renamewithcombobox = new List<String>();

            if (name.ToString() != "")
            {
                renamewithcombobox.Add(name.ToString());
            }
            if (nameDXF_Combo2.ToString() != "")
            {
                renamewithcombobox.Add(nameDXF_Combo2.ToString());
            }
            if (nameDXF_Combo3.ToString() != "")
            {
                renamewithcombobox.Add(nameDXF_Combo3.ToString());
            }
            if (nameDXF_Combo4.ToString() != "")
            {
                renamewithcombobox.Add(nameDXF_Combo4.ToString());
            }
            if (nameDXF_Combo5.ToString() != "")
            {
                renamewithcombobox.Add(nameDXF_Combo5.ToString());
            }

            // Example: tokens "S235" and "Ep2" with an empty quantity and separator "_" give
            // "S235_Ep2". When every token is empty, the file name is empty.
            fileName = string.Join(global::SpaceClaim.Api.V22.Examples.Properties.Settings.Default.comboBoxSeparator.ToString(), renamewithcombobox);

            // PathDXF has no extension. ".dxf" is added for the stored custom property and for the
            // reopened file, while the export call gets the bare path.
            string PathDXF = pathFolder + "/" + fileName;


            //STOCK THE PATH IN SW
            if (((Part)Window.ActiveWindow.ActiveContext.ActivePart.Master).CustomProperties.ContainsKey("pathDXF"))
            {
                ((Part)Window.ActiveWindow.ActiveContext.ActivePart.Master).CustomProperties["pathDXF"].Value = PathDXF + ".dxf";

            }
            else
            {
                // The path is stored in a "pathDXF" custom property on the active part's master.
                // It is updated when the property exists and created otherwise.
                CustomPartProperty.Create(Window.ActiveWindow.ActiveContext.ActivePart.Master, "pathDXF", PathDXF + ".dxf");
            }
            //

            // EXPORT THE DXF
            Window.ActiveWindow.Export(WindowExportFormat.Dxf, PathDXF);

            //CHEBOX CLOSE DONE
            if (Settings.Default.close_deplie.Equals(true))
            {
                // The window closes only after the export has been written.
                Window.ActiveWindow.Close();
            }
            //

            // OPEN DXF AUTOMATIC
            if (Settings.Default.OuvertureAutoDXF.Equals(true))
            {

                // The reopened file is the export path with ".dxf" added.
                String DXF_path = PathDXF + ".dxf";
                Document.Open(DXF_path, null);
                // After opening, the document is read from the active window, and the DXF path is
                // stored as a custom property on that document too.
                project_active_doc = Window.ActiveWindow.Document;
                CustomProperty.Create(project_active_doc, "pathDXF", DXF_path);

                ScriptEnvironment env3 = ScriptEnvironment.GetOrCreate(false);
                // Script command strings tidy the opened drawing: delete empty layers, select the
                // root part's first datum plane, then activate a sketch plane on it.
                bool resultunfold = env3.RunCommand("result = Layers.DeleteEmpties()");
                bool result1 = env3.RunCommand("datumToActivate = Selection.Create(GetRootPart().DatumPlanes[0])");
                bool result2 = env3.RunCommand("result = SketchPlane.ActivateDatum(Selection.Create(GetRootPart().DatumPlanes[0]))");

                // Returns to solid interaction mode after the sketch plane activation.
                Window.ActiveWindow.InteractionMode = InteractionMode.Solid;

                Document doc = Window.ActiveWindow.Document;
                Part mP = Window.ActiveWindow.Document.MainPart;


                ICollection<DatumPlane> datumsicoll = mP.DatumPlanes;

                List<DatumPlane> datumstolist = new List<DatumPlane>();

                // The datum planes are copied into a list so the first can be indexed. With no
                // datum plane, that index throws ArgumentOutOfRangeException.
                foreach (DatumPlane item in datumsicoll)
                {
                    datumstolist.Add(item);
                }

                var curves2 = datumstolist[0].Curves;

                // Layers are looked up by their resource names; GetLayer gives null when a layer
                // is absent.
                Layer layVis = doc.GetLayer(Resources.LayerNameDimensionText);
                Layer layVis2 = doc.GetLayer(Resources.LayerNameCotePliageText);
                Layer layVis3 = doc.GetLayer(Resources.LayerNameBendUpText);
                Layer layVis4 = doc.GetLayer(Resources.LayerNameBendDownText);

                // Bend-up and bend-down layers are made visible when they exist in the DXF; a null
                // layer is skipped.
                if (layVis3 != null)
                {
                    layVis3.SetVisible(null, true);
                }
                if (layVis4 != null)
                {
                    layVis4.SetVisible(null, true);
                }

            }

            //
            #endregion
        }


        // Property returns the active part's type
        private static PartType partType
        {
            // Returns the active part's type, or Normal when no window is open, so OnUpdate's
            // flat-pattern test fails without a window.
            get
            {
                Window activeWindow = Window.ActiveWindow;
                if (activeWindow != null)
                    return activeWindow.ActiveContext.ActivePart.Type;
                return PartType.Normal;
            }
        }

    }
}
