using System;
using System.Collections.Generic;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Runtime.InteropServices;
using Cryptlex;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.Api.V22;
using SpaceClaim.AddInLibrary;
using Color = System.Drawing.Color;
using Document = SpaceClaim.Api.V22.Document;
using MessageBox = System.Windows.Forms.MessageBox;
using Application = SpaceClaim.Api.V22.Application;
using Curve = SpaceClaim.Api.V22.Geometry.Curve;
using Line = SpaceClaim.Api.V22.Geometry.Line;
using SpaceClaim.Api.V22.Examples.Properties;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// This command unfolds each unique sheet-metal part of the active assembly, exports one DXF
    /// per part (or per body), and can add notes, marking outlines and auto-reopen the files.
    /// </summary>
    class DXFGoodStructureAllCapsule : CommandCapsule
    {
        public const string CommandName = "EvleNia.DXFGoodStructureAll";

        /// <summary>
        /// Returns the selected faces of the active window, or an empty array when no window is
        /// open, so callers never get null.
        /// </summary>
        static ICollection<IDesignFace> SelectedFaces
        {
            get
            {
                var window = Window.ActiveWindow;
                if (window != null)

                    return window.ActiveContext.GetSelection<IDesignFace>();

                return new IDesignFace[0];
            }
        }


        public DXFGoodStructureAllCapsule()
            : base(CommandName, 
            Properties.Resources.DXFGoodStructureAllText,
            Properties.Resources.DXFLinked, 
            Properties.Resources.DXFGoodStructureAllHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // The command starts disabled, and OnUpdate enables it only after the licence check.
            command.IsEnabled = false;
        }

        /// <summary>
        /// Runs on every UI refresh: the command is enabled only with a valid licence or trial and
        /// an active window.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            //On regarde s'il y a une fenêtre active
            var window = Window.ActiveWindow;

            // IsEnabled is cleared before the checks, so every path that does not reach the
            // success branch leaves the command off.
            command.IsEnabled = false;

            try
            {
                // The product data and id are set again on every update before the status is read.
                // Any LexActivatorException leaves the command disabled, because IsEnabled was
                // cleared first.
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                var status = LexActivator.IsLicenseGenuine();
                var trialStatus = LexActivator.IsTrialGenuine();

                // The non-short-circuit | evaluates both checks. The command is enabled when
                // either the licence or the trial returns status 0, and only if a window is open.
                if (status ==0 | trialStatus ==0)
                {
                    command.IsEnabled = window != null;
                }
            }
            catch (LexActivatorException)
            {
                
            }
           
        }

        /// <summary>
        /// The steps run in a fixed order: resolve the output folder, delete presentations, run the
        /// Qty step, export each unique part, then optionally reopen the files. A return at any
        /// point leaves earlier files in place.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            //On récupère la fenêtre active
            Window window = Window.ActiveWindow;

            //On passe en mode "3D seulement" pour éviter d'avoir une sélection de face 2D
            window.InteractionMode = InteractionMode.Solid;
                                  
            //On récupère le document
            Document doc = window.Document;

            //On récupère le doc principal
            Part mainPart = doc.MainPart;

            //On récupère les messages dans le langage correspondant
            System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.CurrentCulture;
          
            string messageBoxSave = "";
            string messageMatEmpty = "";
            string NoMaterialText = "";
            string txt_notes_epaisseur = "";
            string txt_notes_matiere = "";
            string txt_notes_nom = "";
            string txt_notes_message = "";


            // The messages follow the Windows UI language. French and Italian have their own
            // texts, and every other language falls through to English.
            if (ci.ThreeLetterWindowsLanguageName =="FRA")
            {
                messageBoxSave= "Le fichier doit être sauvegardé afin de continuer.";
                messageMatEmpty= "Le fichier doit être en tôle.";
                NoMaterialText= "Matière non renseignée";
                txt_notes_epaisseur = "Epaisseur : ";
                txt_notes_matiere = "Matière : ";
                txt_notes_nom = "Nom : ";
                txt_notes_message = "Le nom de la matière contient un . dans son nom de fichier";

            }
            // This condition is exactly "neither French nor Italian", so exactly one of the three
            // blocks sets the strings.
            if (ci.ThreeLetterWindowsLanguageName != "FRA" & ci.ThreeLetterWindowsLanguageName != "ITA")
            {
                messageBoxSave = "File must be saved to continue";
                messageMatEmpty = "File must be sheetmetal.";
                NoMaterialText = "Material not specifed";
                txt_notes_epaisseur = "Thickness: ";
                txt_notes_matiere = "Material: ";
                txt_notes_nom = "Name: ";
                txt_notes_message = "Material names contains a point. Please modify it";

            }
            if (ci.ThreeLetterWindowsLanguageName == "ITA")
            {
                messageBoxSave = "Il file deve essere salvato per poter continuare";
                messageMatEmpty = "Il file deve essere di lamiera";
                NoMaterialText = "Materiale non specificato";
                txt_notes_epaisseur = "Spessore: ";
                txt_notes_matiere = "Materiale: ";
                txt_notes_nom = "Nome: ";
                txt_notes_message = "I nomi dei materiali contengono un punto";
            }

            // This is the path of the saved document, and it is empty when the document has never
            // been saved.
            string dossier = Window.ActiveWindow.Document.Path;
            string dossier2="";
            string notes_material = "";
            string filename = "";

            //nom du fichier avec le prefixe les paramètres
            string filename_total = "";

            //compteur pour la numérotation des fichiers
            double hl = 0;
       
            //On récupère l'emplacement de la dernière sauvegarde du fichier
            if (Settings.Default.radioPathSpaceClaim.Equals(true))
            {


                // An unsaved document has an empty path. The user is asked to save and the Save
                // command is run. If the path is still empty afterwards (for example, the dialog
                // was cancelled), the command stops before anything is written.
                if (dossier == "")
                {
                    MessageBox.Show(messageBoxSave);
                    SpaceClaim.Api.V22.Command.Execute("Save");
                    dossier = Window.ActiveWindow.Document.Path;
                    if (dossier == "")
                    {
                       
                        return;
                    }
                    
                }

                // GetDirectoryName keeps only the folder of the saved file, so the DXF files go
                // next to the document.
                if (!(dossier == ""))
                {
                    dossier2 = System.IO.Path.GetDirectoryName(dossier);
                }
                
               

            }

            //On récupère le chemin dans le dossier
            if (Settings.Default.radioPathStep.Equals(true))
            {
               
                //On vérifie que le fichier contient unne propriété "dossier" créé par SW
                if (doc.CustomProperties.ContainsKey("folder"))
                {
                    //On récupère le path entré dans la propriété "dossier" (en passe par un string)
                    dossier2 = doc.CustomProperties["folder"].Value.ToString();

                }
                else
                {
                    if (dossier == "")
                    {
                        MessageBox.Show(messageBoxSave);
                        SpaceClaim.Api.V22.Command.Execute("Save");
                        dossier = Window.ActiveWindow.Document.Path;
                        if (dossier == "")
                        {

                            return;
                        }

                    }

                    if (!(dossier == ""))
                    {
                        dossier2 = System.IO.Path.GetDirectoryName(dossier);
                    }
                    
                }

            }

            if (Settings.Default.radioPathFolder.Equals(true))
            {

                // A fixed folder from the settings replaces any folder chosen above when this
                // option is set.
                dossier2 = Settings.Default.TextBoxPathFolder;
            }



            //Modification du chemin du dossier en fonction des paramètres de créations des sous-dossiers
            if (Settings.Default.SousDossierDXF.Equals(true)  & Settings.Default.add_name_assembly.Equals(false))
            {
                // If dossier2 is still empty here, this appends to an empty string, and the
                // resulting "\DXF" is a path relative to the drive root.
                dossier2 += "\\DXF";

                //on crée le sous-dossier s'il n'existe pas déjà
                if (!Directory.Exists(dossier2))
                {
                    // CreateDirectory only runs when the folder is missing, so running the command
                    // again reuses the same folder.
                    Directory.CreateDirectory(dossier2);
                }
            }

            if (Settings.Default.SousDossierDXF.Equals(true) & Settings.Default.add_name_assembly.Equals(true)  )
            {
                dossier2 = dossier2 + "\\DXF_" + mainPart.DisplayName;


                //on crée le sous-dossier s'il n'existe pas déjà
                if (!Directory.Exists(dossier2))
                {
                    Directory.CreateDirectory(dossier2);
                }
            }


            // This step runs after the DXF subfolder steps, so it nests one level deeper. For
            // example, with both options set, "C:\Proj" becomes "C:\Proj\DXF_Asm\Asm".
            if (Settings.Default.folderNomAsmDXF.Equals(true))
            {

                dossier2 = dossier2 + "\\" + mainPart.DisplayName;


                //on crée le sous-dossier s'il n'existe pas déjà
                if (!Directory.Exists(dossier2))
                {
                    Directory.CreateDirectory(dossier2);
                }
            }



            #region METHODES

            //BOUTON PRES
            //On efface les pres
            var parts = mainPart.GetDescendants<IPart>();
            // Presentation parts are removed by deleting their parent before the export. The
            // IsDeleted check skips entries whose parent was already deleted earlier in the same
            // loop.
            foreach (var presPart in parts)
            {
                if (presPart.Type == PartType.Presentation)
                {
                    if (presPart.IsDeleted)
                        continue;

                    ((IDeletable)presPart.Parent).Delete();
                }
            }

            //On récupère les composants
            var comps = mainPart.GetDescendants<IComponent>();

            //s'il y des corps multibody, on ne lance pas la commande
            bool multibody = false;

            //Si un composant a plusieurs corps, on lance pas la commande QTY
            foreach (IComponent comp in comps)
            {
                // One component with more than one body is enough to mark the whole assembly as
                // multibody.
                var designBodies = comp.Content.Bodies;
               
                if (designBodies.Count > 1)
                {
                    multibody = true;
                }
            
            }

            
            //on lance la commande QTY pour ajour des propriété seulement s'il n'y pas de multicorps
            if (multibody == false)
            {
                // CreateQTY writes the Qty properties that are read further down. When it is
                // skipped for multibody assemblies, Qty keeps whatever value each part already
                // had, or is empty.
                Command.Execute("EvleNia.CreateQTY");
            }


            //Si on a les multibodies, on prévient l'utilisateur
            System.Windows.Forms.DialogResult dialogResult;
            if (multibody== true)
            {

                // The user can stop here. Answering Yes carries on without the Qty step.
                dialogResult = MessageBox.Show(Properties.Resources.messageDXFMultibodies, "Avertissement", 
                    System.Windows.Forms.MessageBoxButtons.YesNo);
            
                    if (dialogResult == System.Windows.Forms.DialogResult.No)
                        return;

                
            }

           

            //BOUTON DXF

            //Liste pour les exports
            List<string> listParts = new List<string>();
            // Masters are tracked here to keep each part to a single export.
            List<Part> listMasterParts = new List<Part>();

            string billofmaterials = "";

            //on retrouve les composants dans l'assemblage GetDescendants soit les pièces des sous-assemblages
            parts = mainPart.GetDescendants<IPart>();

            //On fait une boucle avec l'ensemble des pièces
            foreach (IPart iPart in parts)
            {
                //on teste s'il y a un master identique, si c'est le cas, on ne rentre pas dans la boucle.
                if (listMasterParts.Contains(iPart.Master))
                {
                    continue;
                }

                    //puis, on ajoute le Master à la liste de tous les parts (s'il n'y est pas déjà)
                    
                listMasterParts.Add(iPart.Master);


                //cf aligment upwards.scscript. s'il n'y a pas de body on passe à la suite.
                if (iPart.IsEmpty)
                {
                    continue;
                }

                var bodies = iPart.Bodies;




                //s'il n'y a pas de corps, on passe à la suite
                if (bodies.Count == 0)
                {
                    continue;
                }


                //Si c'est un SheetMetal non déplié
                if (iPart.Type.ToString() != "SheetMetal")
                {
                    continue;
                }


                if (iPart.Type.ToString() == "SheetMetal")
                {
                    //on liste l'épaisseur  pour s'en servir plus tard 
                    double epaisseurDXF = iPart.Master.SheetMetal.Thickness * 1000;

                    //on créé une variable pour récupérer la qty dans les custom properties puis on  l'affiche de la custom property QTY
                    string QTYValue = "";
                    // Qty stays empty when the property is missing. The naming rules below then
                    // drop the quantity part.
                    if (iPart.Master.CustomProperties.ContainsKey("Qty"))
                    {
                        QTYValue = iPart.Master.CustomProperties["Qty"].Value.ToString();
                    }
                    
                    //On crée une nouvelle fenêtre avec la pièce source
                    Window.Create(iPart.Master, true);

                    //On récupère la pièce source pour faire l'intersection entre la pièce non dépliée et les surfaces dépliées.
                    IPart sourcePart = Window.ActiveWindow.ActiveContext.ActivePart;

                    //On créé une variable pour la face Master du flat pattern
                    var FlatFace = (DesignFace)null;

                    //On crée une liste des bodies de la pièce pour unfold
                    var designBodies = iPart.Bodies;

                    //Si on n'a qu'un seul corp dans la pièce
                    if (designBodies.Count == 1)
                    {


                        foreach (IDesignBody body in designBodies)
                        {
                            //On récupère la face du flat pattern (Master)
                            var faces = body.Faces;
                            foreach (IDesignFace face in faces)
                            {

                                var myColor = face.Master.GetColor(null);

                                //s'il y a une face bleue on la prend pour unfold. Bad practice. Une face correcte n'est pas forcément bleue.
                                if (myColor == Color.Blue)
                                {
                                    FlatFace = face.Master;
                                }
                        
                            }

                            // sinon on prend la plus grande surface pour unfold cf Aligment upward
                            if (FlatFace == null)
                            {
                                double maxArea = 0;
                                IDesignFace face2 = null;
                                foreach (var face in faces)
                                {
                                    double faceArea = face.Area;
                                    if (faceArea > maxArea)
                                    {
                                        face2 = face;
                                        maxArea = faceArea;
                                    }
                                }

                                // If every face has area 0 or less, face2 is still null at this
                                // point.
                                FlatFace = face2.Master;
                            }

                            //on prend la partie du body
                            var designPart = body.Parent;
                           
                            //on prépare le flat pattern, on le récupère dans partUnfold
                            IDocObject partUnfold = designPart.Master.SheetMetal.Unfold(FlatFace);


                            //on recupère la pièce à déplier du flat pattern pour aller récupérer les composants de celle-ci
                            var flatparts = Window.ActiveWindow.ActiveContext.ActivePart.Components;


                        }

                        //on recupère tous les parts de la pièce source
                        var parts2 = sourcePart.GetDescendants<IPart>();


                        //pour chaque part qui se trouve dans ce composant
                        foreach (IPart iPart3 in parts2)
                        {
                            //On ouvre le composant à unfold pour pouvoir déterminer le plan de visée
                            Window.Create(iPart3.Master, true);
                            Window win2 = Window.ActiveWindow;

                            //On récupère la pièce non dépliée pour faire l'intersection avec la pièce dépliée
                            IPart sketchPart = win2.ActiveContext.ActivePart;

                            //***********************************RECUPERATION DES SURFACES HORS PLIS****************************
                            if (Settings.Default.CheckB_marquage.Equals(true))
                            {
                                //on crée un calque pour ranger les courbes sur les surfaces hors plis
                                var calque_hors_plis = doc.GetLayer("marquage");

                                //on teste s'il n'existe pas déjà
                                if (calque_hors_plis == null)
                                {
                                    //on le crée alors
                                    calque_hors_plis = Layer.Create(doc, "marquage", Settings.Default.LayerColorMarquage);

                                }


                                var bodies3 = sketchPart.Bodies;
                                IDesignFace f_base = FlatFace;
                                var base_shape = FlatFace.Shape;

                                // This assumes the unfold face is planar, since its plane is the
                                // reference for the coplanar test.
                                var base_plane = base_shape.GetGeometry<Plane>();

                                foreach (IDesignBody body3 in bodies3)
                                {
                                    var faces3 = body3.Faces;
                                    foreach (IDesignFace faceCourante in faces3)
                                    {
                                        // Faces are skipped if they are the base face itself, are
                                        // not planar, or are already black. Black is used as a
                                        // temporary mark in the steps below.
                                        if (f_base == faceCourante) continue;

                                        // Only planar faces can be compared plane to plane.
                                        if (faceCourante.Shape.Geometry.GetType() != typeof(Plane)) continue;

                                        if (faceCourante.Master.GetColor(null) == Color.Black) continue;


                                        var f_shape = faceCourante.Shape;

                                        var f_plane = f_shape.GetGeometry<Plane>();

                                        //si la face est coplanaire avec la face de base, on la colorise en noir
                                        if (AddInHelper.isCooincident(base_plane, f_plane))
                                        {
                                            faceCourante.Master.SetColor(null, Color.Black);
                                        }
                                    }
                                }

                                foreach (IDesignBody body2 in bodies3)
                                {
                                    var faces2 = body2.Faces;
                                    //on met la valeur 0 par défaut
                                    double maxArea2 = 0;
                                    //on créér un face 
                                    IDesignFace face3 = null;

                                    //on scanne chacune des faces pour trouver c'est la plus grande
                                    //on ne cherche que les surfaces en noir
                                    foreach (var face2 in faces2)
                                    {
                                        if (face2.Master.GetColor(null) != Color.Black)
                                            continue;

                                        //on récupère la surface
                                        double face2Area = face2.Area;

                                        //on la compare avec la surface max
                                        if (face2Area > maxArea2)
                                        {
                                            //on met la face comme face max
                                            face3 = face2;
                                            //on met à jour la plus grande surface
                                            maxArea2 = face2Area;
                                        }

                                    }

                                    //On scanne une deuxième fois les autres faces en noir coplanaires à la face de base pour recopier leurs arêtes dans le calque
                                    foreach (var face2 in faces2)
                                    {
                                        //on ne traite pas la plus grande face noire
                                        if (face3 == face2)
                                            continue;

                                        if (face2.Master.GetColor(null) != Color.Black)
                                        {
                                            continue;
                                        }

                                        var face2_shape = face2.Shape;
                                        var face2_plan = face2_shape.GetGeometry<Plane>();

                                        // Coplanarity is checked again against the base plane
                                        // before the edges are copied.
                                        if (AddInHelper.isCooincident(base_plane, face2_plan))
                                        {
                                            //on récupère le périmètre pour recréer une géométrie dans un nouveau calque
                                            var Edges2 = face2.Edges;

                                            foreach (var edge2 in Edges2)
                                            {
                                                // Each edge becomes a design curve in the opened
                                                // part, then is moved to the marking layer.
                                                var output = DesignCurve.Create(sketchPart, edge2.Shape);
                                                output.Master.Layer = calque_hors_plis;
                                            }
                                        }
                                    }
                                }

                                //on enleve la couleur de toutes les faces.
                                foreach (var body4 in bodies3)
                                {
                                    var faces4 = body4.Faces;

                                    foreach (var face in faces4)
                                    {
                                        var face_sans_couleur = face.Master;
                                        face_sans_couleur.SetColor(null, null);
                                    }
                                }

                                //On choisit la découpe avec l'extraedge
                                var script2 = ScriptEnvironment.GetOrCreate(false);
                                // The script runs FixExtraEdges on the active window after
                                // marking. It only runs when marking is enabled.
                                var script2_result = script2.RunCommand(string.Format("result = FixExtraEdges.FindAndFix()"));
                        }

                            //***********************************FIN RECUPERATION DES SURFACES HORS PLIS****************************

                            //variable pour le nom en fonction des paramêtres
                            string prefixe = dossier2 +"/";
                            string filename1 = "";
                            string filename2 = "";
                            string filename3 = "";
                            string filename4 = "";
                            string filename5 = "";

                            //Nom1
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameMaterialText) )
                            {
                                //si le fichier a une matière précise
                                if (win2.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Material != null)


                                {
                                    //On vérifie que le nom du matériaux ne présente pas un point
                                    if (win2.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Material.Name.Contains(".") )
                                    {
                                        // A material name containing a point stops the whole
                                        // command. DXF files already exported stay on disk, and
                                        // the windows opened for this part stay open.
                                        MessageBox.Show(txt_notes_message);
                                        return;
                                    }


                                    filename1= win2.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Material.Name;
                                    

                                }

                                //si le fichier n'a pas de matière précise, alors on reprend la valeur de la pièce non dépliée (cf material from source document do the unfold)
                                if (win2.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Material == null)
                                {
                                    // Whether a missing material appears as the "no material" text
                                    // or as nothing depends on checkBoxSuppressEmptyMaterial, and
                                    // this applies to slot 1 only. Slots 2 to 5 always use the
                                    // text in the single-body path.
                                    if (Settings.Default.checkBoxSuppressEmptyMaterial.Equals(false))
                                    {
                                        filename1 = Resources.NoMaterialText;
                                    }

                                    if (Settings.Default.checkBoxSuppressEmptyMaterial.Equals(true))
                                    {
                                        filename1 = "";
                                    }


                                }


                            }

                           //si c'est l'épaisseur de la piece
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameThicknessText))
                                {

                                //si c'est un sheetmetal on reprend l'épaisseur de la pièce
                                if (sourcePart.Type == PartType.SheetMetal)
                                {
                                    epaisseurDXF = iPart.Master.SheetMetal.Thickness * 1000;

                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    // The thickness in millimetres is turned to text and tried as
                                    // an integer to tell whole values from fractional ones: 2
                                    // gives "2", which parses, so the name part is "Ep2"; 1.5
                                    // gives "1.5" (or "1,5" under a French culture), which does
                                    // not parse, so the part becomes "Ep1,5" with any point
                                    // swapped for a comma. This keeps a decimal point out of the
                                    // file name, where it could be read as the extension.
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                          // The "0.#" format keeps at most one decimal, so a
                                          // thickness with more decimals is rounded in the name
                                          // and can differ from the value shown in the notes.
                                          filename1 ="Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }
                                                  
                                    // This test and the one above are exact opposites on the same
                                    // string, so exactly one of the two branches sets the name
                                    // part.
                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                     {
                                           filename1 = "Ep" + epaisseurDXF.ToString("0.#");

                                     }
                                }

                                    //si ce n'est pas un sheetmetal on prend l'épaisseur de la pièce dépliée
                                    if (sourcePart.Type != PartType.SheetMetal)
                                    {


                                        epaisseurDXF = iPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;
                                        


                                        //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                        int epaisseurEntiere;
                                        if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                        {
                                              filename1 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                        {
                                            filename1 = "Ep" + epaisseurDXF.ToString("0.#");

                                        }
                                        
                                       
                                    }

                            }


                            //si c'est le nom
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameNameText))
                            {
   
                                        filename1 = win2.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.DisplayName;

     
                            }


                            //si c'est la quantité
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameQtyText))
                            {
                                //si la Qty est renseigné, on met le prefixe Qty = les valeurs 
                                if (QTYValue.ToString() != "")
                                {
                                    filename1 = Resources.QtyText + QTYValue;
                                }
                                //sinon on retire
                                if (QTYValue.ToString() == "")
                                {
                                    filename1 = "";
                                }
                            }

                            //on récupère le nom de l'assemblage
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameAssemblyNameText)  )
                            {
                              
                                //si le nom du2ème part n'est pas le meme que le 1er cad si ce n'est pas le doc principal, on met le nom de l'assemblage pour éviter d'avoir le nom de la pièce2 fois
                                if (iPart.Master.DisplayName != mainPart.DisplayName)
                                {
                                    filename1 = mainPart.DisplayName;
                                }

                                //si le 1er cad doc principal, on retire l'assemblage, ça s'appelle 
                                if (iPart.Master.DisplayName == mainPart.DisplayName)
                                {
                                    filename1 = "";
                                }
                             }

                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameMaterialText) )
                            {
                                //si le fichier a une matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    //On vérifie que le nom du matériaux ne présente pas un point
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(txt_notes_message);
                                        return;
                                    }


                                    filename2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;

                                }

                                //si le fichier n'a pas de matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    filename2 = Resources.NoMaterialText;

                                }


                            }


                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameThicknessText) )
                            {
                                //si c'est un sheetmetal on reprend l'épaisseur de la pièce
                                if (sourcePart.Type == PartType.SheetMetal)
                                {
                                    epaisseurDXF = iPart.Master.SheetMetal.Thickness * 1000;

                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename2 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename2 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }
                                }

                                //si ce n'est pas un sheetmetal on prend l'épaisseur de la pièce dépliée
                                if (sourcePart.Type != PartType.SheetMetal)
                                {


                                    epaisseurDXF = iPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;



                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename2 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename2 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }


                                }

                            }


                            //si le nom_2 requiert le nom de la pièce non dépliée
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameNameText))
                            {
                                filename2 = win2.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.DisplayName;


                            }


                            //si nom_2 == qty
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameQtyText) )
                            {
                                //si la Qty est renseigné, on met le prefixe Qty = les valeurs 
                                if (QTYValue.ToString() != "")
                                {
                                    filename2 = Resources.QtyText + QTYValue;
                                }
                                //sinon on retire
                                if (QTYValue.ToString() == "")
                                {
                                    filename2 = "";
                                }
                            }

                            //si nom_2 == nom d'assemblage
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameAssemblyNameText) )
                            {

                                //si le nom du 2ème part n'est pas le meme que le 1er cad si ce n'est pas le doc principal, on met le nom de l'assemblage pour éviter d'avoir le nom de la pièce2 fois
                                if (iPart.Master.DisplayName != mainPart.DisplayName)
                                {
                                    filename2 = mainPart.DisplayName;
                                }

                                //si le 1er cad doc principal, on retire l'assemblage, ça s'appelle 
                                if (iPart.Master.DisplayName == mainPart.DisplayName)
                                {
                                    filename2 = "";
                                }
                            }


                            //nom3
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameMaterialText))
                            {
                                //si le fichier a une matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    //On vérifie que le nom du matériaux ne présente pas un point
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(txt_notes_message);
                                        return;
                                    }


                                    filename3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;

                                }

                                //si le fichier n'a pas de matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    filename3 = Resources.NoMaterialText;

                                }


                            }


                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameThicknessText))
                            {
                                //si c'est un sheetmetal on reprend l'épaisseur de la pièce
                                if (sourcePart.Type == PartType.SheetMetal)
                                {
                                    epaisseurDXF = iPart.Master.SheetMetal.Thickness * 1000;

                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename3 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename3 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }
                                }

                                //si ce n'est pas un sheetmetal on prend l'épaisseur de la pièce dépliée
                                if (sourcePart.Type != PartType.SheetMetal)
                                {


                                    epaisseurDXF = iPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;



                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename3 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename3 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }


                                }

                            }


                            //si le nom_3 requiert le nom de la pièce non dépliée
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameNameText) )
                            {
                                filename3 = win2.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.DisplayName;


                            }


                            //si nom_3 == qty
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameQtyText) )
                            {
                                //si la Qty est renseigné, on met le prefixe Qty = les valeurs 
                                if (QTYValue.ToString() != "")
                                {
                                    filename3 = Resources.QtyText + QTYValue;
                                }
                                //sinon on retire
                                if (QTYValue.ToString() == "")
                                {
                                    filename3 = "";
                                }
                            }

                            //si nom_3 == nom d'assemblage
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameAssemblyNameText)  )
                            {

                                //si le nom du 2ème part n'est pas le meme que le 1er cad si ce n'est pas le doc principal, on met le nom de l'assemblage pour éviter d'avoir le nom de la pièce2 fois
                                if (iPart.Master.DisplayName != mainPart.DisplayName)
                                {
                                    filename3 = mainPart.DisplayName;
                                }

                                //si le 1er cad doc principal, on retire l'assemblage, ça s'appelle 
                                if (iPart.Master.DisplayName == mainPart.DisplayName)
                                {
                                    filename3 = "";
                                }
                            }






                            //nom4

                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameMaterialText))
                            {
                                //si le fichier a une matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    //On vérifie que le nom du matériaux ne présente pas un point
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(txt_notes_message);
                                        return;
                                    }


                                    filename4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;

                                }

                                //si le fichier n'a pas de matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    filename4 = Resources.NoMaterialText;

                                }


                            }


                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameThicknessText))
                            {
                                //si c'est un sheetmetal on reprend l'épaisseur de la pièce
                                if (sourcePart.Type == PartType.SheetMetal)
                                {
                                    epaisseurDXF = iPart.Master.SheetMetal.Thickness * 1000;

                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename4 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename4 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }
                                }

                                //si ce n'est pas un sheetmetal on prend l'épaisseur de la pièce dépliée
                                if (sourcePart.Type != PartType.SheetMetal)
                                {


                                    epaisseurDXF = iPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;



                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename4 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename4 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }


                                }

                            }


                            //si le nom_4 requiert le nom de la pièce non dépliée
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameNameText) )
                            {
                                filename4 = win2.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.DisplayName;


                            }


                            //si nom_4 == qty
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameQtyText) )
                            {
                                //si la Qty est renseigné, on met le prefixe Qty = les valeurs 
                                if (QTYValue.ToString() != "")
                                {
                                    filename4 = Resources.QtyText + QTYValue;
                                }
                                //sinon on retire
                                if (QTYValue.ToString() == "")
                                {
                                    filename4 = "";
                                }
                            }

                            //si nom_4 == nom d'assemblage
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameAssemblyNameText)  )
                            {

                                //si le nom du 2ème part n'est pas le meme que le 1er cad si ce n'est pas le doc principal, on met le nom de l'assemblage pour éviter d'avoir le nom de la pièce2 fois
                                if (iPart.Master.DisplayName != mainPart.DisplayName)
                                {
                                    filename4 = mainPart.DisplayName;
                                }

                                //si le 1er cad doc principal, on retire l'assemblage, ça s'appelle 
                                if (iPart.Master.DisplayName == mainPart.DisplayName)
                                {
                                    filename4 = "";
                                }
                            }



                            //nom5



                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameMaterialText) )
                            {
                                //si le fichier a une matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    //On vérifie que le nom du matériaux ne présente pas un point
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(txt_notes_message);
                                        return;
                                    }


                                    filename5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;

                                }

                                //si le fichier n'a pas de matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    filename5 = Resources.NoMaterialText;

                                }


                            }


                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameThicknessText)  )
                            {

                                //si c'est un sheetmetal on reprend l'épaisseur de la pièce
                                if (sourcePart.Type == PartType.SheetMetal)
                                {
                                    epaisseurDXF = iPart.Master.SheetMetal.Thickness * 1000;

                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename5 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename5 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }
                                }

                                //si ce n'est pas un sheetmetal on prend l'épaisseur de la pièce dépliée
                                if (sourcePart.Type != PartType.SheetMetal)
                                {


                                    epaisseurDXF = iPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;



                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename5 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename5 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }


                                }

                            }


                            //si le nom_5 requiert le nom de la pièce non dépliée
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameNameText)  )
                            {
                                filename5 = win2.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.DisplayName;


                            }


                            //si nom_5 == qty
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameQtyText))
                            {
                                //si la Qty est renseigné, on met le prefixe Qty = les valeurs 
                                if (QTYValue.ToString() != "")
                                {
                                    filename5 = Resources.QtyText + QTYValue;
                                }
                                //sinon on retire
                                if (QTYValue.ToString() == "")
                                {
                                    filename5 = "";
                                }
                            }

                            //si nom_5 == nom d'assemblage
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameAssemblyNameText))
                            {

                                //si le nom du 2ème part n'est pas le meme que le 1er cad si ce n'est pas le doc principal, on met le nom de l'assemblage pour éviter d'avoir le nom de la pièce2 fois
                                if (iPart.Master.DisplayName != mainPart.DisplayName)
                                {
                                    filename5 = mainPart.DisplayName;
                                }

                                //si le 1er cad doc principal, on retire l'assemblage, ça s'appelle 
                                if (iPart.Master.DisplayName == mainPart.DisplayName)
                                {
                                    filename5 = "";
                                }
                            }

                            //on ajoute chaque partie à une SDtringList pour s'en servir plus tard.
                            List<string> SDtringlist = new List<string>();

                            // Empty parts are left out before the join, so the separator is never
                            // doubled. Parts "S235", "", "Ep2" with "_" give "S235_Ep2". If all
                            // five are empty, the name is only the prefix plus any counter.
                            if (filename1.ToString() != "")
                            {
                                SDtringlist.Add(filename1.ToString());
                            }

                            if (filename2.ToString() != "")
                            {
                                SDtringlist.Add(filename2.ToString());
                            }

                            if (filename3.ToString() != "")
                            {
                                SDtringlist.Add(filename3.ToString());
                            }

                            if (filename4.ToString() != "")
                            {
                                SDtringlist.Add(filename4.ToString());
                            }

                            if (filename5.ToString() != "")
                            {
                                SDtringlist.Add(filename5.ToString());
                            }


                            //on créé le nom de fichier en liant chaque partie avec le séparateur renseigné dans les paramètres
                          

                            filename = string.Join(Settings.Default.comboBoxSeparator.ToString(), SDtringlist);
                           
                            //on incrémente le compteur utilisé pour la numérotation des fichiers (le premier fichier porte le numéro 1).
                            hl++;

                            //si les paramètres ont une incrementation
                            if (Settings.Default.checkBoxAddIncrement.Equals(true))
                            {
                                //si l'incrementation est au début.
                                if (Settings.Default.comboBoxPositionIncrement.Equals(Resources.StartText))
                                {
                                    // The number goes first, followed by an underscore that does
                                    // not depend on the chosen separator. For example, prefix
                                    // "C:\Out/", counter 3 and name "S235_Ep2" give
                                    // "C:\Out/3_S235_Ep2".
                                    filename_total = prefixe + hl.ToString() +"_"  + filename;
                                }

                                //si elle est à la fin
                                if (Settings.Default.comboBoxPositionIncrement.Equals(Resources.EndText))
                                {
                                    // With the number at the end, the same values give
                                    // "C:\Out/S235_Ep2_3". If comboBoxPositionIncrement matches
                                    // neither StartText nor EndText, filename_total keeps the
                                    // value from the previous export.
                                    filename_total = prefixe + filename +"_"+ hl.ToString();
                                }
                            }

                            //si les paramètres n'ont pas de numérotation.
                            if (Settings.Default.checkBoxAddIncrement.Equals(false))
                            {
                                // No extension is added here, because Export adds it. The
                                // auto-open step further down relies on that and appends ".dxf"
                                // itself.
                                filename_total = prefixe + filename;
                            }
                         

                     
                            //Créé le plan de vue sur le dépliage

                            var datumPlanes = win2.ActiveContext.ActivePart.DatumPlanes;
                            // meplan is declared before the loop so it can keep the last plane
                            // seen.
                            var meplan = (IDatumPlane)null;
                            
                            // The loop keeps the last datum plane of the active part. The view
                            // projection, the zoom and the note all hang on that plane, and if the
                            // part has none, meplan stays null.
                            foreach (IDatumPlane plan in datumPlanes)
                            {
                                meplan = plan;
                            }

                            var frame = meplan.Shape.Geometry.Frame;

                            // The view is projected onto the datum plane's frame and zoomed to
                            // fit, so the export is a flat view of the unfolded part.
                            Window.ActiveWindow.SetProjection(frame, 0.1);
                            Window.ActiveWindow.ZoomExtents();

                            //Notes d'epaisseur etc
                            if (Settings.Default.notesUnfold.Equals(true))
                            {
                                //on met le nom de la matière
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    notes_material = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                }

                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    notes_material = NoMaterialText;
                                }

                                string notes_name = txt_notes_nom + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();

                                // The note shows thickness rounded to one decimal: 0.0015 m gives
                                // 1.5.
                                string notes_epaisseur = txt_notes_epaisseur + Math.Round(Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000, 1);
                                string notes_matiere = txt_notes_matiere + notes_material;

                                string notes = notes_name + "\r\n" + notes_epaisseur + "\r\n" + notes_matiere ;

                                //On crée un calque calque pour les notes puis on ajoute la note
                                var calquenotes = Window.ActiveWindow.Document.GetLayer("Notes");
                                var layernotes = (Layer)null;
                                // Both branches place the same note. The only difference is
                                // whether the "Notes" layer is created first or reused.
                                if (calquenotes == null)
                                {
                                    layernotes = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);
                                    PointUV pt = PointUV.Origin;
                                    // The note sits at the origin of the datum plane, with zero
                                    // rotation and a text height of 0.003 model units.
                                    Note note = Note.Create(meplan.Master, pt, 0, 0.003, notes);
                                    note.Layer = layernotes;
                                }

                                if (calquenotes != null)
                                {
                                    layernotes = calquenotes;
                                    PointUV pt = PointUV.Origin;
                                    Note note = Note.Create(meplan.Master, pt, 0, 0.003, notes);
                                    note.Layer = layernotes;
                                }



                            }

                            //On exporte en DXF dans le dossier renseigné.
                            Window.ActiveWindow.Export(WindowExportFormat.Dxf, filename_total);

                            //on met le dxf dans la liste pour l'ouverture auto au besoin
                            listParts.Add(filename_total);
                            
                            //Fermetture de la fenetre
                            Window.ActiveWindow.Close();

                    }

                        //on ferme la fenêtre ouverte
                        Window.ActiveWindow.Close();

                   
                    }




                    //S'il y a plus d'un corps dans la pièce
                    if (designBodies.Count > 1)
                    {

                        int numBodies = 0;
                        //On récupère la face du flat pattern (Master)
                        foreach (IDesignBody body in designBodies)
                        {
                            //On crée une liste des faces de chaque body (il ne peux pas y avoir deux faces bleues donc 1 seul body contient la couleur bleue)
                            ICollection<IDesignFace> faces = body.Faces;
                        // FlatFace is reset for each body, so a blue face from one body does not
                        // carry over to the next.
                        FlatFace = (DesignFace)null;

                        //si on a une face bleue, on la prend pour unfold. Bad practice. voir explication plus haut.
                        foreach (IDesignFace face in faces)
                        {
                            var face_color_body = face.Master.GetColor(null);

                            if (face_color_body == Color.Blue)
                            {
                                FlatFace = face.Master;
                            }
                        }
                        

                        //or on scanne les faces pour prendre la plus grande pour unfold. voir explication ci dessous.
                        if (FlatFace == null)
                        {
                            //on met la valeur 0 par défaut
                            double maxArea = 0;
                            //on créér un face 
                            IDesignFace face2 = null;

                            //on scanne chacune des faces pour trouver c'est la plus grande
                            foreach (IDesignFace face in faces)
                            {
                                double faceArea = face.Area;
                                if (faceArea > maxArea)
                                {
                                    face2 = face;
                                    maxArea = faceArea;
                                }
                            }

                            //si on a rien, on prend la plus grande surface master
                            FlatFace = face2.Master;
                        }

                        //on prend la partie du body
                        var designPart = body.Parent;

                        //on prépare le portion de flat pattern. On l'appelle ensuite avec partUnfold
                         IDocObject partUnfold = designPart.Master.SheetMetal.Unfold(FlatFace);


                        //on recupère la pièce qu'on va traiter
                        Part sketchPart = partUnfold.GetAncestor<Part>();

                        //on créer une nouvelle fenêtre avec le sketchPart pour obtenir directement la bonne pièce et pouvoir la retravailler ensuite
                        Window.Create(sketchPart, true);

                        //on incrémente
                        numBodies++;

                        //On récupère la fenetre active et la pièce de la fenêtre active
                        Window win2 = Window.ActiveWindow;
                        // This keeps a reference to the part of the flat window for all five
                        // naming slots.
                        IPart win2part = win2.ActiveContext.ActivePart;


                        //variable pour le nom en fonction des paramêtres
                        string prefixe = dossier2 +  "/";
                        string filename1 = "";
                        string filename2 = "";
                        string filename3 = "";
                        string filename4 = "";
                        string filename5 = "";

                            //Nom1
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameMaterialText) )
                            {
                                //si le fichier a une matière précise
                                if (win2part.Master.FlatPattern.FoldedPart.Material != null)
                                {
                                    //On vérifie que le nom du matériaux ne présente pas un point
                                    if (win2part.Master.FlatPattern.FoldedPart.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(txt_notes_message);
                                        return;
                                    }


                                    filename1 = win2part.Master.FlatPattern.FoldedPart.Material.Name;


                                }

                                //si le fichier n'a pas de matière précise, on laisse vide
                                if (win2part.Master.FlatPattern.FoldedPart.Material == null)
                                {
                                    filename1 = "";

                                }


                            }

                           
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameThicknessText) )
                            {
                                //si c'est un sheetmetal on reprend l'épaisseur de la pièce
                                if (sourcePart.Type == PartType.SheetMetal)
                                {
                                    epaisseurDXF = iPart.Master.SheetMetal.Thickness * 1000;

                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename1 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename1 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }
                                }

                                //si ce n'est pas un sheetmetal on prend l'épaisseur de la pièce dépliée
                                if (sourcePart.Type != PartType.SheetMetal)
                                {


                                    epaisseurDXF = iPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;



                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename1 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename1 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }


                                }


                            }



                            //si c'est le nom
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameNameText))
                            {
                                // In the multi-body case the part name gets the separator and the
                                // body index appended, so the bodies of one part get different
                                // names. For example, "Bracket" with "_" and the second body gives
                                // "Bracket_2".
                                filename1 = win2part.Master.FlatPattern.FoldedPart.DisplayName +Settings.Default.comboBoxSeparator + numBodies.ToString();


                            }


                            //si c'est la quantité
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameQtyText ) )
                            {
                                //si la Qty est renseigné, on met le prefixe Qty = les valeurs 
                                if (QTYValue.ToString() != "")
                                {
                                    filename1 = Resources.QtyText + QTYValue;
                                }
                                //sinon on retire
                                if (QTYValue.ToString() == "")
                                {
                                    filename1 = "";
                                }
                            }

                            //on récupère le nom de l'assemblage
                            if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameAssemblyNameText))
                            {

                            //si le nom du2ème part n'est pas le meme que le 1er cad si ce n'est pas le doc principal, on met le nom de l'assemblage pour éviter d'avoir le nom de la pièce2 fois
                                if (iPart.Master.DisplayName != mainPart.DisplayName)
                                {
                                filename1 = mainPart.DisplayName;
                                }

                                //si le 1er cad doc principal, on retire l'assemblage, ça s'appelle 
                                if (iPart.Master.DisplayName == mainPart.DisplayName)
                                {
                                filename1 = "";
                                }
                            }

                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameMaterialText) )
                            {
                                //si le fichier a une matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    //On vérifie que le nom du matériaux ne présente pas un point
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(txt_notes_message);
                                        return;
                                    }


                                    filename2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;

                                }

                                //si le fichier n'a pas de matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    filename2 = "";

                                }


                            }


                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameThicknessText) )
                            {
                                //si c'est un sheetmetal on reprend l'épaisseur de la pièce
                                if (sourcePart.Type == PartType.SheetMetal)
                                {
                                    epaisseurDXF = iPart.Master.SheetMetal.Thickness * 1000;

                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename2 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename2 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }
                                }

                                //si ce n'est pas un sheetmetal on prend l'épaisseur de la pièce dépliée
                                if (sourcePart.Type != PartType.SheetMetal)
                                {


                                    epaisseurDXF = iPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;



                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename2 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename2 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }


                                }

                            }


                        //si le nom_2 requiert le nom de la pièce non dépliée
                        if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameNameText) )
                        {
                            filename2 = win2part.Master.FlatPattern.FoldedPart.DisplayName+ Settings.Default.comboBoxSeparator + numBodies.ToString();


                        }


                            //si nom_2 == qty
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameQtyText) )
                            {
                                //si la Qty est renseigné, on met le prefixe Qty = les valeurs 
                                if (QTYValue.ToString() != "")
                                {
                                    filename2 = Resources.QtyText + QTYValue;
                                }
                                //sinon on retire
                                if (QTYValue.ToString() == "")
                                {
                                    filename2 = "";
                                }
                            }

                            //si nom_2 == nom d'assemblage
                            if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameAssemblyNameText)  )
                            {

                            //si le nom du 2ème part n'est pas le meme que le 1er cad si ce n'est pas le doc principal, on met le nom de l'assemblage pour éviter d'avoir le nom de la pièce2 fois
                            if (iPart.Master.DisplayName != mainPart.DisplayName)
                                {
                                filename2 = mainPart.DisplayName;
                                }

                            //si le 1er cad doc principal, on retire l'assemblage, ça s'appelle 
                            if (iPart.Master.DisplayName == mainPart.DisplayName)
                                {
                                filename2 = "";
                                }
                            }


                        //nom3
                        if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameMaterialText) )
                            {
                                //si le fichier a une matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    //On vérifie que le nom du matériaux ne présente pas un point
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(txt_notes_message);
                                        return;
                                    }


                                    filename3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;

                                }

                                //si le fichier n'a pas de matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    filename3 = "";

                                }


                            }

                       
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameThicknessText) )
                            {
                                //si c'est un sheetmetal on reprend l'épaisseur de la pièce
                                if (sourcePart.Type == PartType.SheetMetal)
                                {
                                    epaisseurDXF = iPart.Master.SheetMetal.Thickness * 1000;

                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename3 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename3 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }
                                }

                                //si ce n'est pas un sheetmetal on prend l'épaisseur de la pièce dépliée
                                if (sourcePart.Type != PartType.SheetMetal)
                                {


                                    epaisseurDXF = iPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;



                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename3 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename3 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }


                                }

                            }

                            //si le nom_3 requiert le nom de la pièce non dépliée
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameNameText) )
                            {
                                filename3 = win2part.Master.FlatPattern.FoldedPart.DisplayName+Settings.Default.comboBoxSeparator+  numBodies.ToString();


                            }


                            //si nom_3 == qty
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameQtyText) )
                            {
                                //si la Qty est renseigné, on met le prefixe Qty = les valeurs 
                                if (QTYValue.ToString() != "")
                                {
                                    filename3 = Resources.QtyText + QTYValue;
                                }
                                //sinon on retire
                                if (QTYValue.ToString() == "")
                                {
                                    filename3 = "";
                                }
                            }

                            //si nom_3 == nom d'assemblage
                            if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameAssemblyNameText )  )
                            {

                            //si le nom du 2ème part n'est pas le meme que le 1er cad si ce n'est pas le doc principal, on met le nom de l'assemblage pour éviter d'avoir le nom de la pièce2 fois
                            if (iPart.Master.DisplayName != mainPart.DisplayName)
                                {
                                filename3 = mainPart.DisplayName;
                                }

                            //si le 1er cad doc principal, on retire l'assemblage, ça s'appelle 
                            if (iPart.Master.DisplayName == mainPart.DisplayName)
                                {
                                filename3 = "";
                                }
                            }
                         




                        //nom4

                        if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameMaterialText) )
                            {
                                //si le fichier a une matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    //On vérifie que le nom du matériaux ne présente pas un point
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(txt_notes_message);
                                        return;
                                    }


                                    filename4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;

                                }

                                //si le fichier n'a pas de matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    filename4 = "";

                                }


                            }



                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameThicknessText) )
                            {
                                //si c'est un sheetmetal on reprend l'épaisseur de la pièce
                                if (sourcePart.Type == PartType.SheetMetal)
                                {
                                    epaisseurDXF = iPart.Master.SheetMetal.Thickness * 1000;

                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename4 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename4 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }
                                }

                                //si ce n'est pas un sheetmetal on prend l'épaisseur de la pièce dépliée
                                if (sourcePart.Type != PartType.SheetMetal)
                                {


                                    epaisseurDXF = iPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;



                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename4 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename4 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }


                                }

                            }

                            //si le nom_4 requiert le nom de la pièce non dépliée
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameNameText)  )
                            {
                                filename4 = win2part.Master.FlatPattern.FoldedPart.DisplayName + Settings.Default.comboBoxSeparator + numBodies.ToString();


                            }


                            //si nom_4 == qty
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameQtyText)  )
                            {
                                //si la Qty est renseigné, on met le prefixe Qty = les valeurs 
                                if (QTYValue.ToString() != "")
                                {
                                    filename4 = Resources.QtyText + QTYValue;
                                }
                                //sinon on retire
                                if (QTYValue.ToString() == "")
                                {
                                    filename4 = "";
                                }
                            }

                            //si nom_4 == nom d'assemblage
                            if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameAssemblyNameText)  )
                            {

                            //si le nom du 2ème part n'est pas le meme que le 1er cad si ce n'est pas le doc principal, on met le nom de l'assemblage pour éviter d'avoir le nom de la pièce2 fois
                            if (iPart.Master.DisplayName != mainPart.DisplayName)
                                {
                                filename4 = mainPart.DisplayName;
                                }

                            //si le 1er cad doc principal, on retire l'assemblage, ça s'appelle 
                            if (iPart.Master.DisplayName == mainPart.DisplayName)
                                {
                                filename4 = "";
                                }
                            }
                            



                        //nom5



                        if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameMaterialText)  )
                            {
                                //si le fichier a une matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    //On vérifie que le nom du matériaux ne présente pas un point
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                    {
                                        MessageBox.Show(txt_notes_message);
                                        return;
                                    }


                                    filename5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;

                                }

                                //si le fichier n'a pas de matière précise
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    filename5 = "";

                                }


                            }

                       
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameThicknessText) )
                            {
                                //si c'est un sheetmetal on reprend l'épaisseur de la pièce
                                if (sourcePart.Type == PartType.SheetMetal)
                                {
                                    epaisseurDXF = iPart.Master.SheetMetal.Thickness * 1000;

                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename5 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename5 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }
                                }

                                //si ce n'est pas un sheetmetal on prend l'épaisseur de la pièce dépliée
                                if (sourcePart.Type != PartType.SheetMetal)
                                {


                                    epaisseurDXF = iPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;



                                    //on converti le string pour avoir 0.0 en 0 pour les nom-fichier. s'il n'y a pas de BOM, on a quand même l'épaisseur
                                    int epaisseurEntiere;
                                    if (!int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename5 = "Ep" + epaisseurDXF.ToString("0.#").Replace(".", ",");
                                    }

                                    if (int.TryParse(epaisseurDXF.ToString(), out epaisseurEntiere))
                                    {
                                        filename5 = "Ep" + epaisseurDXF.ToString("0.#");

                                    }


                                }

                            }

                            //si le nom_5 requiert le nom de la pièce non dépliée
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameNameText)  )
                            {
                                filename5 = win2part.Master.FlatPattern.FoldedPart.DisplayName + Settings.Default.comboBoxSeparator + numBodies.ToString();


                            }


                            //si nom_5 == qty
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameQtyText)  )
                            {
                                //si la Qty est renseigné, on met le prefixe Qty = les valeurs 
                                if (QTYValue.ToString() != "")
                                {
                                    filename5 = Resources.QtyText + QTYValue;
                                }
                                //sinon on retire
                                if (QTYValue.ToString() == "")
                                {
                                    filename5 = "";
                                }
                            }

                            //si nom_5 == nom d'assemblage
                            if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameAssemblyNameText)  )
                            {

                            //si le nom du 2ème part n'est pas le meme que le 1er cad si ce n'est pas le doc principal, on met le nom de l'assemblage pour éviter d'avoir le nom de la pièce2 fois
                            if (iPart.Master.DisplayName != mainPart.DisplayName)
                                {
                                filename5 = mainPart.DisplayName;
                                }

                            //si le 1er cad doc principal, on retire l'assemblage, ça s'appelle 
                            if (iPart.Master.DisplayName == mainPart.DisplayName)
                                {
                                filename5 = "";
                                }
                            }

                            //on ajoute chaque partie à une SDtringList pour s'en servir plus tard.
                            List<string> SDtringlist = new List<string>();

                            if (filename1.ToString() != "")
                            {
                                SDtringlist.Add(filename1.ToString());
                            }

                            if (filename2.ToString() != "")
                            {
                                SDtringlist.Add(filename2.ToString());
                            }

                            if (filename3.ToString() != "")
                            {
                                SDtringlist.Add(filename3.ToString());
                            }

                            if (filename4.ToString() != "")
                            {
                                SDtringlist.Add(filename4.ToString());
                            }

                            if (filename5.ToString() != "")
                            {
                                SDtringlist.Add(filename5.ToString());
                            }


                            //on créé le nom de fichier en liant chaque partie avec le séparateur renseigné dans les paramètres
                         
                            filename = string.Join(Settings.Default.comboBoxSeparator.ToString(), SDtringlist);

                            //on incrémente le compteur utilisé pour la numérotation des fichiers.
                            hl++;

                            //si les paramètres ont une incrementation
                            if (Settings.Default.checkBoxAddIncrement.Equals(true))
                            {
                                //si l'incrementation est au début.
                                if (Settings.Default.comboBoxPositionIncrement.Equals(Resources.StartText))
                                {
                                    filename_total = prefixe + hl.ToString() + "_" + filename;
                                }

                                //si elle est à la fin
                                if (Settings.Default.comboBoxPositionIncrement.Equals(Resources.EndText))
                                {
                                    filename_total = prefixe + filename + "_" + hl.ToString();
                                }
                            }

                            //si les paramètres n'ont pas de numérotation.
                            if (Settings.Default.checkBoxAddIncrement.Equals(false))
                            {
                                filename_total = prefixe + filename;
                            }

                     

                            //Créé le plan de vue sur le dépliage
                            var datumPlanes = win2.ActiveContext.ActivePart.DatumPlanes;
                            // As in the single-body path, the last datum plane found is the one
                            // used.
                            var meplan = (IDatumPlane)null;
                        foreach (IDatumPlane plan in datumPlanes)
                            {
                                meplan = plan;
                            }
                            
                            var frame = meplan.Shape.Geometry.Frame;
                        Window.ActiveWindow.SetProjection(frame, 0.1);
                            Window.ActiveWindow.ZoomExtents();

                            //Notes d'epaisseur etc
                            if (Settings.Default.notesUnfold.Equals(true))
                            {
                                //on met le nom de la matière
                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                {
                                    notes_material = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                }

                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                {
                                    notes_material = NoMaterialText;
                                }

                                string notes_name = txt_notes_nom + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();

                                // In this path the note uses the raw millimetre value from the
                                // last thickness computed, not a value rounded to one decimal.
                                string notes_epaisseur = txt_notes_epaisseur + epaisseurDXF;
                                string notes_matiere = txt_notes_matiere + notes_material;

                                string notes = notes_name + "\r\n" + notes_epaisseur + "\r\n" + notes_matiere;

                                //On crée un calque calque pour les notes puis on ajoute la note
                                var calquenotes = Window.ActiveWindow.Document.GetLayer("Notes");
                                var layernotes = (Layer)null;
                                if (calquenotes == null)
                                {
                                    layernotes = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);
                                    PointUV pt = PointUV.Origin;
                                    Note note = Note.Create(meplan.Master, pt, 0, 0.003, notes);
                                    note.Layer = layernotes;
                                }

                                if (calquenotes != null)
                                {
                                    layernotes = calquenotes;
                                    PointUV pt = PointUV.Origin;
                                    Note note = Note.Create(meplan.Master, pt, 0, 0.003, notes);
                                    note.Layer = layernotes;
                                }



                            }

                            //On export
                            Window.ActiveWindow.Export(WindowExportFormat.Dxf, filename_total);

                            //on met le dxf dans la liste pour l'ouverture auto au besoin
                            listParts.Add(filename_total);

                            //Fermetture de la fenetre
                            Window.ActiveWindow.Close();
                    }
                        //fermeture de la fenetre de la pièce source désormais non utilisée
                        Window.ActiveWindow.Close();
                        
                    }



                   

                }


      

            }



            //ouverture auto des DXF

            if (Settings.Default.OuvertureAutoDXF.Equals(true))
            {
               
                foreach (string dxf in listParts)
                {

                    

                    //on ouvre le fichier
                    string file = dxf + ".dxf";
                    // ".dxf" is appended because the stored name has no extension.
                    Document.Open(file, null);


                     //on active le plan de vue
                    ScriptEnvironment script1 = ScriptEnvironment.GetOrCreate(false);
                    // Empty layers are removed first, then the first datum plane of the reopened
                    // file is activated as the sketch plane. The first selection is built but not
                    // used by the following command.
                    var script1_result = script1.RunCommand(string.Format("result = Layers.DeleteEmpties()"));
                    var script2_result = script1.RunCommand(string.Format("datumToActivate = Selection.Create(GetRootPart().DatumPlanes[0])"));
                    var script3_result = script1.RunCommand(string.Format("result = SketchPlane.ActivateDatum(Selection.Create(GetRootPart().DatumPlanes[0]))"));



                    //Mise en forme
                    Window.ActiveWindow.InteractionMode = InteractionMode.Solid;


                    //On récupère le document
                    Document docDxf = Window.ActiveWindow.Document;

                    //On récupère le doc principal
                    Part mainPartDxf = Window.ActiveWindow.Document.MainPart;

                    var datumPlanes6 = mainPartDxf.DatumPlanes;

                    List<DatumPlane> geoplans = new List<DatumPlane>();
                    foreach (DatumPlane plan in datumPlanes6)
                    {
                        geoplans.Add(plan);
                    }
                    // The first datum plane is taken, and its curves are the imported geometry
                    // that gets recoloured.
                    var curves = geoplans[0].Curves;



                    //environement
                    var calque_1 = docDxf.GetLayer(Resources.LayerNameDefaultText);
                    var calque_2 = docDxf.GetLayer(Resources.LayerNameDimensionText);
                    var calque_3 = docDxf.GetLayer(Resources.LayerNameCotePliageText);
                    var calque_4 = docDxf.GetLayer(Resources.LayerNameBendUpText);
                    var calque_5 = docDxf.GetLayer(Resources.LayerNameBendDownText);

                    //on uncolorize les courbes
                    foreach (DesignCurve curve in curves)
                    {
                        // Clearing the curve colours lets the layer colours show through.
                        curve.SetColor(null, null);
                    }

                    var scene = Window.ActiveWindow.Scene;

                    // The cut colour is read once per file from the settings.
                    var colorCoupe = Settings.Default.CB_color_cutText;

                    if (calque_1 != null)
                    {
                        //on recolorise les faces coupes cutlines
                        calque_1.SetColor(null, colorCoupe);
                    }
                    if (calque_4 != null)
                    {
                        // Bend-up and bend-down layers are made visible if they exist.
                        calque_4.SetVisible(null, true);
                    }
                    if (calque_5 != null)
                    {
                        calque_5.SetVisible(null, true);
                    }

                }

            }

            #endregion
        }

    }

}
