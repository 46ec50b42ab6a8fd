/*
 * Adds a ribbon command that writes the flat patterns of the active document's parts to DXF files
 * in a folder chosen from the add-in settings. OnUpdate enables the command only when a window is
 * open and the license or trial check succeeds. OnExecute picks localized messages and builds the
 * destination folder. It then walks every part under the main part, using a "done" custom property
 * on each master so a shared master is handled once. Parts of normal type are converted to sheet
 * metal and unfolded from a blue face or the largest face. Each resulting part is opened in its
 * own window, optionally annotated, exported and closed, and the exported files can then be
 * reopened and restyled.
 */
#region Using directives

using System;
using System.IO;
using System.Drawing;
using System.Globalization;
using System.Collections.Generic;
using System.Linq;

using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;

using System.Windows.Forms;

using SpaceClaim.Api.V22.Examples.Properties;

using SpaceClaim.Api.V22.Unsupported;
using Cryptlex;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Creates dxf files of unfolding and copy them in the right folder
    /// </summary>
    internal class DXFAutoCapsule : CommandCapsule
    {
        /// <summary>
        /// The static command name is used to create a URI 
        /// for the command that is unique to this add-in.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.DXFAuto";

        /// <summary>
        /// Create an instance of the command capsule and initialize it.
        /// </summary>
        public DXFAutoCapsule()
            : base(CommandName, "Auto",
              Resources.DXFAuto, Resources.DXFLayerHint)
        {
        }

        /// <summary>
        /// Called the first time a command is initialized.
        /// </summary>
        /// <param name="command">
        /// The command instance to initialize. The command
        /// can be updated to customize it for the application.
        /// </param>
        protected override void OnInitialize(Command command)
        {
            // The command starts disabled and stays so until OnUpdate has run its license check.
            command.IsEnabled = false;
        }

        /// <summary>
        /// Called after the OnExecute method succeeds. 
        /// </summary>
        /// <param name="command">
        /// The command instance.
        /// </param>
        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // The command is disabled first, so a failed check or a thrown LexActivatorException
            // leaves the button off.
            command.IsEnabled = false;
            try
            {
                // Product data and product id are set on every update, before the two status
                // queries that depend on them.
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int isLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int istrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();

                // A return value of 0 from either call counts as success, so a genuine license or
                // a genuine trial is enough. Even then, the command is enabled only while a window
                // is active.
                if (isLicenseGenuine == 0 | istrialGenuine == 0)
                {
                    command.IsEnabled = (window != null);
                }
            }
            catch (LexActivatorException)
            {
            }
        }

        /// <summary>
        /// Called when the command is executed.
        /// Add your customized command logic here.
        /// </summary>
        /// <param name="command">
        /// The command instance.
        /// </param>
        /// <param name="context">
        /// Context information for the command execution.
        /// </param>
        /// <param name="buttonRect">
        /// The rectangle for the ribbon button that executed
        /// the command. Use this to customize where your
        /// tool shows up.
        /// </param>
        protected override void OnExecute(Command command, ExecutionContext context,
            Rectangle buttonRect)
        {
           
            // No null check is made here, because OnUpdate enables the command only when an active
            // window exists.
            Window window = Window.ActiveWindow;
            
            window.InteractionMode = InteractionMode.Solid;

            Document doc = window.Document;
            Part component = doc.MainPart;


            CultureInfo ci = CultureInfo.CurrentCulture;
            string messageSaveFile = "";
            string messageTolerie = "";
            string materialUnknown = "";
            string messageEpaisseur = "";
            string messageMatiere = "";
            string messageNom = "";
            string messageMatierePoint = "";
            // The three blocks are mutually exclusive and cover every culture: FRA gives French,
            // ITA gives Italian and any other language gives English.
            if (ci.ThreeLetterWindowsLanguageName == "FRA")
            {
                messageSaveFile = "Le fichier doit être sauvegardé afin de continuer.";
                messageTolerie = "Le fichier doit être en tôle.";
                materialUnknown = "Matière non renseignée";
                messageEpaisseur = "Epaisseur : ";
                messageMatiere = "Matière : ";
                messageNom = "Nom : ";
                messageMatierePoint = "Le nom de la matière contient un . dans son nom de fichier";
            }
            if (ci.ThreeLetterWindowsLanguageName != "FRA" & ci.ThreeLetterWindowsLanguageName != "ITA")
            {
                messageSaveFile = "File must be saved to continue";
                messageTolerie = "File must be sheetmetal.";
                materialUnknown = "Material not specifed";
                messageEpaisseur = "Thickness: ";
                messageMatiere = "Material: ";
                messageNom = "Name: ";
                messageMatierePoint = "Material names contains a point. Please modify it";
            }
            if (ci.ThreeLetterWindowsLanguageName == "ITA")
            {
                messageSaveFile = "Il file deve essere salvato per poter continuare";
                messageTolerie = "Il file deve essere di lamiera";
                materialUnknown = "Materiale non specificato";
                messageEpaisseur = "Spessore: ";
                messageMatiere = "Materiale: ";
                messageNom = "Nome: ";
                messageMatierePoint = "I nomi dei materiali contengono un punto";
            }

            // An empty Path is treated as an unsaved document, and each path option below that
            // needs the document's folder first asks the user to save.
            string directory = SpaceClaim.Api.V22.Window.ActiveWindow.Document.Path;
            string destination = "";
            string nomCompletDXF = "";
            string mystrMatiere = "";
            //Path de la pièce
            if (Settings.Default.radioPathSpaceClaim.Equals(true))
            {
                // The user is told to save and the Save command is run. If the path is still empty
                // afterwards, for example when the save is cancelled, execution stops without
                // exporting anything.
                if (directory == "")
                {
                    System.Windows.Forms.MessageBox.Show(messageSaveFile);
                    SpaceClaim.Api.V22.Command.Execute("Save");
                    directory = SpaceClaim.Api.V22.Window.ActiveWindow.Document.Path;
                    if (directory == "")
                    { return; }
                }
                if (directory != "")
                {
                    // Only the folder is kept, so a document at C:\Parts\Frame.scdoc gives
                    // C:\Parts as the destination.
                    destination = System.IO.Path.GetDirectoryName(directory);
                }
            }

            //Path à partir de Step
            if (Settings.Default.radioPathStep.Equals(true))
            {
                // A "folder" custom property on the document takes precedence. Without one, this
                // option falls back to the document's own folder, like the first option.
                if (doc.CustomProperties.ContainsKey("folder"))
                {
                    destination = doc.CustomProperties["folder"].Value.ToString();
                }
                else
                {
                    if (directory == "")
                    {
                        System.Windows.Forms.MessageBox.Show(messageSaveFile);
                        SpaceClaim.Api.V22.Command.Execute("Save");
                        directory = SpaceClaim.Api.V22.Window.ActiveWindow.Document.Path;
                        if (directory == "")
                        { return; }
                    }
                    if (directory != "")
                    {
                        destination = System.IO.Path.GetDirectoryName(directory);
                    }
                }
            }

            //Path défini à l'avance
            if (Settings.Default.radioPathFolder.Equals(true))
            {
                // The three path settings are checked separately in this order, so if more than
                // one is true the last one wins. If none is true, destination stays empty.
                destination = Settings.Default.TextBoxPathFolder;
            }


            //Sous dossier DXF            
            if (Settings.Default.SousDossierDXF.Equals(true) & Settings.Default.add_name_assembly.Equals(false))
            {
                // With destination C:\Parts, files go to C:\Parts\DXF, and the folder is created
                // if it is missing.
                destination = destination + "\\DXF";
                if (!Directory.Exists(destination))
                {
                    Directory.CreateDirectory(destination);
                }
            }

            if (Settings.Default.SousDossierDXF.Equals(true) & Settings.Default.add_name_assembly.Equals(true))
            {
                // With a main part displayed as Frame, C:\Parts becomes C:\Parts\DXF_Frame.
                destination = destination + "\\DXF_" + component.DisplayName;
                if (!Directory.Exists(destination))
                {
                    Directory.CreateDirectory(destination);
                }
            }

            // Sous dossier avec le nom de l'assemblage
            if (Settings.Default.folderNomAsmDXF.Equals(true))
            {
                // This runs after the DXF subfolder step, so with both settings on, the folders
                // nest as C:\Parts\DXF_Frame\Frame.
                destination = destination + "\\" + component.DisplayName;
                if (!Directory.Exists(destination))
                {
                    Directory.CreateDirectory(destination);
                }
            }



            // These are occurrences, so one master can appear several times. The "done" property
            // on the master is what keeps it from being processed twice.
            ICollection<IPart> partDescendants = component.GetDescendants<IPart>();
            ICollection<IComponent> compDescendants = component.GetDescendants<IComponent>();
            ICollection<Component> compMasterDescendants = component.Components;
            // "done" marks the masters exported in this run: marks left by an earlier run or by
            // the quantity commands are cleared first.
            foreach (IPart p in partDescendants)
            {
                if (p.Master.CustomProperties.ContainsKey("done"))
                {
                    p.Master.CustomProperties["done"].Delete();
                }
            }
            // These modal message boxes report the collection counts, and each must be dismissed
            // before execution continues.
            System.Windows.Forms.MessageBox.Show("nb part :" + partDescendants.Count.ToString());
            System.Windows.Forms.MessageBox.Show("nb comp :" + compDescendants.Count.ToString());
            System.Windows.Forms.MessageBox.Show("nb compMaster :" + compMasterDescendants.Count.ToString());

            // clmDxfFiles collects export paths without an extension for the reopening step at the
            // end. clmPartName records every name seen so far for the duplicate check.
            List<string> clmDxfFiles = new List<string>();
            List<string> clmPartName = new List<string>();
            string ZedPartName = "";
            double CPth = 0;
            List<Component> ZedListPartMaster = new List<Component>();
            // This loop only shows names and counts for the main part's components and changes
            // nothing.
            foreach (Component compMaster in compMasterDescendants)
            {
                System.Windows.Forms.MessageBox.Show("name :" + compMaster.Content.Master.Name);
                ICollection<IPart> _partDescendants = compMaster.Content.Master.GetDescendants<IPart>();
                ICollection<Component> _compDescendants = compMaster.Content.Master.Components;
                System.Windows.Forms.MessageBox.Show("test2 :" + _partDescendants.Count().ToString());
                System.Windows.Forms.MessageBox.Show("test3 :" + _compDescendants.Count().ToString());
            }
            foreach (IPart part in partDescendants)
            {
                System.Windows.Forms.MessageBox.Show("part name :" +part.Master.Name);
                ICollection<IPart> partDescendantsOpen = part.Master.GetDescendants<IPart>();
                ICollection<IComponent> compDescendantsOpen = part.Master.GetDescendants<IComponent>();
                System.Windows.Forms.MessageBox.Show("nb unfold part :" + partDescendantsOpen.Count.ToString());
                System.Windows.Forms.MessageBox.Show("nb unfold comp :" + compDescendantsOpen.Count.ToString());

                // Repeated names of other masters get a numeric suffix that is also written back
                // to the master, so each DXF file name stays distinct; a master seen again through
                // another occurrence is already done and keeps its name. CPth is a single counter
                // across all names, so the second duplicate of any name becomes "_2" even if it is
                // the first repeat of that particular name.
                ZedPartName = part.Master.Name;
                // Trace: masters named A, A, B, B in that order. The second A becomes A_1 and the
                // second B becomes B_2.
                if (clmPartName.Contains(part.Master.Name) && !part.Master.CustomProperties.ContainsKey("done"))
                {
                    CPth += 1.0;
                    ZedPartName = part.Master.Name + "_" + CPth.ToString();
                    part.Master.Name = ZedPartName;
                }
                // The name recorded is the one after any renaming, so later comparisons use the
                // suffixed name.
                clmPartName.Add(part.Master.Name);


                // Empty parts do nothing and are not marked "done".
                if (part.IsEmpty) { } // Si la pièce est VIDE

                else
                {
                    // Masters that are already marked "done" are skipped, so a master shared by
                    // several occurrences is exported only once.
                    if (part.Master.CustomProperties.ContainsKey("done"))
                    {
                        continue;
                        
                    }
                    // The mark is set before the checks below. A master skipped for having no
                    // bodies, an "Occ" flag or the sheet-metal type therefore stays marked and is
                    // not retried for its other occurrences.
                    CustomPartProperty.Create(part.Master, "done", "yes");
                    IDesignBody[] collectionBody = part.Bodies.ToArray<IDesignBody>();
                    if (collectionBody.Count() == 0) { continue; }
                    

                    // Only the exact string "True" excludes the master. Any other value, or no
                    // property, lets it through.
                    if (part.Master.CustomProperties.ContainsKey("Occ"))
                    {
                        if (part.Master.CustomProperties["Occ"].Value.ToString() == "True")
                        {
                            continue;
                        }
                    }

                    // Parts whose type is already sheet metal are skipped here and produce no DXF.
                    if (part.Type == PartType.SheetMetal)
                    {
                        continue;
                    }

                    // For open parts, only a message is shown for each sheet-metal descendant. The
                    // part then continues to the sheet-metal check below.
                    if (part.Type == PartType.Open)
                    {
                        ICollection<IPart> partDescendantsOpens = part.GetDescendants<IPart>();
                        foreach (IPart partCompleted in partDescendantsOpens)
                        {
                            if ( partCompleted.Type == PartType.SheetMetal)
                            {
                                System.Windows.Forms.MessageBox.Show("ouvre et déplie");
                            }
                        }
                    
                    }


                    if (part.Type == PartType.Normal)
                    {
                        // Descendant bodies can belong to nested parts, so each body converts the
                        // master of its own owning part. A master with several bodies gets the
                        // call once per body.
                        ICollection<IDesignBody> bodyDescendant = part.GetDescendants<IDesignBody>();
                        foreach (IDesignBody dbdDes in bodyDescendant)
                        {
                            IPart zoup = null;
                            try
                            {
                                // Conversion happens on the master of each body's owning part. A
                                // part that cannot be converted shows the exception message and
                                // is skipped below, as its master has no sheet-metal data.
                                dbdDes.GetAncestor<IPart>().Master.ConvertToSheetMetal();
                                zoup = dbdDes.GetAncestor<IPart>();
                            }
                            catch(InvalidOperationException e)
                            {
                                System.Windows.Forms.MessageBox.Show(e.Message); }
                        }
                    }


                    // Only masters that now carry sheet-metal data continue. The others are
                    // skipped but keep their "done" mark.
                    if (part.Master.SheetMetal == null) { continue; }
                    // SpaceClaim lengths are in metres, so multiplying by 1000 gives millimetres,
                    // for example 0.002 becomes 2.
                    double thickness = (part.Master.SheetMetal.Thickness) * 1000;
                    string qtyNb = "";
                    if (part.Master.CustomProperties.ContainsKey("Qty"))
                    {
                        qtyNb = part.Master.CustomProperties["Qty"].Value.ToString();
                    }
                    DesignFace DfacePlinth = null;
                    // The earlier empty-body check guarantees that index 0 exists. Only this first
                    // body is searched for the base face.
                    IDesignBody db = part.Bodies.ToArray<IDesignBody>()[0];
                    ICollection<IDesignFace> dfaces = part.Bodies.ToArray<IDesignBody>()[0].Faces;

                    // A face whose colour equals Color.Blue marks the base face for unfolding. If
                    // several faces match, the last one found wins.
                    foreach (IDesignFace dface in dfaces)
                    {
                        Color? CL = dface.Master.GetColor(null);
                        Color? CNull = CL;
                        if (CNull.HasValue ? CNull.GetValueOrDefault() == Color.Blue : false)
                        {
                            DfacePlinth = dface.Master;
                        }
                    }
                    // With no blue face, the face with the largest area is used. Because the
                    // comparison is strict, a tie keeps the first face found.
                    if (DfacePlinth == null)
                    {
                        double areamax = 0;
                        IDesignFace dfmax = null;
                        foreach (IDesignFace df in dfaces)
                        {
                            double area = df.Area;
                            if (area > areamax)
                            {
                                dfmax = df;
                                areamax = area;
                            }
                        }
                        DfacePlinth = dfmax.Master;
                    }
                    IPart objectParent = db.Parent;


                    // The unfold runs on the master of the body's parent part and starts from the
                    // chosen face's master.
                    var dxfPartUnfolded = objectParent.Master.SheetMetal.Unfold(DfacePlinth);


                    ICollection<IPart> partDescendantsOpen2 = part.GetDescendants<IPart>();
                    foreach (IPart partOpen in partDescendantsOpen2)
                    {
                        // The code reads ActiveWindow right after creating the window, so it
                        // relies on the new window becoming the active one.
                        SpaceClaim.Api.V22.Window.Create(partOpen.Master, true);
                        Window windowMyWindow = SpaceClaim.Api.V22.Window.ActiveWindow;

                        IPart part1 = windowMyWindow.ActiveContext.ActivePart;



                        string path = destination + "/";
                        string nomComplet = "";
                        // nom1 is the folded part's display name. nom2 is the thickness in
                        // millimetres formatted with the current culture, so 0.0015 m gives "1.5",
                        // or "1,5" under a French culture.
                        string nom1 = part1.Master.FlatPattern.FoldedPart.DisplayName;
                        string nom2 = (part.Master.SheetMetal.Thickness * 1000).ToString();
                        string Texte3 = "texte3";
                        string Texte4 = "texte4";
                        string Texte5 = "texte5";



                        // Each combo setting acts only as a switch: non-empty text adds its piece.
                        // The pieces are joined with the separator, so "Bracket", "2" and "_" give
                        // Bracket_2. With both switches off, the name is empty.
                        List<string> FileNameDXFList = new List<string>();
                        if (Settings.Default.nameDXF_Combo1Text.ToString() != "")
                        {
                            FileNameDXFList.Add(nom1.ToString());
                        }
                        if (Settings.Default.nameDXF_Combo2Text.ToString() != "")
                        {
                            FileNameDXFList.Add(nom2.ToString());
                        }

                        nomComplet = string.Join(Settings.Default.comboBoxSeparator.ToString(), FileNameDXFList);

                        // The path is kept without an extension, and the reopening step appends
                        // ".dxf" to it.
                        nomCompletDXF = destination + "/" + nomComplet;

                        ICollection<IDatumPlane> ConstructionPlans = part1.DatumPlanes;
                        IDatumPlane ConstructionPlanplinthe = null;
                        // The loop leaves the last datum plane of the active part as the plane for
                        // the view and the note.
                        foreach (IDatumPlane consPlan in ConstructionPlans)
                        {
                            ConstructionPlanplinthe = consPlan;
                        }
                        // The view is aligned to that plane's frame and zoomed to extents before
                        // export, which exports the window's contents.
                        Frame XVue = ConstructionPlanplinthe.Shape.Geometry.Frame;
                        Window.ActiveWindow.SetProjection(XVue, 0.1);
                        Window.ActiveWindow.ZoomExtents();
                        //Notes for DXF 2D
                        if (Settings.Default.notesUnfold.Equals(true))
                        {
                            // The material name is used when a material is set; otherwise the
                            // localized "material not specified" text is used.
                            if ((object)Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                            {
                                mystrMatiere = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                            }

                            if ((object)Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                            {
                                mystrMatiere = materialUnknown;
                            }

                            string _nom = messageNom + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                            // The thickness is rounded to one decimal in millimetres, so 0.00203 m
                            // gives 2.03, which rounds to 2 and prints as "2".
                            string _epaisseur = messageEpaisseur + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 1).ToString();
                            string _matiere = messageMatiere + mystrMatiere;
                            // Name, thickness and material go on three lines separated by CRLF.
                            string mstr = _nom + "\r\n" + _epaisseur + "\r\n" + _matiere;
                            // The "Notes" layer is looked up in the active window's document and
                            // created in black when it is missing. Either way, the same note is
                            // placed at the plane's origin, anchored top-left, and put on that
                            // layer.
                            Layer myLayer = Window.ActiveWindow.Document.GetLayer("Notes");
                            Layer myNewLayer = null;
                            if (myLayer == null)
                            {
                                myNewLayer = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);
                                PointUV point1 = PointUV.Origin;
                                Note note = Note.Create(ConstructionPlanplinthe.Master, point1, LocationPoint.TopLeft, 0.003, mstr);
                                note.Layer = myNewLayer;
                            }
                            if (myLayer != null)
                            {
                                myNewLayer = myLayer;
                                PointUV point1 = PointUV.Origin;
                                Note note = Note.Create(ConstructionPlanplinthe.Master, point1, LocationPoint.TopLeft, 0.003, mstr);
                                note.Layer = myNewLayer;
                            }
                        }
                        //exporte DXF 2D
                        Window.ActiveWindow.Export(SpaceClaim.Api.V22.WindowExportFormat.Dxf, nomCompletDXF);
                        // The path is recorded only after the export call has returned.
                        clmDxfFiles.Add(nomCompletDXF);
                        // Closing the window ends the work on this part, and the next iteration
                        // opens a fresh window for its part.
                        Window.ActiveWindow.Close();
                    }
                    // A modal message is shown after each master is finished, before the next part
                    // is handled.
                    System.Windows.Forms.MessageBox.Show("part done - now the next one");
                }


            }
            // When automatic opening is on, each exported file is reopened by adding ".dxf" to its
            // recorded path.
            if (Settings.Default.OuvertureAutoDXF.Equals(true))
            {
                foreach (string Zed in clmDxfFiles)
                {
                    string dxfname = Zed + ".dxf";
                    Document.Open(dxfname, null);
					// The script commands delete empty layers and activate the first datum plane
					// of the opened file's root part as the sketch plane.
					var scriptEnvironment = ScriptEnvironment.GetOrCreate(false);
					var locked = scriptEnvironment.RunCommand("result = Layers.DeleteEmpties()");
					var bLocked = scriptEnvironment.RunCommand("datumToActivate = Selection.Create(GetRootPart().DatumPlanes[0])");
					var locked2 = scriptEnvironment.RunCommand("result = SketchPlane.ActivateDatum(Selection.Create(GetRootPart().DatumPlanes[0]))");

					Window.ActiveWindow.InteractionMode = InteractionMode.Solid;

                    Document mydoc = Window.ActiveWindow.Document;
                    Part component1 = Window.ActiveWindow.Document.MainPart;

                    // The planes are copied into a list so the first one can be indexed. Only
                    // curves on that first plane have their colours cleared.
                    ICollection<DatumPlane> datumPlanes2 = component1.DatumPlanes;
                    List<DatumPlane> listPlane = new List<DatumPlane>();
                    foreach (DatumPlane firstDatum in datumPlanes2)
                    {
                        listPlane.Add(firstDatum);
                    }
                    ICollection<DesignCurve> designCurves = listPlane[0].Curves;
                    // Layers are looked up by names held in resources, and any of them can be
                    // null, so only the layers that exist are changed.
                    Layer layer = mydoc.GetLayer(Resources.LayerNameDefaultText);
                    Layer layerdimention = mydoc.GetLayer(Resources.LayerNameDimensionText);
                    Layer layerCotePliage = mydoc.GetLayer(Resources.LayerNameCotePliageText);
                    Layer layerbendUp = mydoc.GetLayer(Resources.LayerNameBendUpText);
                    Layer layerbendDown = mydoc.GetLayer(Resources.LayerNameBendDownText);                 

                    foreach (DesignCurve designCurve in designCurves)
                    {
                        // The per-curve colour is set to none on each curve.
                        designCurve.SetColor(null, null);

                    }
                    DocObject theScene = (DocObject)Window.ActiveWindow.Scene;
                    // The cut colour from the settings goes on the default layer, and the bend-up
                    // and bend-down layers are made visible.
                    Color CoulCut = Settings.Default.CB_color_cutText;
                    if ((object)layer != null)
                    {
                       layer.SetColor(null, CoulCut);
                    }
                    
                    if ((object)layerbendUp != null)
                    {
                        layerbendUp.SetVisible(null, true);
                    }
                    
                    if ((object)layerbendDown != null)
                    {
                        layerbendDown.SetVisible(null, true);
                    }
                    
                }
            }
        }
		
				/// <summary>
        /// Gets the current selection as an IDesignFace array.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFaces
        {
            get
            {
                // When no window is open, an empty array is returned instead of null, so callers
                // can iterate the result directly.
                Window window = Window.ActiveWindow;
                if (window != null)
                    return window.ActiveContext.GetSelection<IDesignFace>();
                return new IDesignFace[0];
            }
        }

    } 
}
