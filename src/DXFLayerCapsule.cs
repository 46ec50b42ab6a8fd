/*
 * Defines a SpaceClaim command that unfolds the sheet-metal parts under the active document's main
 * part and exports each flat pattern as a DXF file. OnUpdate enables the button only when the
 * LexActivator license or trial status is 0 and a window is open. OnExecute picks the output
 * folder from the settings and clears the per-run custom properties. It then walks the part tree,
 * unfolds each master once, builds a file name from up to five configurable tokens and exports the
 * oriented flat view. The exported paths are collected so that, when the setting asks for it, the
 * DXF files are reopened and their curve colors and layers adjusted.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System;
    using System.IO;
    using System.Collections;
    using System.Collections.Generic;
    using System.Windows;
    using System.Drawing;
    using System.Windows.Forms;
    using SpaceClaim.AddInLibrary;
    using SpaceClaim.Api.V22.Geometry;
    using SpaceClaim.Api.V22.Extensibility;
    using SpaceClaim.Api.V22.Examples;
   using SpaceClaim.Api.V22.Examples.Properties;
    using System.Globalization;
    using System.Linq;
    using System.Resources;
    using Cryptlex;
    using SpaceClaim.Api.V22.Unsupported;

    /// <summary>
    /// Button command whose label, image and hint come from the add-in resources. OnUpdate decides
    /// whether the button is enabled and OnExecute does the export; the two share no instance
    /// state.
    /// </summary>
    class DXFLayerCapsule : CommandCapsule
    {
        /// <summary>
        /// Passes the command identifier plus the label text, image and hint resources to the base
        /// capsule, which builds the command from them.
        /// </summary>
        public DXFLayerCapsule()
            : base(CommandName, global::SpaceClaim.Api.V22.Examples.Properties.Resources.DXFLayerText, global::SpaceClaim.Api.V22.Examples.Properties.Resources.DXFAll, global::SpaceClaim.Api.V22.Examples.Properties.Resources.DXFLayerHint)
        { }
        /// <summary>
        /// Identifier the base class gives the command. Anything that refers to the command by name
        /// must use this exact string, so renaming it changes the command's identity.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.DXFLayer";
        protected override void OnInitialize(Command command)
        {
            // The command starts disabled. Only OnUpdate turns it on, and only after the license
            // check passes.
            command.IsEnabled = false;
        }
        /// <summary>
        /// Called when the command is updated; it's a good practice to update your command
        /// here depending on the current state of SpaceClaim.
        /// </summary>
        /// <param name="command">The command being updated.</param>
        protected override void OnUpdate(Command command)
        {
            // The command should only be enabled if we have a valid license or trial
            Window window = Window.ActiveWindow;
            // Reset to disabled on every update so that any path that does not reach the enabling
            // line, including an exception, leaves the button off.
            command.IsEnabled = false;
            // Any LexActivatorException thrown by the calls below lands in the empty catch, so a
            // failed check simply keeps the command disabled.
            try
            {
                // Product data and product id are set on every update, before the status queries
                // that depend on them. LA_USER is the permission flag the product id is registered
                // with.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                // Both statuses are queried even when the license alone would be enough; either
                // one returning 0 is sufficient to enable the button.
                int licenceStatus = LexActivator.IsLicenseGenuine();
                int trialStatus = LexActivator.IsTrialGenuine();

                // if the license is OK, we will activate the button (license = 0 is key ok; trial = 0 is trial still valid)
                if (licenceStatus == 0 | trialStatus == 0)
                {
                    // Enabling also requires an open window, because OnExecute dereferences
                    // Window.ActiveWindow right away without a null check.
                    command.IsEnabled = (window != null);
                }
            }
            catch (LexActivatorException ex)
            {
            }
        }
        /// <summary>
        /// Runs the whole export in one pass: choose the output folder, reset the per-run markers,
        /// then, for each distinct sheet-metal master, open a window and unfold each body on a
        /// chosen face. Each flat pattern gets a file name from the token settings, a view aligned
        /// on its last datum plane, an optional text note, and a DXF export. Paths are collected in
        /// data in export order for the optional reopen step at the end. Early returns leave any
        /// files already exported on disk.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window Zewindow = Window.ActiveWindow;
            // Puts the active window into solid interaction mode before any part is walked or
            // unfolded.
            Zewindow.InteractionMode = InteractionMode.Solid;
            Document zeDoc = Zewindow.Document;

            // piece principale du document courant
            Part activePart = zeDoc.MainPart;

            // variable pour recupere la langue permet d'afficher messagebox dans la bonne langue.
            System.Globalization.CultureInfo myCul = System.Globalization.CultureInfo.CurrentCulture;
            // Message texts start empty and are filled by exactly one of the three language blocks
            // below, chosen by ThreeLetterWindowsLanguageName. For example, fr-FR gives "FRA" and
            // it-IT gives "ITA", while fr-CA gives "FRC" and therefore falls into the English
            // block.
            var stringMessagePath = "";
            var stringQtyText = "";
            var stringNoMaterialText = "";
            var stringThicknessText = "";
            var stringMaterialText = "";
            var stringNameText = "";
            var stringMaterialErrorText = "";

            // zone de traduction
            // Langue FRA
            if (myCul.ThreeLetterWindowsLanguageName == "FRA")
            {
                // French texts, used when the current culture's three-letter Windows language name
                // is exactly "FRA".
                stringMessagePath = "Le fichier doit être sauvegardé afin de continuer.";
                stringMaterialErrorText = "Le fichier doit être en tôle.";
                stringNoMaterialText = "Matière non renseignée";
                stringThicknessText = "Epaisseur : ";
                stringMaterialText = "Matière : ";
                stringNameText = "Nom : ";
                // Despite its name, stringQtyText holds the message about a material name
                // containing a dot. It is shown just before the command aborts in the file-name
                // code.
                stringQtyText = "Le nom de la matière contient un . dans son nom de fichier";
            }
            // Langue ENG
            if (myCul.ThreeLetterWindowsLanguageName != "FRA" && myCul.ThreeLetterWindowsLanguageName != "ITA")
            {
                // English is the fallback for every culture whose code is neither "FRA" nor "ITA",
                // so any language without its own block gets these texts.
                stringMessagePath = "File must be saved to continue";
                stringMaterialErrorText = "File must be sheetmetal.";
                stringNoMaterialText = "Material not specifed";
                stringThicknessText = "Thickness: ";
                stringMaterialText = "Material: ";
                stringNameText = "Name: ";
                stringQtyText = "Material names contains a point. Please modify it";
            }
            // Langue ITA
            if (myCul.ThreeLetterWindowsLanguageName == "ITA")
            {
                // Italian texts, used only for the "ITA" language code.
                stringMessagePath = "Il file deve essere salvato per poter continuare";
                stringMaterialErrorText = "Il file deve essere di lamiera";
                stringNoMaterialText = "Materiale non specificato";
                stringThicknessText = "Spessore: ";
                stringMaterialText = "Materiale: ";
                stringNameText = "Nome: ";
                stringQtyText = "I nomi dei materiali contengono un punto";
            }

            // on recupere le chemin automatiquement (uniquement si le fichier sldprt existe déjà)
            string zePath = Window.ActiveWindow.Document.Path;

            // dossier is the output folder built up by the blocks below; zeNotaMatière is the
            // material line of the optional note. dateste holds the export path without extension
            // and is reassigned for each exported flat pattern.
            string dossier = "";
            string zeNotaMatière = "";
            string dateste = "";

            // zone de test si le path n'existe pas
            // si path n'existe pas on demande à l'utilisateur de le sauvegardé
            if (Settings.Default.radioPathSpaceClaim.Equals(true))
            {
                // In document-location mode an unsaved document has an empty path. The user is
                // told to save, the built-in Save command runs, and the path is read again. If it
                // is still empty, for example because the dialog was cancelled, the command
                // returns before any property or part is touched.
                if (zePath == "")
                {
                    MessageBox.Show(stringMessagePath);
                    // Runs the application's own Save command by its name. The path is re-read
                    // afterwards because the document object only gets a path once saved.
                    SpaceClaim.Api.V22.Command.Execute("Save");
                    zePath = Window.ActiveWindow.Document.Path;
                    if (zePath == "")
                    {
                        return;
                    }
                }

                if (zePath != "")
                {
                    // Output goes next to the document. For example, a document at
                    // "D:\jobs\frame.scdoc" gives the folder "D:\jobs".
                    dossier = System.IO.Path.GetDirectoryName(zePath);
                }
            }

            // on recupere le chemin d'un attribut du step
            if (Settings.Default.radioPathStep.Equals(true))
            {
                // ici on recupere le path du step edite avec le csv editor
                if (zeDoc.CustomProperties.ContainsKey("folder"))
                {
                    // A "folder" document property overrides the document location. Its value is
                    // used as the folder text without any check that it exists.
                    dossier = zeDoc.CustomProperties["folder"].Value.ToString();
                }
                else
                {
                    // Without a "folder" property this mode behaves like the document-location
                    // mode: it forces a save and falls back to the saved file's directory.
                    if (zePath == "")
                    {
                        MessageBox.Show(stringMessagePath);
                        SpaceClaim.Api.V22.Command.Execute("Save");
                        zePath = Window.ActiveWindow.Document.Path;
                        if (zePath == "")
                        {
                            return;
                        }
                    }

                    if (zePath != "")
                    {
                        dossier = System.IO.Path.GetDirectoryName(zePath);
                    }
                }
            }

            // on recupere un chemin choisit par l'utilisateur dans le panel de configuration
            if (Settings.Default.radioPathFolder.Equals(true))
            {
                // Fixed folder typed in the settings panel. These three radio blocks run in order,
                // so if several flags were set the last one that matches wins.
                dossier = Settings.Default.TextBoxPathFolder;
            }

            // permet de creer un sous dossier DXF
            if (Settings.Default.SousDossierDXF.Equals(true) & Settings.Default.add_name_assembly.Equals(false))
            {
                // Appends a plain DXF subfolder and creates it if missing. For example, "D:\jobs"
                // becomes "D:\jobs\DXF".
                dossier += "\\DXF";
                if (!Directory.Exists(dossier))
                {
                    Directory.CreateDirectory(dossier);
                }
            }

            // permet de creer un sous dossier DXF
            if (Settings.Default.SousDossierDXF.Equals(true) & Settings.Default.add_name_assembly.Equals(true))
            {
                // Variant that names the subfolder after the main part. For example, "D:\jobs"
                // with main part "Frame" becomes "D:\jobs\DXF_Frame".
                dossier += "\\DXF_" + activePart.DisplayName;
                if (!Directory.Exists(dossier))
                {
                    Directory.CreateDirectory(dossier);
                }
            }

            // permet de creer un sous dossier DXF avec le nom de l'assemblage
            if (Settings.Default.folderNomAsmDXF.Equals(true))
            {
                // Applied after the DXF subfolder blocks, so both options stack. For example,
                // "D:\jobs\DXF_Frame" becomes "D:\jobs\DXF_Frame\Frame", each level created if it
                // does not exist.
                dossier += "\\" + activePart.DisplayName;
                if (!Directory.Exists(dossier))
                {
                    Directory.CreateDirectory(dossier);
                }
            }

            // on supprime toutes les donnee unfolded custom property 
            ICollection<IComponent> padre = activePart.GetDescendants<IComponent>();
            // Clears the "unfolded" and "done" markers on every component master. Without this,
            // "done" left by an earlier run would make the main loop skip every part.
            foreach (IComponent p in padre)
            {
                if (p.Content.Master.CustomProperties.ContainsKey("unfolded"))
                {
                    p.Content.Master.CustomProperties["unfolded"].Delete();
                }

                // on supprime toutes les donnee done custom property 
                if (p.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    // "done" is the marker the main loop uses to process each master only once. It
                    // must be gone before that loop starts.
                    p.Content.Master.CustomProperties["done"].Delete();
                }
            }

            // on supprime les instances de composant vide avant controle
            ICollection<IPart> enfant = activePart.GetDescendants<IPart>();
            // Removes instances whose part is empty before the export loop, so they never reach
            // the unfold code. Parts already flagged as deleted are skipped.
            foreach (IPart p1 in enfant)
            {
                if (p1.Type == PartType.Empty)
                {
                    if (p1.IsDeleted)
                    {
                        continue;
                    }
                    // Deleting the parent component removes the instance that holds the empty
                    // part.
                    p1.Parent.Delete();
                }
            }

            // on actualise le dico des parts apres suppression des instances
            enfant = activePart.GetDescendants<IPart>();

            // data receives each export path in order and drives the optional reopen step at the
            // end. dataref receives the name of each sheet-metal master that passes the filters.
            var data = new List<string>();
            var dataref = new List<string>();
            var AListOfRefs = new List<IPart>();

            var LayerName = "";
            // Global export counter shared by all parts and bodies. It is a double but prints as
            // an integer, for example 3.0 gives "3" in the file name.
            var iteration = 0.0;

            // Main loop over every part below the main part, refreshed after the deletions above.
            // Several instances can share one master, and the "done" marker below makes only the
            // first of them count.
            foreach (IPart p in enfant)
            {
                if (p.IsEmpty)
                {
                    continue;
                }

                // A master already marked in this run was handled through another instance, so
                // skipping it avoids exporting the same flat pattern twice.
                if (p.Master.CustomProperties.ContainsKey("done"))
                    continue;

                // The marker is written before the remaining filters. A master rejected below (no
                // bodies, "Occ", not sheet metal) is therefore not checked again for its other
                // instances.
                CustomPartProperty.Create(p.Master, "done", "yes");

                ICollection<IDesignBody> details = p.Bodies;
                // A part without design bodies has nothing to unfold.
                if (details.Count == 0)
                {
                    continue;
                }

                // The "Occ" property excludes a master only when its text is exactly "True". Any
                // other value, or no property at all, keeps the part.
                if (p.Master.CustomProperties.ContainsKey("Occ"))
                {
                    if (p.Master.CustomProperties["Occ"].Value.ToString() == "True")
                    {
                        continue;
                    }
                }

                // Compares the enum name as text, so only parts whose type is SheetMetal go on.
                // The equal test just below is therefore always true at that point.
                if (p.Type.ToString() != "SheetMetal")
                {
                    continue;
                }

                // Records the master name of every part that reaches the unfold stage.
                dataref.Add(p.Master.Name);

                if (p.Type.ToString() == "SheetMetal")
                {
                    // SpaceClaim API lengths are in metres, so multiplying by 1000 gives
                    // millimetres. For example, 0.002 becomes 2. In the multi-body branch this
                    // variable is overwritten and later printed in the note.
                    double ep = (double)p.Master.SheetMetal.Thickness * 1000;

                    // recuperation de la quantite a débiter
                    var qty = "";
                    // The quantity is kept as text. When the "Qty" property is missing it stays
                    // empty, which makes every quantity token below empty as well.
                    if (p.Master.CustomProperties.ContainsKey("Qty"))
                    {
                        qty = p.Master.CustomProperties["Qty"].Value.ToString();
                    }

                    // on ouvre la piece en cours definie dans le dico
                    Window.Create(p.Master, true);

                    // Window.Create has just opened the master. Reading the active window's part
                    // here takes the new window as active. Part decides where thickness is read
                    // from and, in the single-body branch, whose descendants are exported.
                    IPart Part = Window.ActiveWindow.ActiveContext.ActivePart;
                    // definition de la par du flat depliee

                    DesignFace FaceForFlatPattern = null;

                    // Body count of the instance selects the branch. One body is unfolded once and
                    // its descendants exported; several bodies are unfolded and exported one by
                    // one with a per-part number.
                    ICollection<IDesignBody> details2 = p.Bodies;

                    // dans le cas ou la piece a deplier ne posséde qu'un seul corps
                    if (details2.Count == 1)
                    {
                        // Runs once, since this branch only handles a single body.
                        // FaceForFlatPattern stays set after the loop and is reused as the
                        // reference face by the marking step.
                        foreach (IDesignBody d in details2)
                        {
                            // selection de la face tole s'il elle existe (cf color bleu T4 )
                            ICollection<IDesignFace> Faces = d.Faces;
                            // A face counts as the sheet face only if its master colour equals
                            // Color.Blue exactly. When several faces are blue, the last one in the
                            // collection wins.
                            foreach (IDesignFace f in Faces)
                            {
                                // on defini la face de depliage si on trouve une face bleu T4
                                Color? customColor = f.Master.GetColor(null);
                                // Color equality compares the full colour value, so a near-blue
                                // shade does not match.
                                Color colorlimit = Color.Blue;
                                if (customColor == colorlimit)
                                {
                                    FaceForFlatPattern = f.Master;
                                }
                            }
                            // face tole pas definie on cherche la plus grande autre face
                            if (FaceForFlatPattern == null)
                            {
                                // on part de 0 et on cherche la plus grande face
                                double temparea = 0.0;
                                // Fallback: the face with the largest area. The strict comparison
                                // keeps the first of several faces with equal area. For example,
                                // areas 0.2, 0.5 and 0.5 select the second face.
                                IDesignFace tempDesignFace = null;

                                // on recherche la plus grande face
                                foreach (IDesignFace idf in Faces)
                                {
                                    // Area comes from the face geometry in the API's square-metre
                                    // units. Only the relative size matters here.
                                    double area = idf.Area;
                                    if (area > temparea)
                                    {
                                        tempDesignFace = idf;
                                        temparea = area;
                                    }
                                }
                                // la plus grande face plus grande que 0
                                FaceForFlatPattern = tempDesignFace.Master;
                            }

                            // pour avoir sur quel part on travaille
                            IPart parent = d.Parent;
                            // on declare la piece a deplier avec la face tole definie selon la procedur ci dessus

                            IDocObject unfolded = parent.Master.SheetMetal.Unfold(FaceForFlatPattern);
                            ICollection<IComponent> components = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                        }


                        //ouvertue de la piece
                        ICollection<IPart> aux = Part.GetDescendants<IPart>();
                        // Every descendant part of the opened master is opened in its own window
                        // and exported. The code below reads
                        // activePart2.Master.FlatPattern.FoldedPart, so each descendant reached
                        // here is expected to carry a flat pattern.
                        foreach (IPart c in aux)
                        {
                            // Opening the descendant's master makes it the active window. All
                            // Window.ActiveWindow reads below, including the material checks,
                            // refer to this window until it is closed.
                            Window.Create(c.Master, true);
                            Window Zewindow2 = Window.ActiveWindow;
                            // activePart2 is the flat-pattern part being exported. Marking curves,
                            // tokens and the datum plane all come from it.
                            IPart activePart2 = Zewindow2.ActiveContext.ActivePart;

                            #region -----bla bla

                            //////////// -------------------------------------------
                            // marquage : trace des aretes des faces coincidentes avec la face tole
                            if (Settings.Default.CheckB_marquage.Equals(true))
                            {
                                // The marking layer is looked up and created in the original
                                // document zeDoc, not in the window's document. It is created
                                // once, with the colour configured in the settings.
                                Layer layer1 = zeDoc.GetLayer("marquage");
                                if (layer1 == null)
                                {
                                    layer1 = Layer.Create(zeDoc, "marquage", Settings.Default.LayerColorMarquage);
                                }

                                // Only the flat part's bodies are scanned. The reference face
                                // itself belongs to the folded master chosen before the unfold.
                                ICollection<IDesignBody> corps = activePart2.Bodies;
                                IDesignFace faceTole = FaceForFlatPattern;
                                // Reference plane taken from the chosen sheet face, so that face
                                // must be planar for this step to work.
                                Plane planTole = faceTole.Shape.GetGeometry<Plane>();

                                // on colore en noir les faces planes coincidentes avec la face tole
                                foreach (IDesignBody body in corps)
                                {
                                    // First pass: every other planar face coincident with the
                                    // reference plane is painted black. Black serves as a
                                    // temporary marker that the next pass reads.
                                    foreach (IDesignFace face in body.Faces)
                                    {
                                        if (face == faceTole)
                                        {
                                            continue;
                                        }

                                        // Exact type comparison, so only faces whose geometry is a
                                        // Plane are considered.
                                        if (face.Shape.Geometry.GetType() != typeof(Plane))
                                        {
                                            continue;
                                        }

                                        // Faces already black are skipped here. Faces that were
                                        // black before the run therefore count as marked in the
                                        // next pass as well.
                                        if (face.Master.GetColor(null) == Color.Black)
                                        {
                                            continue;
                                        }

                                        Plane planFace = face.Shape.GetGeometry<Plane>();
                                        // Whether two planes are coincident is decided entirely by
                                        // AddInHelper.isCooincident. Only faces it accepts are
                                        // marked.
                                        if (AddInHelper.isCooincident(planTole, planFace))
                                        {
                                            face.Master.SetColor(null, Color.Black);
                                        }
                                    }
                                }

                                // pour chaque corps on garde la plus grande face noire et on trace les aretes des autres faces noires coincidentes
                                foreach (IDesignBody body in corps)
                                {
                                    // Second pass, per body: the largest black face is treated as
                                    // the sheet surface itself and left alone. The edges of the
                                    // other black coincident faces become marking curves.
                                    ICollection<IDesignFace> facesCorps = body.Faces;
                                    double aireMax = 0.0;
                                    IDesignFace plusGrandeFace = null;

                                    foreach (IDesignFace face in facesCorps)
                                    {
                                        if (face.Master.GetColor(null) != Color.Black)
                                        {
                                            continue;
                                        }

                                        double aire = face.Area;
                                        // Strict comparison: among black faces of equal area the
                                        // first one found is kept as the sheet surface.
                                        if (aire > aireMax)
                                        {
                                            plusGrandeFace = face;
                                            aireMax = aire;
                                        }
                                    }

                                    foreach (IDesignFace face in facesCorps)
                                    {
                                        // Skipping the largest face keeps its outline from being
                                        // traced onto the marking layer.
                                        if (face == plusGrandeFace)
                                        {
                                            continue;
                                        }

                                        if (face.Master.GetColor(null) != Color.Black)
                                        {
                                            continue;
                                        }

                                        Plane planFace = face.Shape.GetGeometry<Plane>();
                                        if (AddInHelper.isCooincident(planTole, planFace))
                                        {
                                            foreach (IDesignEdge edge in face.Edges)
                                            {
                                                // Creates one design curve per edge in activePart2
                                                // from the edge's shape and puts it on the marking
                                                // layer. The trace therefore exports on its own
                                                // layer.
                                                IDesignCurve curve = DesignCurve.Create((IDesignCurveParent)activePart2, edge.Shape);
                                                curve.Master.Layer = layer1;
                                            }
                                        }
                                    }
                                }

                                // on remet la couleur par defaut sur toutes les faces
                                foreach (IDesignBody body in corps)
                                {
                                    // Clears the colour of every face in the body, removing the
                                    // temporary black. Faces that had any colour before the run
                                    // also end up with the default colour.
                                    foreach (IDesignFace face in body.Faces)
                                    {
                                        face.Master.SetColor(null, null);
                                    }
                                }

                                // Runs a SpaceClaim script command through the unsupported script
                                // environment once the marking curves exist. The boolean it
                                // returns is not checked.
                                ScriptEnvironment scriptMarquage = SpaceClaim.Api.V22.Unsupported.ScriptEnvironment.GetOrCreate(false);
                                bool fixEdges = scriptMarquage.RunCommand("result = FixExtraEdges.FindAndFix()");
                            }
                            //////////// -------------------------------------------

                            #endregion -----bla bla

                            // on cree le nom du fichier suivant le choix de l'utilisateur
                            string chemin = "";
                            // Five file-name tokens, one per slot, filled from the settings combos
                            // nameDXF_Combo1Text to nameDXF_Combo5Text. Each combo value is
                            // compared to localized resource strings, so a saved setting that
                            // matches none of them leaves its token empty.
                            var balisematerial = "";
                            var baliseQty1 = "";
                            var baliseQty2 = "";
                            var baliseQty3 = "";
                            var baliseQty4 = "";

                            // 1)lab
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameMaterialText))
                            {
                                // Slot 1 reads the material of the flat pattern's folded part. The
                                // dot check next to it reads the active part's own material.
                                if (activePart2.Master.FlatPattern.FoldedPart.Material != null)
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null && Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        // A dot in the material name aborts the whole command.
                                        // Files exported before this point stay on disk and the
                                        // reopen step at the end does not run.
                                        MessageBox.Show(stringQtyText);
                                        return;
                                    }

                                    balisematerial = activePart2.Master.FlatPattern.FoldedPart.Material.Name;
                                }
                                else if (activePart2.Master.FlatPattern.FoldedPart.Material == null)
                                {
                                    // pour ajouter pas le mot à vide quand il n'as pas de matériau et qu'on a décocher la case qui va avec
                                    if (Settings.Default.checkBoxSuppressEmptyMaterial.Equals(false))
                                    {
                                        // Without a material, slot 1 writes the "no material"
                                        // resource text, unless the suppress option is set. Only
                                        // slot 1 has that option.
                                        balisematerial = Resources.NoMaterialText;
                                    }

                                    if (Settings.Default.checkBoxSuppressEmptyMaterial.Equals(true))
                                    {
                                        // With suppression the token stays empty, so the join
                                        // below leaves it out instead of leaving an empty field
                                        // between separators.
                                        balisematerial = "";
                                    }
                                }
                            }
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameThicknessText))
                            {
                                if (Part.Type == PartType.SheetMetal)
                                {
                                    // Thickness in millimetres from the opened master when Part is
                                    // sheet metal. The result is "Ep" plus at most one decimal,
                                    // with a comma as the decimal mark.
                                    double ep1 = (double)p.Master.SheetMetal.Thickness * 1000;
                                    int ep2;
                                    // For example, 2 prints as "2" and parses as an int, giving
                                    // "Ep2", while 1.5 fails the parse and gives "Ep1,5". Because
                                    // "0.#" keeps at most one decimal, a value like
                                    // 2.0000000000000004 also ends up as "Ep2".
                                    if (!int.TryParse(ep1.ToString(), out ep2))
                                    {
                                        balisematerial = "Ep" + ep1.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep1.ToString(), out ep2))
                                        balisematerial = "Ep" + ep1.ToString("0.#");
                                }
                                // When the opened part is not itself sheet metal, thickness is
                                // read from the flat pattern's folded part instead. The formatting
                                // is the same.
                                if (!(Part.Type == PartType.SheetMetal))
                                {
                                    double ep1 = (double)p.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                                    int ep4;
                                    if (!int.TryParse(ep1.ToString(), out ep4))
                                    {
                                        balisematerial = "Ep" + ep1.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep1.ToString(), out ep4))
                                        balisematerial = "Ep" + ep1.ToString("0.#");
                                }
                            }
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameNameText))
                            {
                                // pour enlever le -ums donné par SpaceClaim pour distinguer certaines piece aux caracteristique identique au niveau composant piece et géométtrie
                                balisematerial = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                            }
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameQtyText))
                            {
                                // Quantity token, for example the quantity label resource followed
                                // by "4". An empty "Qty" gives an empty token that the join drops.
                                if (qty.ToString() != "")
                                {
                                    balisematerial = Resources.QtyText + qty;
                                }
                                else if (qty.ToString() == "")
                                {
                                    balisematerial = "";
                                }
                            }

                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameAssemblyNameText))
                            {
                                // The main part's name is used only for parts other than the main
                                // part. When the exported master is the main part itself, the
                                // token is empty, so a single-part document never repeats its
                                // name.
                                if (p.Master.DisplayName != activePart.DisplayName)
                                {
                                    balisematerial = activePart.DisplayName;
                                }
                                else if (p.Master.DisplayName == activePart.DisplayName)
                                {
                                    balisematerial = "";
                                }
                            }

                            // 2) lab
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameMaterialText))
                            {
                                // Slots 2 to 5 read the material from the active window's part. A
                                // missing material always gives the "no material" text, since the
                                // suppress option only applies to slot 1.
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(stringQtyText);
                                        return;
                                    }

                                    baliseQty1 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                }
                                else if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    baliseQty1 = Resources.NoMaterialText;
                                }
                            }
                            // Same thickness rule as slot 1, written into the slot 2 token.
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameThicknessText))
                            {
                                if (Part.Type == PartType.SheetMetal)
                                {
                                    double ep1 = (double)p.Master.SheetMetal.Thickness * 1000;
                                    int ep2;
                                    if (!int.TryParse(ep1.ToString(), out ep2))
                                    {
                                        baliseQty1 = "Ep" + ep1.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep1.ToString(), out ep2))
                                        baliseQty1 = "Ep" + ep1.ToString("0.#");
                                }
                                if (!(Part.Type == PartType.SheetMetal))
                                {
                                    double ep1 = (double)p.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                                    int ep4;
                                    if (!int.TryParse(ep1.ToString(), out ep4))
                                    {
                                        baliseQty1 = "Ep" + ep1.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep1.ToString(), out ep4))
                                        baliseQty1 = "Ep" + ep1.ToString("0.#");
                                }
                            }
                            // Same name rule as slot 1.
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameNameText))
                            {
                                baliseQty1 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                            }
                            // Same quantity rule as slot 1.
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameQtyText))
                            {
                                if (qty.ToString() != "")
                                {
                                    baliseQty1 = Resources.QtyText + qty;
                                }
                                else if (qty.ToString() == "")
                                {
                                    baliseQty1 = "";
                                }
                            }

                            // Same main-part-name rule as slot 1.
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameAssemblyNameText))
                            {
                                if (p.Master.DisplayName != activePart.DisplayName)
                                {
                                    baliseQty1 = activePart.DisplayName;
                                }
                                else if (p.Master.DisplayName == activePart.DisplayName)
                                {
                                    baliseQty1 = "";
                                }
                            }

                            // 3) lab
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameMaterialText))
                            {
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(stringQtyText);
                                        return;
                                    }

                                    baliseQty2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                }
                                else if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    baliseQty2 = Resources.NoMaterialText;
                                }
                            }
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameThicknessText))
                            {
                                if (Part.Type == PartType.SheetMetal)
                                {
                                    double ep1 = (double)p.Master.SheetMetal.Thickness * 1000;
                                    int ep2;
                                    if (!int.TryParse(ep1.ToString(), out ep2))
                                    {
                                        baliseQty2 = "Ep" + ep1.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep1.ToString(), out ep2))
                                        baliseQty2 = "Ep" + ep1.ToString("0.#");
                                }
                                if (!(Part.Type == PartType.SheetMetal))
                                {
                                    double ep1 = (double)p.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                                    int ep4;
                                    if (!int.TryParse(ep1.ToString(), out ep4))
                                    {
                                        baliseQty2 = "Ep" + ep1.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep1.ToString(), out ep4))
                                        baliseQty2 = "Ep" + ep1.ToString("0.#");
                                }
                            }
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameNameText))
                            {
                                baliseQty2 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                            }
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameQtyText))
                            {
                                if (qty.ToString() != "")
                                {
                                    baliseQty2 = Resources.QtyText + qty;
                                }
                                else if (qty.ToString() == "")
                                {
                                    baliseQty2 = "";
                                }
                            }

                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameAssemblyNameText))
                            {
                                if (p.Master.DisplayName != activePart.DisplayName)
                                {
                                    baliseQty2 = activePart.DisplayName;
                                }
                                else if (p.Master.DisplayName == activePart.DisplayName)
                                {
                                    baliseQty2 = "";
                                }
                            }

                            // 4) lab
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameMaterialText))
                            {
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(stringQtyText);
                                        return;
                                    }

                                    baliseQty3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                }
                                else if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    baliseQty3 = Resources.NoMaterialText;
                                }
                            }
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameThicknessText))
                            {
                                if (Part.Type == PartType.SheetMetal)
                                {
                                    double ep1 = (double)p.Master.SheetMetal.Thickness * 1000;
                                    int ep2;
                                    if (!int.TryParse(ep1.ToString(), out ep2))
                                    {
                                        baliseQty3 = "Ep" + ep1.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep1.ToString(), out ep2))
                                        baliseQty3 = "Ep" + ep1.ToString("0.#");
                                }
                                if (!(Part.Type == PartType.SheetMetal))
                                {
                                    double ep1 = (double)p.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                                    int ep4;
                                    if (!int.TryParse(ep1.ToString(), out ep4))
                                    {
                                        baliseQty3 = "Ep" + ep1.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep1.ToString(), out ep4))
                                        baliseQty3 = "Ep" + ep1.ToString("0.#");
                                }
                            }
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameNameText))
                            {
                                baliseQty3 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                            }
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameQtyText))
                            {
                                if (qty.ToString() != "")
                                {
                                    baliseQty3 = Resources.QtyText + qty;
                                }
                                else if (qty.ToString() == "")
                                {
                                    baliseQty3 = "";
                                }
                            }

                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameAssemblyNameText))
                            {
                                if (p.Master.DisplayName != activePart.DisplayName)
                                {
                                    baliseQty3 = activePart.DisplayName;
                                }
                                else if (p.Master.DisplayName == activePart.DisplayName)
                                {
                                    baliseQty3 = "";
                                }
                            }

                            // 5) lab
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameMaterialText))
                            {
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(stringQtyText);
                                        return;
                                    }

                                    baliseQty4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                }
                                else if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    baliseQty4 = Resources.NoMaterialText;
                                }
                            }
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameThicknessText))
                            {
                                if (Part.Type == PartType.SheetMetal)
                                {
                                    double ep1 = (double)p.Master.SheetMetal.Thickness * 1000;
                                    int ep2;
                                    if (!int.TryParse(ep1.ToString(), out ep2))
                                    {
                                        baliseQty4 = "Ep" + ep1.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep1.ToString(), out ep2))
                                        baliseQty4 = "Ep" + ep1.ToString("0.#");
                                }
                                if (!(Part.Type == PartType.SheetMetal))
                                {
                                    double ep1 = (double)p.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                                    int ep4;
                                    if (!int.TryParse(ep1.ToString(), out ep4))
                                    {
                                        baliseQty4 = "Ep" + ep1.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep1.ToString(), out ep4))
                                        baliseQty4 = "Ep" + ep1.ToString("0.#");
                                }
                            }
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameNameText))
                            {
                                baliseQty4 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                            }
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameQtyText))
                            {
                                if (qty.ToString() != "")
                                {
                                    baliseQty4 = Resources.QtyText + qty;
                                }
                                else if (qty.ToString() == "")
                                {
                                    baliseQty4 = "";
                                }
                            }

                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameAssemblyNameText))
                            {
                                if (p.Master.DisplayName != activePart.DisplayName)
                                {
                                    baliseQty4 = activePart.DisplayName;
                                }
                                else if (p.Master.DisplayName == activePart.DisplayName)
                                {
                                    baliseQty4 = "";
                                }
                            }

                            // on selection l'ordre de concatenation
                            // si balise supprime est laissée avec le combobox à vide on supprime les tirets  reunit les positions des balises dans le tableau
                            var list = new List<string>();
                            // Only non-empty tokens are kept, in slot order 1 to 5. Empty or
                            // unmatched slots therefore do not produce doubled separators.
                            if (balisematerial.ToString() != "")
                            {
                                list.Add(balisematerial.ToString());
                            }

                            if (baliseQty1.ToString() != "")
                            {
                                list.Add(baliseQty1.ToString());
                            }

                            if (baliseQty2.ToString() != "")
                            {
                                list.Add(baliseQty2.ToString());
                            }

                            if (baliseQty3.ToString() != "")
                            {
                                list.Add(baliseQty3.ToString());
                            }

                            if (baliseQty4.ToString() != "")
                            {
                                list.Add(baliseQty4.ToString());
                            }

                            // For example, tokens "S235", "" and "Ep2" with separator "-" give
                            // "S235-Ep2". If every token is empty, the name is empty.
                            chemin = string.Join(Settings.Default.comboBoxSeparator.ToString(), list);

                            double globalItt = iteration;
                            // Incremented once per exported flat pattern across all parts. The
                            // first file is therefore numbered 1.
                            iteration = globalItt + 1;
                            if (Settings.Default.checkBoxAddIncrement.Equals(true))
                            {
                                if (Settings.Default.comboBoxPositionIncrement.Equals(Resources.StartText))
                                {
                                    // Counter at the start, for example "D:\jobs\DXF/12_S235-Ep2".
                                    // The joining slash and underscore are fixed, whatever the
                                    // separator setting.
                                    dateste = dossier + "/" + iteration.ToString() + "_" + chemin;
                                }


                                if (Settings.Default.comboBoxPositionIncrement.Equals(Resources.EndText))
                                {
                                    // Counter at the end, for example "D:\jobs\DXF/S235-Ep2_12".
                                    dateste = dossier + "/" + chemin + "_" + iteration.ToString();
                                }
                            }

                            if (Settings.Default.checkBoxAddIncrement.Equals(false))
                            {
                                // Without the counter, two parts with identical tokens produce the
                                // same path, and the later export targets the earlier file's name.
                                dateste = dossier + "/" + chemin;
                            }

                            // on recupere le dernier datum plan de la piece depliee
                            IDatumPlane Nplan = null;
                            ICollection<IDatumPlane> allPlanDatums = activePart2.DatumPlanes;
                            // Keeps the last datum plane in the flat part's collection. Its frame
                            // orients the view and its master carries the note.
                            foreach (IDatumPlane datum in allPlanDatums)
                            {
                                Nplan = datum;
                            }

                            // on garde la face la compense plane
                            Frame MonPlan = Nplan.Shape.Geometry.Frame;
                            // selectionne la vue en dehors de la piece Frame + zoom extent pour avoir la face plane dans le bon sens
                            Window.ActiveWindow.SetProjection(MonPlan, 0.1);
                            // Zooms to fit after orienting the view on the datum plane's frame, so
                            // the whole flat pattern is in view when it is exported.
                            Window.ActiveWindow.ZoomExtents();
                            // pour avoir toutes les notes d'aide montrées sur la derniere vue

                            if (Settings.Default.notesUnfold.Equals(true))
                            {
                                // pour eviter les bug d'affichage si tole pas definie dans Creo
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    // Material line of the note, taken from the active window's
                                    // part.
                                    zeNotaMatière = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                }
                                else if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    // Without a material the note shows the localized "not
                                    // specified" text, independent of any file-name setting.
                                    zeNotaMatière = stringNoMaterialText;
                                }

                                // Note line with the folded part's Name, which can differ from the
                                // DisplayName used in file names.
                                string ZeFlatName = stringNameText + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                // Thickness rounded to one decimal in the current culture's
                                // format. For example, 0.0015 m gives 1.5, shown as "1,5" under a
                                // French culture.
                                string ZeEp = stringThicknessText + (Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 1)).ToString();
                                string ZeMat = stringMaterialText + zeNotaMatière;
                                // Three lines joined with CRLF: name, thickness, material.
                                string ZeConcatNota = ZeFlatName + "\r\n" + ZeEp + "\r\n" + ZeMat;
                                // The "Notes" layer is looked up in the flat part's own document
                                // and created black on first use. The two branches below differ
                                // only in whether the layer had to be created.
                                Layer LayerForGlobalNote = Window.ActiveWindow.Document.GetLayer("Notes");
                                Layer someLayer1 = null;
                                if (LayerForGlobalNote == null)
                                {
                                    someLayer1 = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);
                                    PointUV temp = PointUV.Origin;
                                    // The note is anchored at its centre on the datum plane's
                                    // origin, with 0.003 passed as the size argument.
                                    Note newNote = Note.Create(Nplan.Master, temp, LocationPoint.Center, 0.003, ZeConcatNota);
                                    newNote.Layer = someLayer1;
                                }
                                else if (LayerForGlobalNote != null)
                                {
                                    someLayer1 = LayerForGlobalNote;
                                    PointUV temp1 = PointUV.Origin;
                                    Note newNote1 = Note.Create(Nplan.Master, temp1, LocationPoint.Center, 0.003, ZeConcatNota);
                                    newNote1.Layer = someLayer1;
                                }
                            }
                            // Exports the current view as DXF to the path without extension. The
                            // reopen step later appends ".dxf" to find the file.
                            Window.ActiveWindow.Export(WindowExportFormat.Dxf, dateste);
                            // Paths are stored without extension, in export order.
                            data.Add(dateste);
                            // Closes the flat part's window, which makes the opened master's
                            // window active again for the next descendant.
                            Window.ActiveWindow.Close();
                        }

                        // Closes the window opened on the master once all of its descendants are
                        // exported.
                        Window.ActiveWindow.Close();
                    }
                    // ---------------------------------------------------------------------------------------------


                    if (details2.Count > 1)
                    {
                        // variable pour numeroter chaque corps deplie
                        int neworder = 0;

                        //zone de boucle si deux corps ou plus de piece unfoldable
                        foreach (IDesignBody d in details2)
                        {
                            // Each body gets its own sheet face. The reset to null makes sure a
                            // blue or largest face found on the previous body is not reused.
                            ICollection<IDesignFace> Faces = d.Faces;
                            FaceForFlatPattern = null;


                            // Same blue-face rule as the single-body branch: exact Color.Blue,
                            // last match wins.
                            foreach (IDesignFace f in Faces)
                            {

                                // on defini la face de depliage si on trouve une face bleu T4
                                Color? customColor = f.Master.GetColor(null);
                                Color colorlimit = Color.Blue;
                                if (customColor == colorlimit)
                                {
                                    FaceForFlatPattern = f.Master;
                                }

                            }


                            // face tole pas definie on cherche la plus grande autre face
                            if (FaceForFlatPattern == null)
                            {
                                // on part de 0 et on cherche la plus grande face
                                double temparea = 0.0;
                                IDesignFace tempDesignFace = null;

                                // on recherche la plus grande face
                                foreach (IDesignFace idf in Faces)
                                {
                                    // Same largest-area fallback, with the first of several equal
                                    // areas kept.
                                    double area = idf.Area;
                                    if (area > temparea)
                                    {
                                        tempDesignFace = idf;
                                        temparea = area;
                                    }
                                }

                                // la plus grande face plus grande que 0
                                FaceForFlatPattern = tempDesignFace.Master;


                            }

                            // pour avoir sur quel part on travaille
                            IPart parent = d.Parent;
                            // on declare la piece a deplier avec la face tole definie selon la procedur ci dessus

                            IDocObject unfolded = parent.Master.SheetMetal.Unfold(FaceForFlatPattern);

                            // on recupere la part a imprimer (depliee) en cours

                            Part comment = unfolded.GetAncestor<Part>();


                            // Opens the part that owns the unfolded object, found with
                            // GetAncestor<Part>. Each body gets its own window, and later reads of
                            // the active window refer to it.
                            Window.Create(comment, true);

                            // pour faire un ++ de variable a chaque iteration et numeroter les fichiers dans l'ordre
                            int globalI = neworder;
                            // Incremented before naming, so a part's first body gets 1.
                            neworder = globalI + 1;


                            Window Zewindow2 = Window.ActiveWindow;
                            // Flat part of this body; tokens and the datum plane are read from it.
                            IPart activePart2 = Zewindow2.ActiveContext.ActivePart;

                            // on cree le nom du fichier suivant le choix de l'utilisateur
                            string chemin = "";
                            // Token slots for this body. Unlike the single-body branch, a missing
                            // material leaves the material token empty in every slot.
                            var baliseQty = "";
                            var baliseQty1 = "";
                            var baliseQty2 = "";
                            var baliseQty3 = "";
                            var baliseQty4 = "";

                            // 1) lab
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameMaterialText))
                            {
                                // Same slot-1 material rule and dot abort as above. A null
                                // material gives an empty token here instead of the "no material"
                                // text.
                                if (activePart2.Master.FlatPattern.FoldedPart.Material != null)
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null && Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(stringQtyText);
                                        return;
                                    }
                                    baliseQty = activePart2.Master.FlatPattern.FoldedPart.Material.Name;
                                }
                                else if (activePart2.Master.FlatPattern.FoldedPart.Material == null)
                                {
                                    baliseQty = "";
                                }
                            }
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameThicknessText))
                            {
                                if (Part.Type == PartType.SheetMetal)
                                {
                                    // Thickness is written into the shared ep rather than a local
                                    // variable. The value computed last is what the note below
                                    // prints.
                                    ep = (double)p.Master.SheetMetal.Thickness * 1000;
                                    int ep2;
                                    if (!int.TryParse(ep.ToString(), out ep2))
                                    {
                                        baliseQty = "Ep" + ep.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep.ToString(), out ep2))
                                        baliseQty = "Ep" + ep.ToString("0.#");
                                }
                                if (!(Part.Type == PartType.SheetMetal))
                                {
                                    ep = (double)p.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                                    int ep4;
                                    if (!int.TryParse(ep.ToString(), out ep4))
                                    {
                                        baliseQty = "Ep" + ep.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep.ToString(), out ep4))
                                        baliseQty = "Ep" + ep.ToString("0.#");
                                }
                            }
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameNameText))
                            {
                                // pour enlever le -ums donné par SpaceClaim pour distinguer certaines piece aux caracteristique identique au niveau composant piece et géométtrie
                                baliseQty = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                            }
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameQtyText))
                            {
                                if (qty.ToString() != "")
                                {
                                    baliseQty = Resources.QtyText + qty;
                                }
                                else if (qty.ToString() == "")
                                {
                                    baliseQty = "";
                                }
                            }

                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameAssemblyNameText))
                            {
                                if (p.Master.DisplayName != activePart.DisplayName)
                                {
                                    baliseQty = activePart.DisplayName;
                                }
                                else if (p.Master.DisplayName == activePart.DisplayName)
                                {
                                    baliseQty = "";
                                }
                            }

                            // 2) lab
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameMaterialText))
                            {
                                // Slots 2 to 5 here read the active window's part material. Null
                                // gives an empty token, so no "no material" text ever reaches a
                                // multi-body file name.
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(stringQtyText);
                                        return;
                                    }
                                    baliseQty1 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                }
                                else if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    baliseQty1 = "";
                                }
                            }
                            // Slot 2 thickness, formatted as in slot 1 and stored in ep as well.
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameThicknessText))
                            {
                                if (Part.Type == PartType.SheetMetal)
                                {
                                    ep = (double)p.Master.SheetMetal.Thickness * 1000;
                                    int ep2;
                                    if (!int.TryParse(ep.ToString(), out ep2))
                                    {
                                        baliseQty1 = "Ep" + ep.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep.ToString(), out ep2))
                                        baliseQty1 = "Ep" + ep.ToString("0.#");
                                }
                                if (!(Part.Type == PartType.SheetMetal))
                                {
                                    ep = (double)p.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                                    int ep4;
                                    if (!int.TryParse(ep.ToString(), out ep4))
                                    {
                                        baliseQty1 = "Ep" + ep.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep.ToString(), out ep4))
                                        baliseQty1 = "Ep" + ep.ToString("0.#");
                                }
                            }
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameNameText))
                            {
                                baliseQty1 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                            }
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameQtyText))
                            {
                                if (qty.ToString() != "")
                                {
                                    baliseQty1 = Resources.QtyText + qty;
                                }
                                else if (qty.ToString() == "")
                                {
                                    baliseQty1 = "";
                                }
                            }

                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameAssemblyNameText))
                            {
                                if (p.Master.DisplayName != activePart.DisplayName)
                                {
                                    baliseQty1 = activePart.DisplayName;
                                }
                                else if (p.Master.DisplayName == activePart.DisplayName)
                                {
                                    baliseQty1 = "";
                                }
                            }

                            // 3) lab
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameMaterialText))
                            {
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(stringQtyText);
                                        return;
                                    }
                                    baliseQty2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                }
                                else if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    baliseQty2 = "";
                                }
                            }
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameThicknessText))
                            {
                                if (Part.Type == PartType.SheetMetal)
                                {
                                    ep = (double)p.Master.SheetMetal.Thickness * 1000;
                                    int ep2;
                                    if (!int.TryParse(ep.ToString(), out ep2))
                                    {
                                        baliseQty2 = "Ep" + ep.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep.ToString(), out ep2))
                                        baliseQty2 = "Ep" + ep.ToString("0.#");
                                }
                                if (!(Part.Type == PartType.SheetMetal))
                                {
                                    ep = (double)p.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                                    int ep4;
                                    if (!int.TryParse(ep.ToString(), out ep4))
                                    {
                                        baliseQty2 = "Ep" + ep.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep.ToString(), out ep4))
                                        baliseQty2 = "Ep" + ep.ToString("0.#");
                                }
                            }
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameNameText))
                            {
                                baliseQty2 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                            }
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameQtyText))
                            {
                                if (qty.ToString() != "")
                                {
                                    baliseQty2 = Resources.QtyText + qty;
                                }
                                else if (qty.ToString() == "")
                                {
                                    baliseQty2 = "";
                                }
                            }

                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameAssemblyNameText))
                            {
                                if (p.Master.DisplayName != activePart.DisplayName)
                                {
                                    baliseQty2 = activePart.DisplayName;
                                }
                                else if (p.Master.DisplayName == activePart.DisplayName)
                                {
                                    baliseQty2 = "";
                                }
                            }

                            // 4) lab
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameMaterialText))
                            {
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(stringQtyText);
                                        return;
                                    }
                                    baliseQty3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                }
                                else if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    baliseQty3 = "";
                                }
                            }
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameThicknessText))
                            {
                                if (Part.Type == PartType.SheetMetal)
                                {
                                    ep = (double)p.Master.SheetMetal.Thickness * 1000;
                                    int ep2;
                                    if (!int.TryParse(ep.ToString(), out ep2))
                                    {
                                        baliseQty3 = "Ep" + ep.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep.ToString(), out ep2))
                                        baliseQty3 = "Ep" + ep.ToString("0.#");
                                }
                                if (!(Part.Type == PartType.SheetMetal))
                                {
                                    ep = (double)p.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                                    int ep4;
                                    if (!int.TryParse(ep.ToString(), out ep4))
                                    {
                                        baliseQty3 = "Ep" + ep.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep.ToString(), out ep4))
                                        baliseQty3 = "Ep" + ep.ToString("0.#");
                                }
                            }
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameNameText))
                            {
                                baliseQty3 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                            }
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameQtyText))
                            {
                                if (qty.ToString() != "")
                                {
                                    baliseQty3 = Resources.QtyText + qty;
                                }
                                else if (qty.ToString() == "")
                                {
                                    baliseQty3 = "";
                                }
                            }

                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameAssemblyNameText))
                            {
                                if (p.Master.DisplayName != activePart.DisplayName)
                                {
                                    baliseQty3 = activePart.DisplayName;
                                }
                                else if (p.Master.DisplayName == activePart.DisplayName)
                                {
                                    baliseQty3 = "";
                                }
                            }

                            // 5) lab
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameMaterialText))
                            {
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(stringQtyText);
                                        return;
                                    }
                                    baliseQty4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                }
                                else if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    baliseQty4 = "";
                                }
                            }
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameThicknessText))
                            {
                                if (Part.Type == PartType.SheetMetal)
                                {
                                    ep = (double)p.Master.SheetMetal.Thickness * 1000;
                                    int ep2;
                                    if (!int.TryParse(ep.ToString(), out ep2))
                                    {
                                        baliseQty4 = "Ep" + ep.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep.ToString(), out ep2))
                                        baliseQty4 = "Ep" + ep.ToString("0.#");
                                }
                                if (!(Part.Type == PartType.SheetMetal))
                                {
                                    ep = (double)p.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                                    int ep4;
                                    if (!int.TryParse(ep.ToString(), out ep4))
                                    {
                                        baliseQty4 = "Ep" + ep.ToString("0.#").Replace(".", ",");
                                    }
                                    else if (int.TryParse(ep.ToString(), out ep4))
                                        baliseQty4 = "Ep" + ep.ToString("0.#");
                                }
                            }
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameNameText))
                            {
                                baliseQty4 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                            }
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameQtyText))
                            {
                                if (qty.ToString() != "")
                                {
                                    baliseQty4 = Resources.QtyText + qty;
                                }
                                else if (qty.ToString() == "")
                                {
                                    baliseQty4 = "";
                                }
                            }

                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameAssemblyNameText))
                            {
                                if (p.Master.DisplayName != activePart.DisplayName)
                                {
                                    baliseQty4 = activePart.DisplayName;
                                }
                                else if (p.Master.DisplayName == activePart.DisplayName)
                                {
                                    baliseQty4 = "";
                                }
                            }

                            // on selection l'ordre de concatenation
                            // si balise supprime est laissée avec le combobox à vide on supprime les tirets et on reunit les positions des balises dans le tableau
                            var list1 = new List<string>();

                            // Empty tokens are dropped, as in the single-body branch.
                            if (baliseQty.ToString() != "")
                            {
                                list1.Add(baliseQty.ToString());
                            }

                            if (baliseQty1.ToString() != "")
                            {
                                list1.Add(baliseQty1.ToString());
                            }

                            if (baliseQty2.ToString() != "")
                            {
                                list1.Add(baliseQty2.ToString());
                            }

                            if (baliseQty3.ToString() != "")
                            {
                                list1.Add(baliseQty3.ToString());
                            }

                            if (baliseQty4.ToString() != "")
                            {
                                list1.Add(baliseQty4.ToString());
                            }


                            // Joined with the separator setting, for example "S235-Ep2".
                            chemin = string.Join(Settings.Default.comboBoxSeparator.ToString(), list1);

                            double globalItt = iteration;
                            // The global counter keeps running across bodies and parts, alongside
                            // the per-part neworder.
                            iteration = globalItt + 1;
                            if (Settings.Default.checkBoxAddIncrement.Equals(true))
                            {
                                if (Settings.Default.comboBoxPositionIncrement.Equals(Resources.StartText))
                                {
                                    dateste = dossier + "/" + iteration.ToString() + "_" + chemin;
                                }

                                if (Settings.Default.comboBoxPositionIncrement.Equals(Resources.EndText))
                                {
                                    dateste = dossier + "/" + chemin + "_" + iteration.ToString();
                                }
                            }

                            if (Settings.Default.checkBoxAddIncrement.Equals(false))
                            {
                                // Without the global counter the body number is appended so the
                                // bodies of one part get distinct files. For example, the third
                                // body gives "D:\jobs/S235-Ep2_3".
                                dateste = dossier + "/" + chemin + "_" + neworder.ToString();
                            }

                            // on recupere le dernier datum plan de la piece depliee
                            IDatumPlane Nplan = null;
                            ICollection<IDatumPlane> allPlanDatums = activePart2.DatumPlanes;
                            // As above, the last datum plane of the flat part orients the view and
                            // holds the note.
                            foreach (IDatumPlane datum in allPlanDatums)
                            {
                                Nplan = datum;
                            }

                            // on garde la face la compense plane
                            Frame MonPlan = Nplan.Shape.Geometry.Frame;
                            // selectionne la vue en dehors de la piece Frame + zoom extent pour avoir la face plane dans le bon sens
                            Window.ActiveWindow.SetProjection(MonPlan, 0.1);
                            Window.ActiveWindow.ZoomExtents();
                            // pour avoir toutes les notes d'aide montrées sur la derniere vue

                            if (Settings.Default.notesUnfold.Equals(true))
                            {
                                // pour eviter les bug d'affichage si tole pas definie dans Creo
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    zeNotaMatière = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                }
                                else if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    zeNotaMatière = stringNoMaterialText;
                                }

                                string ZeFlatName = stringNameText + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                // Prints ep without rounding. ep holds the thickness from the last
                                // thickness token computed, or, when no slot selects thickness,
                                // the value set before the body loop.
                                string ZeEp = stringThicknessText + ep.ToString();
                                string ZeMat = stringMaterialText + zeNotaMatière;
                                string ZeConcatNota = ZeFlatName + "\r\n" + ZeEp + "\r\n" + ZeMat;
                                Layer LayerForGlobalNote = Window.ActiveWindow.Document.GetLayer("Notes");
                                Layer someLayer1 = null;
                                if (LayerForGlobalNote == null)
                                {
                                    someLayer1 = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);
                                    PointUV temp = PointUV.Origin;
                                    Note newNote = Note.Create(Nplan.Master, temp, LocationPoint.Center, 0.003, ZeConcatNota);
                                    newNote.Layer = someLayer1;
                                }
                                else if (LayerForGlobalNote != null)
                                {
                                    someLayer1 = LayerForGlobalNote;
                                    PointUV temp1 = PointUV.Origin;
                                    Note newNote1 = Note.Create(Nplan.Master, temp1, LocationPoint.Center, 0.003, ZeConcatNota);
                                    newNote1.Layer = someLayer1;
                                }
                            }
                            // Exports this body's flat view. Each body yields one file, whose path
                            // is added to data.
                            Window.ActiveWindow.Export(WindowExportFormat.Dxf, dateste);
                            data.Add(dateste);
                            // Closes the body's flat window before the next body is unfolded.
                            Window.ActiveWindow.Close();
                        }

                        // Closes the master's window after all bodies are exported.
                        Window.ActiveWindow.Close();
                    }
                }
            }

            // on choisit soit de ouvrir automatiquement le fichier dxf fraichement généré (même dans le cas d'un fichier avec plusieurs pieces)
            if (Settings.Default.OuvertureAutoDXF.Equals(true))
            {
                // Optional reopen step. Every exported file is opened in the order it was written
                // and tidied through scripts and layer settings.
                foreach (string p in data)
                {
                    // Appends the extension that the DXF export added to the stored path.
                    string totot = p + ".dxf";
                    ImportOptions importOptions = null;
                    // Opens the DXF with null import options, which becomes the active window that
                    // the following script commands act on.
                    SpaceClaim.Api.V22.Document.Open(totot, importOptions);

                    // on lance une macro après l'ouverture du fichier pour faire le "ménage"
                    ScriptEnvironment environment = SpaceClaim.Api.V22.Unsupported.ScriptEnvironment.GetOrCreate(false);
                    // Script commands run in the newly opened document: delete empty layers, then
                    // select the first datum plane and activate it as the sketch plane. Their
                    // boolean results are not checked.
                    bool bla8 = environment.RunCommand("result = Layers.DeleteEmpties()");
                    bool bla4 = environment.RunCommand("datumToActivate = Selection.Create(GetRootPart().DatumPlanes[0])");
                    bool bla6 = environment.RunCommand("result = SketchPlane.ActivateDatum(Selection.Create(GetRootPart().DatumPlanes[0]))");

                    // code pour remettre la couleur par defaut des lignes et appliquer la couleur du layer de coupe
                    Window.ActiveWindow.InteractionMode = InteractionMode.Solid;
                    // Reads the reopened document and its main part. The code below assumes it has
                    // at least one datum plane, since it indexes the first.
                    Document doc1 = Window.ActiveWindow.Document;
                    Part comment = Window.ActiveWindow.Document.MainPart;
                    ICollection<DatumPlane> DatumPlaneAll = comment.DatumPlanes;
                    List<DatumPlane> DatumPlane = new List<DatumPlane>();
                    // Copies the datum plane collection into a list so the first plane can be
                    // taken by index.
                    foreach (DatumPlane DatumPlane1 in DatumPlaneAll)
                    {
                        DatumPlane.Add(DatumPlane1);
                    }

                    // Curves lying on the first datum plane, which hold the imported DXF geometry.
                    ICollection<DesignCurve> AllBodies = DatumPlane[0].Curves;

                    // Layers are looked up by their localized resource names. Any that are missing
                    // come back null and are skipped.
                    Layer layer = doc1.GetLayer(Resources.LayerNameDefaultText);
                    Layer Dimension = doc1.GetLayer(Resources.LayerNameDimensionText);
                    Layer CotePliage = doc1.GetLayer(Resources.LayerNameCotePliageText);
                    Layer BendUp = doc1.GetLayer(Resources.LayerNameBendUpText);
                    Layer BendDown = doc1.GetLayer(Resources.LayerNameBendDownText);
                    // Clears each curve's own colour so that it shows the colour of its layer.
                    foreach (DesignCurve Body in AllBodies)
                    {
                        ((DocObject)Body).SetColor(null, null);
                    }

                    DocObject scene = Window.ActiveWindow.Scene;
                    // Cut colour from the settings, applied to the default layer below. Curves on
                    // that layer then take this colour, since their own colour was cleared.
                    Color ok = Settings.Default.CB_color_cutText;
                    if (layer != null)
                    {
                        layer.SetColor(null, ok);
                    }

                    if (BendUp != null)
                    {
                        // Bend-up and bend-down layers are made visible when they exist.
                        BendUp.SetVisible(null, true);
                    }

                    if (BendDown != null)
                    {
                        BendDown.SetVisible(null, true);
                    }
                }
            }
        }

        /// <summary>
        /// Faces selected in the active window's context, or an empty array when no window is open,
        /// so callers never get null.
        /// </summary>
        private static ICollection<IDesignFace> SelectedFaces
        {
            get
            {
                //
                // Store the array in a local variable.
                //
                Window window = Window.ActiveWindow;
                // ActiveContext of a non-null window supplies the current selection filtered to
                // design faces.
                if (window != null) return window.ActiveContext.GetSelection<IDesignFace>();
                // An empty array stands for "no selection", so a caller can iterate without
                // checking for null.
                return new IDesignFace[0];
            }
        }
    }
}
