using System;
using System.IO;
using System.Collections.Generic;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.AddInLibrary;
using SpaceClaim.Api.V22.Unsupported;
using System.Globalization;



namespace SpaceClaim.Api.V22.Examples
{
    internal partial class DXFSelectionCapsule : CommandCapsule
    {
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            Window window = Window.ActiveWindow;
            window.InteractionMode = InteractionMode.Solid;
            CultureInfo intitCult = CultureInfo.CurrentCulture;
            string msg_save_file = "";
            string msg_sheetmetal_part = "";
            string material_not_specifed = "";
            string thickness = "";
            string material = "";
            string name = "";
            string MaterialNameErrorMsg = "";

            if (intitCult.ThreeLetterWindowsLanguageName == "FRA")
            {
                msg_save_file = "Le fichier doit être sauvegardé afin de continuer.";
                msg_sheetmetal_part = "Le fichier doit être en tôle.";
                material_not_specifed = "Matière non renseignée";
                thickness = "Epaisseur : ";
                material = "Matière : ";
                name = "Nom : ";
                MaterialNameErrorMsg = "Le nom de la matière contient un . dans son nom de fichier";
            }

            if ((intitCult.ThreeLetterWindowsLanguageName != "FRA") && (intitCult.ThreeLetterWindowsLanguageName != "ITA"))
            {
                msg_save_file = "File must be saved to continue";
                msg_sheetmetal_part = "File must be sheetmetal.";
                material_not_specifed = "Material not specifed";
                thickness = "Thickness: ";
                material = "Material: ";
                name = "Name: ";
                MaterialNameErrorMsg = "Material names contains a point. Please modify it";
            }

            if (intitCult.ThreeLetterWindowsLanguageName == "ITA")
            {
                msg_save_file = "Il file deve essere salvato per poter continuare";
                msg_sheetmetal_part = "Il file deve essere di lamiera";
                material_not_specifed = "Materiale non specificato";
                thickness = "Spessore: ";
                material = "Materiale: ";
                name = "Nome: ";
                MaterialNameErrorMsg = "I nomi dei materiali contengono un punto";
            }

            //Chemin où sauvegarder les dxf
            Document doc = window.Document;
            Part part = doc.MainPart;
            string activeCompPath = Window.ActiveWindow.Document.Path;
            string pathFolder = "";
            string AllComb = "";
            string pathForDXF = "";

            //Chemin à partir de sauvegare originale
            if (Settings.Default.radioPathSpaceClaim.Equals(true))
            {
                if (activeCompPath == "")
                {
                    MessageBox.Show(msg_save_file);
                    SpaceClaim.Api.V22.Command.Execute("Save");
                    activeCompPath = Window.ActiveWindow.Document.Path;
                    if (activeCompPath == "")
                    { return; }
                }

                if (activeCompPath != "")
                {
                    pathFolder = System.IO.Path.GetDirectoryName(activeCompPath);
                }
            }


            //Chemin à partir d'un attribut sur le step
            if (Settings.Default.radioPathStep.Equals(true))
            {
                if (doc.CustomProperties.ContainsKey("folder"))
                {
                    pathFolder = doc.CustomProperties["folder"].Value.ToString();
                }

                else
                {
                    if (activeCompPath == "")
                    {
                        MessageBox.Show(msg_save_file);
                        SpaceClaim.Api.V22.Command.Execute("Save");
                        activeCompPath = Window.ActiveWindow.Document.Path;
                        if (activeCompPath == "")
                        { return; }
                    }

                    if (activeCompPath != "")
                    {
                        pathFolder = System.IO.Path.GetDirectoryName(activeCompPath);
                    }
                }
            }


            //Chemin à partir d'un dossier spécifique
            if (Settings.Default.radioPathFolder.Equals(true))
            {
                pathFolder = SpaceClaim.Api.V22.Examples.Properties.Settings.Default.TextBoxPathFolder;
            }

            //Export des pièces dans un sous dossier
            if(Settings.Default.SousDossierDXF.Equals(true) & Settings.Default.add_name_assembly.Equals(false))
            {
                pathFolder += "\\DXF";
                if (!System.IO.Directory.Exists(pathFolder))
                {
                    System.IO.Directory.CreateDirectory(pathFolder);
                }
            }

            if (Settings.Default.SousDossierDXF.Equals(true) & Settings.Default.add_name_assembly.Equals(true))
            {
                pathFolder = pathFolder + "\\DXF_" + part.DisplayName;
                if (!System.IO.Directory.Exists(pathFolder))
                {
                    System.IO.Directory.CreateDirectory(pathFolder);
                }
            }


            //Export des pièces dans un sous dossier du même nom que l'assemblage
            if (Settings.Default.folderNomAsmDXF.Equals(true))
            {
                pathFolder = pathFolder + "\\" + part.DisplayName;
                if (!System.IO.Directory.Exists(pathFolder))
                {
                    System.IO.Directory.CreateDirectory(pathFolder);
                }
            }


            //Supprime les attributs unfolded sur les pièces
            ICollection < IComponent > allcomp = ((IDocObject)part).GetDescendants<IComponent>();
            foreach (IComponent comp in allcomp)
            {
                string compName = comp.Content.Master.Name;

                if (comp.Content.Master.CustomProperties.ContainsKey("unfolded"))
                {
                    comp.Content.Master.CustomProperties["unfolded"].Delete();
                }
            }

            //Supprime les attributs done sur les pièces
            foreach (IComponent comp in allcomp)
            {
                string compName = comp.Content.Master.Name;

                if (comp.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    comp.Content.Master.CustomProperties["done"].Delete();
                }
            }


            //Dessine depuis la sélection
            IEnumerable<IDocObject> allPart = window.ActiveContext.Selection;
            List<string> allPathForDxf = new List<string>();

            foreach (var obj in allPart)
            {
                if (obj.GetType().Name == "DesignFaceGeneral")
                {
                    IComponent comp = obj.GetAncestor<IComponent>();

                    if (comp.Content.Master.Type.ToString() != "SheetMetal")
                    {
                        SpaceClaim.Api.V22.Command.Execute("SheetWorks_v25r1.convertirCompPart");

                    }

                    //Supprime les faces de collement
                    ICollection<IPart> allpart1 = ((IDocObject)comp).GetDescendants<IPart>();

                    foreach (IPart part1 in allpart1)
                    {
                        string partName1 = part1.Master.Name;

                        if (part1.Type == PartType.LayerFace)
                        {
                            ((IDeletable)part1).Delete();
                        }
                    }


                    ICollection<IComponent> allc = ((IDocObject)comp).GetDescendants<IComponent>();
                    ICollection<IPart> allpSm = (ICollection<IPart>)((IDocObject)comp).GetDescendants<IPart>();


                    foreach (IPart partS in allpSm)
                    {
                        if (partS.Type.ToString() == "SheetMetal")
                        {
                            string quantPiece = "";
                            if (partS.Master.CustomProperties.ContainsKey("Qty"))
                            {
                                quantPiece = partS.Master.CustomProperties["Qty"].Value.ToString();
                            }

                            //Open part to activate
                            Window.Create(partS.Master, true);

                            //Activate the closed SheetMetal part
                            IPart activePart = Window.ActiveWindow.ActiveContext.ActivePart;
                            IDesignFace targetFace = null;
                            ICollection<IDesignBody> designBodies = activePart.Bodies;

                            //Si c'est une pièce en tôle, on dessine
                            if (designBodies.Count == 1)
                            {

                                foreach (IDesignBody body in designBodies)
                                {
                                    IDesignFace face = obj as IDesignFace;
                                    targetFace = face;
                                    IPart part2 = body.Parent;
                                    IDocObject geom = part2.Master.SheetMetal.Unfold(targetFace.Master);
                                    ICollection<IComponent> allc2 = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                                }

                                ICollection<IPart> allpS = (ICollection<IPart>)((IDocObject)activePart).GetDescendants<IPart>();

                                //Si il y a des pièces non fusionnées dans la pièce en tôle, on fait un boucle pour toutes les drawing c'est à dire les dessiner puis faire l'export à l'intérieur
                                foreach (IPart partS2 in allpS)
                                {
                                    //Open part to activate
                                    Window.Create(partS2.Master, true);
                                    var activeWindow = Window.ActiveWindow;
                                    //on active si il n'y a pas de pieces non fusionnée
                                    IPart activePart2 = activeWindow.ActiveContext.ActivePart;
                                    //on active si il y a des pièces non fusionnées dans une SM
                                    IPart activePart3 = activeWindow.ActiveContext.ActivePart;

                                    //créé dans une tôle
                                    Part foldedPart = Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart;

                                    //Faire apparaitre un marquage // Marker added
                                    if (Settings.Default.CheckB_marquage.Equals(true))
                                    {
                                        Layer layerMarque = doc.GetLayer("marquage");

                                        if (layerMarque == null)
                                        {
                                            layerMarque = Layer.Create(doc, "marquage", Settings.Default.LayerColorMarquage);
                                        }


                                        ICollection<IDesignBody> BodyS = activePart3.Bodies;
                                        IDesignFace faceBorigin = targetFace;
                                        ITrimmedSurface ssFaceBorigin = faceBorigin.Shape;
                                        Plane planeFaceBorigin = ssFaceBorigin.GetGeometry<Plane>();

                                        foreach (IDesignBody bodyS in BodyS)
                                        {
                                            ICollection<IDesignFace> FaceS = bodyS.Faces;

                                            foreach (IDesignFace faceS in FaceS)
                                            {
                                                if (faceS == faceBorigin)
                                                {
                                                    continue;
                                                }

                                                else
                                                {
                                                    if (faceS.Shape.Geometry.GetType() != typeof(Plane))
                                                    {
                                                        continue;
                                                    }

                                                    Color? colFaceS = faceS.Master.GetColor(null);
                                                    Color colBlack = Color.Black;

                                                    if (colFaceS == null || colFaceS == colBlack)
                                                    {
                                                        continue;
                                                    }

                                                    ITrimmedSurface ssFs = faceS.Shape;
                                                    Plane planeFs = ssFs.GetGeometry<Plane>();

                                                    if (AddInHelper.isCooincident(planeFaceBorigin, planeFs) == true)
                                                    {
                                                        faceS.Master.SetColor(null, Color.Black);
                                                    }
                                                }
                                            }
                                        }

                                        //On rajoute un calque avec les faces de collement noir
                                        foreach (IDesignBody bodyS in BodyS)
                                        {
                                            ICollection<IDesignFace> FaceS = bodyS.Faces;
                                            double areaMax = 0;
                                            IDesignFace FaceScol = null;

                                            foreach (IDesignFace faceS in FaceS)
                                            {
                                                Color? colFaceS = faceS.Master.GetColor(null);
                                                Color colBlack = Color.Black;

                                                if (colFaceS == null || colFaceS != colBlack)
                                                {
                                                    continue;
                                                }

                                                double areaF = faceS.Area;
                                                if (areaF > areaMax)
                                                {
                                                    FaceScol = faceS;
                                                    areaMax = areaF;
                                                }
                                            }

                                            foreach (IDesignFace faceS in FaceS)
                                            {
                                                if (FaceScol == faceS)
                                                {
                                                    continue;
                                                }

                                                Color? colFaceS = faceS.Master.GetColor(null);
                                                Color colBlack = Color.Black;

                                                if (colFaceS == null || colFaceS != colBlack)
                                                {
                                                    continue;
                                                }

                                                ITrimmedSurface ssFs = faceS.Shape;
                                                Plane planeFs = ssFs.GetGeometry<Plane>();

                                                if ((AddInHelper.isCooincident(planeFaceBorigin, planeFs)) == true)
                                                {
                                                    ICollection<IDesignEdge> edgeFs = faceS.Edges;

                                                    foreach (IDesignEdge edgeF in edgeFs)
                                                    {
                                                        IDesignCurve AddedCurve = DesignCurve.Create((IDesignCurveParent)activePart3, edgeF.Shape);
                                                        AddedCurve.Master.Layer = layerMarque;
                                                    }
                                                }
                                            }
                                        }


                                        foreach (IDesignBody bodyS in BodyS)
                                        {
                                            ICollection<IDesignFace> FaceS = bodyS.Faces;

                                            foreach (IDesignFace faceS in FaceS)
                                            {
                                                DesignFace face = faceS.Master;
                                                face.SetColor(null, null);
                                            }
                                        }

                                        //Fixer les arêtes blanches
                                        ScriptEnvironment environment = ScriptEnvironment.GetOrCreate(false);
                                        bool result = environment.RunCommand("result = FixExtraEdges.FindAndFix()");
                                    }


                                    //Faire apparaitre des lignes de cotés // cut added
                                    Layer layerCutLine = doc.GetLayer("cutLayer");
                                    string name_color_cutText = Settings.Default.CB_color_cutText.Name;

                                    if (layerCutLine == null)
                                    {
                                        layerCutLine = Layer.Create(doc, "cutLayer", Settings.Default.CB_color_cutText);
                                    }

                                    if (Settings.Default.checkBox_color_cut.Equals(true))
                                    {
                                        //Si il y a des pièces non fusionnées dans une SM
                                        ICollection<IDesignBody> allDesignbody = activePart3.Bodies;

                                        string pathL = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
                                        string versionAddin = "SheetWorks_v25r1";
                                        string localPath = pathL + versionAddin + @"\zh-Hans\";
                                        File.WriteAllText(localPath + "color.txt", name_color_cutText.ToString());

                                    foreach (IDesignBody currentbody in allDesignbody)
                                        {
                                            ICollection<IDesignEdge> alledges = currentbody.Edges;

                                            foreach (IDesignEdge alledge in alledges)
                                            {
                                                Window.ActiveWindow.ActiveContext.SingleSelection = alledge as IDocObject;
                                                PythonRunner.RunPythonFile(System.IO.Path.Combine(localPath, "color_edges.scscript"));
                                                break;
                                            }
                                            
                                        }
                                    }


                                    //Preparation du nom des fichiers
                                    AllComb = "";
                                    string path3 = pathFolder + '/';

                                    //Recupere le nom du dxf // name of dxf
                                    string foldedPartNamedxf = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                    Double thic = 0;

                                    //Creation du nom du fichier // name of file
                                    string name1 = "";
                                    string name2 = "";
                                    string name3 = "";
                                    string name4 = "";
                                    string name5 = "";
                                    List<string> lstNames = new List<string>();


                                    //Choix du 1er mot // first word
                                    if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                    {
                                        if (activePart2.Master.FlatPattern.FoldedPart.Material != null)
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                            {
                                                MessageBox.Show(MaterialNameErrorMsg);
                                                return;
                                            }
                                            name1 = activePart2.Master.FlatPattern.FoldedPart.Material.Name;
                                        }

                                        if (activePart2.Master.FlatPattern.FoldedPart.Material == null)
                                        {
                                            name1 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = partS.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name1 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = partS.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                {
                                                    name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name1 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                    {
                                        name1 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                    }

                                    if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name1 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name1 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                    {
                                        if (partS.Master.DisplayName != part.DisplayName)
                                        {
                                            name1 = part.DisplayName;
                                        }

                                        if (partS.Master.DisplayName == part.DisplayName)
                                        {
                                            name1 = "";
                                        }
                                    }


                                    //Choix du 2eme mot // second word
                                    if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                            {
                                                MessageBox.Show(MaterialNameErrorMsg);
                                                return;
                                            }
                                            name2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name2 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = partS.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name2 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = partS.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name2 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                    {
                                        name2 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                    }

                                    if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name2 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name2 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                    {
                                        if (partS.Master.DisplayName != part.DisplayName)
                                        {
                                            name2 = part.DisplayName;
                                        }

                                        if (partS.Master.DisplayName == part.DisplayName)
                                        {
                                            name2 = "";
                                        }
                                    }


                                    //Choix du 3eme mot // third word
                                    if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                            {

                                                MessageBox.Show(MaterialNameErrorMsg);
                                                return;
                                            }
                                            name3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name3 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = partS.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name3 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = partS.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name3 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                    {
                                        name3 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                    }

                                    if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name3 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name3 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                    {
                                        if (partS.Master.DisplayName != part.DisplayName)
                                        {
                                            name3 = part.DisplayName;
                                        }

                                        if (partS.Master.DisplayName == part.DisplayName)
                                        {
                                            name3 = "";
                                        }
                                    }


                                    //Choix du 4eme mot // fourth word
                                    if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                            {
                                                MessageBox.Show(MaterialNameErrorMsg);
                                                return;
                                            }
                                            name4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name4 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = partS.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name4 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = partS.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name4 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                    {
                                        name4 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                    }

                                    if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name4 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name4 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                    {

                                        if (partS.Master.DisplayName != part.DisplayName)
                                        {
                                            name4 = part.DisplayName;
                                        }

                                        if (partS.Master.DisplayName == part.DisplayName)
                                        {
                                            name4 = "";
                                        }
                                    }


                                    //Choix du 5eme mot // fifth word
                                    if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                            {
                                                MessageBox.Show(MaterialNameErrorMsg);
                                                return;
                                            }
                                            name5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name5 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = partS.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name5 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = partS.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name5 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                    {
                                        name5 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                    }

                                    if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name5 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name5 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                    {
                                        if (partS.Master.DisplayName != part.DisplayName)
                                        {
                                            name5 = part.DisplayName;
                                        }

                                        if (partS.Master.DisplayName == part.DisplayName)
                                        {
                                            name5 = "";
                                        }
                                    }


                                    //Rajoute les mots dans la liste des noms
                                    if (name1.ToString() != "")
                                    {
                                        lstNames.Add(name1.ToString());
                                    }


                                    if (name2.ToString() != "")
                                    {
                                        lstNames.Add(name2.ToString());
                                    }


                                    if (name3.ToString() != "")
                                    {
                                        lstNames.Add(name3.ToString());
                                    }


                                    if (name4.ToString() != "")
                                    {
                                        lstNames.Add(name4.ToString());
                                    }

                                    if (name5.ToString() != "")
                                    {
                                        lstNames.Add(name5.ToString());
                                    }


                                    //Rajoutes la liste avec seperateur
                                    AllComb = String.Join(Settings.Default.comboBoxSeparator.ToString(), lstNames);
                                    pathForDXF = pathFolder + '/' + AllComb;


                                    //Selectionne le plan
                                    ICollection<IDatumPlane> allplanes = activePart2.DatumPlanes;
                                    IDatumPlane anyPlane = null;

                                    foreach (IDatumPlane plane in allplanes)
                                    {
                                        anyPlane = plane;
                                    }

                                    //Se mettre en vue de face du plan
                                    Frame frame = anyPlane.Shape.Geometry.Frame;
                                    Window.ActiveWindow.SetProjection(frame, 0.1);
                                    Window.ActiveWindow.ZoomExtents();

                                    //Creer les notes du dxf
                                    if (Settings.Default.notesUnfold.Equals(true))
                                    {
                                        string material_name = "";
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            material_name = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            material_name = material_not_specifed;
                                        }

                                        string n = name + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                        string e = thickness + Math.Round((Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness) * 1000, 1).ToString();
                                        string m = material + material_name;

                                        string dxfTxt = n + "\r\n" + e + "\r\n" + m;


                                        Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");

                                        Layer layerForNotes = null;

                                        if (notesLayer == null)
                                        {
                                            layerForNotes = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);

                                            PointUV ptNotes = PointUV.Origin;
                                            Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                            noteCreated.Layer = layerForNotes;
                                        }
                                        if (notesLayer != null)
                                        {
                                            layerForNotes = notesLayer;
                                            PointUV ptNotes = PointUV.Origin;
                                            Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                            noteCreated.Layer = layerForNotes;
                                        }
                                    }

                                    //Export le dxf
                                    Window.ActiveWindow.Export(WindowExportFormat.Dxf, pathForDXF);
                                    allPathForDxf.Add(pathForDXF);

                                    Window.ActiveWindow.Close();
                                }
                                Window.ActiveWindow.Close();
                            }

                            //Si il y a des pièces soudées, on dessine
                            if (designBodies.Count > 1)
                            {
                                int cptPiece = 0;

                                IDesignFace face = obj as IDesignFace;
                                targetFace = face.Master;
                                IPart facePart = obj.GetAncestor<IPart>();
                                IDocObject geom = facePart.Master.SheetMetal.Unfold(targetFace.Master);

                                ICollection<IPart> allpS = (ICollection<IPart>)((IDocObject)activePart).GetDescendants<IPart>();

                                //Si il y a des pièces non fusionnées dans la pièce en tôle, on fait un boucle pour toutes les drawing c'est à dire les dessiner puis faire l'export à l'intérieur
                                foreach (IPart partS2 in allpS)
                                {
                                    cptPiece += 1;

                                    //Open part to activate
                                    Window.Create(partS2.Master, true);
                                    var activeWindow = Window.ActiveWindow;
                                    //on active si il n'y a pas de pieces non fusionnée
                                    IPart activePart2 = activeWindow.ActiveContext.ActivePart;
                                    //on active si il y a des pièces non fusionnées dans une SM
                                    IPart activePart3 = activeWindow.ActiveContext.ActivePart;

                                    //on active la pièce en tôle de base en desunfomlded
                                    Part foldedPart = Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart;


                                    //Creation du nom du fichier // name of file
                                    string name1 = "";
                                    string name2 = "";
                                    string name3 = "";
                                    string name4 = "";
                                    string name5 = "";
                                    
                                    string path3 = pathFolder + '/';



                                    //Recupere le nom du dxf // name of dxf
                                    string foldedPartNamedxf = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                    Double thic = 0;



                                    //Choix du 1er mot // first word
                                    if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                            {
                                                MessageBox.Show(MaterialNameErrorMsg);
                                                return;
                                            }
                                            name1 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name1 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = partS.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name1 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = activePart3.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name1 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameNameText))
                                    {
                                        if (activeCompPath == "")
                                        {
                                            if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                            {
                                                MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                            {
                                                MessageBox.Show("File must be saved to continue");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                            {
                                                MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                return;
                                            }
                                        }

                                        if (activeCompPath != "")
                                        {
                                            name1 = activePart3.Master.FlatPattern.FoldedPart.DisplayName;
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name1 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece ;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name1 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameAssemblyNameText))
                                    {
                                        if (foldedPart.DisplayName != part.DisplayName)
                                        {
                                            name1 = part.DisplayName;
                                        }

                                        if (foldedPart.DisplayName == part.DisplayName)
                                        {
                                            name1 = "";
                                        }
                                    }



                                    //Choix du 2eme mot // second word
                                    if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                            {

                                                MessageBox.Show(MaterialNameErrorMsg);
                                                return;
                                            }
                                            name2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name2 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = partS.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name2 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = activePart3.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name2 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameNameText))
                                    {
                                        if (activeCompPath == "")
                                        {
                                            if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                            {
                                                MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                            {
                                                MessageBox.Show("File must be saved to continue");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                            {
                                                MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                return;
                                            }
                                        }

                                        if (activeCompPath != "")
                                        {
                                            name2 = activePart3.Master.FlatPattern.FoldedPart.DisplayName;
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name2 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name2 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameAssemblyNameText))
                                    {
                                        if (foldedPart.DisplayName != part.DisplayName)
                                        {
                                            name2 = part.DisplayName;
                                        }

                                        if (foldedPart.DisplayName == part.DisplayName)
                                        {
                                            name2 = "";
                                        }
                                    }


                                    //Choix du 3eme mot // third word
                                    if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                            {
                                                MessageBox.Show(MaterialNameErrorMsg);
                                                return;
                                            }
                                            name3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name3 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = partS.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name3 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = activePart3.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name3 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameNameText))
                                    {
                                        if (activeCompPath == "")
                                        {
                                            if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                            {
                                                MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                            {
                                                MessageBox.Show("File must be saved to continue");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                            {
                                                MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                return;
                                            }
                                        }

                                        if (activeCompPath != "")
                                        {
                                            name3 = activePart3.Master.FlatPattern.FoldedPart.DisplayName;
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name3 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name3 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameAssemblyNameText))
                                    {
                                        if (foldedPart.DisplayName != part.DisplayName)
                                        {
                                            name3 = part.DisplayName;
                                        }

                                        if (foldedPart.DisplayName == part.DisplayName)
                                        {
                                            name3 = "";
                                        }
                                    }


                                    //Choix du 4eme mot // fourth word
                                    if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                            {
                                                MessageBox.Show(MaterialNameErrorMsg);
                                                return;
                                            }
                                            name4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name4 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = partS.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name4 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = activePart3.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name4 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameNameText))
                                    {
                                        if (activeCompPath == "")
                                        {
                                            if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                            {
                                                MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                            {
                                                MessageBox.Show("File must be saved to continue");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                            {
                                                MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                return;
                                            }
                                        }

                                        if (activeCompPath != "")
                                        {
                                            name4 = activePart3.Master.FlatPattern.FoldedPart.DisplayName;
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name4 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name4 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameAssemblyNameText))
                                    {

                                        if (foldedPart.DisplayName != part.DisplayName)
                                        {
                                            name4 = part.DisplayName;
                                        }

                                        if (foldedPart.DisplayName == part.DisplayName)
                                        {
                                            name4 = "";
                                        }
                                    }


                                    //Choix du 5eme mot // fifth word
                                    if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                            {
                                                MessageBox.Show(MaterialNameErrorMsg);
                                                return;
                                            }
                                            name5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name5 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = partS.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name5 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = activePart3.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name5 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameNameText))
                                    {
                                        if (activeCompPath == "")
                                        {
                                            if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                            {
                                                MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                            {
                                                MessageBox.Show("File must be saved to continue");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                            {
                                                MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                return;
                                            }
                                        }

                                        if (activeCompPath != "")
                                        {
                                            name5 = activePart3.Master.FlatPattern.FoldedPart.DisplayName;
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name5 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name5 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameAssemblyNameText))
                                    {
                                        if (foldedPart.DisplayName != part.DisplayName)
                                        {
                                            name5 = part.DisplayName;
                                        }

                                        if (foldedPart.DisplayName == part.DisplayName)
                                        {
                                            name5 = "";
                                        }
                                    }


                                    //Rajoute les mots dans la liste des noms
                                    List<string> lstNames = new List<string>();

                                    if (name1.ToString() != "")
                                    {
                                        lstNames.Add(name1.ToString());
                                    }


                                    if (name2.ToString() != "")
                                    {
                                        lstNames.Add(name2.ToString());
                                    }


                                    if (name3.ToString() != "")
                                    {
                                        lstNames.Add(name3.ToString());
                                    }


                                    if (name4.ToString() != "")
                                    {
                                        lstNames.Add(name4.ToString());
                                    }

                                    if (name5.ToString() != "")
                                    {
                                        lstNames.Add(name5.ToString());
                                    }


                                    //Rajoutes la liste avec seperateur
                                    AllComb = String.Join(Settings.Default.comboBoxSeparator.ToString(), lstNames);
                                    pathForDXF = pathFolder + '/' + AllComb + '_' + cptPiece.ToString();



                                    //Selectionne le plan
                                    ICollection<IDatumPlane> allplanes = activePart2.DatumPlanes;
                                    IDatumPlane anyPlane = null;

                                    foreach (IDatumPlane plane in allplanes)
                                    {
                                        anyPlane = plane;
                                    }

                                    //Se mettre en vue de face du plan
                                    Frame frame = anyPlane.Shape.Geometry.Frame;
                                    Window.ActiveWindow.SetProjection(frame, 0.1);
                                    Window.ActiveWindow.ZoomExtents();

                                    //Creer les notes du dxf
                                    if (Settings.Default.notesUnfold.Equals(true))
                                    {
                                        string material_name = "";
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            material_name = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            material_name = material_not_specifed;
                                        }

                                        string n = name + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                        string e = thickness + Math.Round((Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness) * 1000, 1).ToString();
                                        string m = material + material_name;

                                        string dxfTxt = n + "\r\n" + e + "\r\n" + m;


                                        Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");

                                        Layer layerForNotes = null;

                                        if (notesLayer == null)
                                        {
                                            layerForNotes = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);

                                            PointUV ptNotes = PointUV.Origin;
                                            Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                            noteCreated.Layer = layerForNotes;
                                        }
                                        if (notesLayer != null)
                                        {
                                            layerForNotes = notesLayer;
                                            PointUV ptNotes = PointUV.Origin;
                                            Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                            noteCreated.Layer = layerForNotes;
                                        }
                                    }


                                    //Export le dxf
                                    Window.ActiveWindow.Export(WindowExportFormat.Dxf, pathForDXF);
                                    allPathForDxf.Add(pathForDXF);

                                    Window.ActiveWindow.Close();


                                }
                                Window.ActiveWindow.Close();
                            }
                        }
                    }
                }


                if (obj.GetType().Name == "DesignFace")
                {
                    IPart facePart = obj.GetAncestor<IPart>();

                    if (facePart.Type.ToString() != "SheetMetal")
                    {
                        SpaceClaim.Api.V22.Command.Execute("SheetWorks_v25r1.convertirCompPart");
                    }


                    if (facePart.Type.ToString() == "SheetMetal")
                    {
                        string quantPiece = "";

                        if (facePart.Master.CustomProperties.ContainsKey("Qty"))
                        {
                            quantPiece = facePart.Master.CustomProperties["Qty"].Value.ToString();
                        }


                        ICollection<IPart> allpart3 = ((IDocObject)facePart).GetDescendants<IPart>();

                        foreach (IPart part3 in allpart3)
                        {
                            if (part3.Master.Type == PartType.LayerFace)
                            {
                                ((IDeletable)part3).Delete();
                            }
                        }

                        //Activate the closed SheetMetal part
                        IPart activePart = Window.ActiveWindow.ActiveContext.ActivePart;
                        ICollection<IDesignBody> designBodies = activePart.Bodies;

                        //Si pièce en tôle, on dessine
                        if (designBodies.Count == 1)
                        {
                            foreach (IDesignBody body in designBodies)
                            {
                                DesignFace face = obj as DesignFace;
                                DesignFace targetFace = face;
                                IPart part2 = body.Parent;
                                IDocObject geom = part2.Master.SheetMetal.Unfold(targetFace);
                                ICollection<IComponent> allcom2 = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                            }

                            ICollection<IPart> allpSM = ((IDocObject)activePart).GetDescendants<IPart>();

                            //Si on sélectionne la pièce de base en layerface
                            foreach (IPart partSM in allpSM)
                            {
                                //Open part to activate
                                Window.Create(partSM.Master, true);
                                var activeWindow = Window.ActiveWindow;
                                IPart activePart2 = activeWindow.ActiveContext.ActivePart;

                                string compNamedxf = facePart.Master.Name;

                                double thic = 0;

                                //Creation du nom du fichier // name if file
                                string name1 = "";
                                string name2 = "";
                                string name3 = "";
                                string name4 = "";
                                string name5 = "";

                                //Choix du 1er mot
                                if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameMaterialText))
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                        {
                                            MessageBox.Show(MaterialNameErrorMsg);
                                            return;
                                        }

                                        name1 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        name1 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameThicknessText))
                                {
                                    if (activePart.Type == PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name1 = "Ep" + thic.ToString("0.#");
                                        }
                                    }

                                    if (activePart.Type != PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name1 = "Ep" + thic.ToString("0.#");
                                        }
                                    }
                                }

                                if ((Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameNameText)) || (Settings.Default.nameDXF_Combo1Text.Equals("File name")))
                                {
                                    name1 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                }

                                if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameQtyText))
                                {
                                    if (quantPiece.ToString() != "")
                                    {
                                        name1 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                    }

                                    if (quantPiece.ToString() == "")
                                    {
                                        name1 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameAssemblyNameText))
                                {
                                    if (facePart.Master.DisplayName != part.DisplayName)
                                    {
                                        name1 = part.DisplayName;
                                    }

                                    if (facePart.Master.DisplayName == part.DisplayName)
                                    {
                                        name1 = "";
                                    }
                                }


                                //Choix du 2eme mot
                                if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameMaterialText))
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                        {
                                            MessageBox.Show(MaterialNameErrorMsg);
                                            return;
                                        }

                                        name2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        name2 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameThicknessText))
                                {
                                    if (activePart.Type == PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name2 = "Ep" + thic.ToString("0.#");
                                        }
                                    }

                                    if (activePart.Type != PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name2 = "Ep" + thic.ToString("0.#");
                                        }
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameNameText))
                                {
                                    name2 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                }

                                if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameQtyText))
                                {
                                    if (quantPiece.ToString() != "")
                                    {
                                        name2 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                    }

                                    if (quantPiece.ToString() == "")
                                    {
                                        name2 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameAssemblyNameText))
                                {
                                    if (facePart.Master.DisplayName != part.DisplayName)
                                    {
                                        name2 = part.DisplayName;
                                    }

                                    if (facePart.Master.DisplayName == part.DisplayName)
                                    {
                                        name2 = "";
                                    }
                                }


                                //Choix du 3eme mot
                                if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameMaterialText))
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                        {
                                            MessageBox.Show(MaterialNameErrorMsg);
                                            return;
                                        }

                                        name3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        name3 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameThicknessText))
                                {
                                    if (activePart.Type == PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name3 = "Ep" + thic.ToString("0.#");
                                        }
                                    }

                                    if (activePart.Type != PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name3 = "Ep" + thic.ToString("0.#");
                                        }
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameNameText))
                                {
                                    name3 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                }

                                if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameQtyText))
                                {
                                    if (quantPiece.ToString() != "")
                                    {
                                        name3 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                    }

                                    if (quantPiece.ToString() == "")
                                    {
                                        name3 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameAssemblyNameText))
                                {
                                    if (facePart.Master.DisplayName != part.DisplayName)
                                    {
                                        name3 = part.DisplayName;
                                    }

                                    if (facePart.Master.DisplayName == part.DisplayName)
                                    {
                                        name3 = "";
                                    }
                                }


                                //Choix du 4eme mot
                                if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameMaterialText))
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                        {
                                            MessageBox.Show(MaterialNameErrorMsg);
                                            return;
                                        }

                                        name4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        name4 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameThicknessText))
                                {
                                    if (activePart.Type == PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name4 = "Ep" + thic.ToString("0.#");
                                        }
                                    }

                                    if (activePart.Type != PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name4 = "Ep" + thic.ToString("0.#");
                                        }
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameNameText))
                                {
                                    name4 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                }

                                if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameQtyText))
                                {
                                    if (quantPiece.ToString() != "")
                                    {
                                        name4 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                    }

                                    if (quantPiece.ToString() == "")
                                    {
                                        name4 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameAssemblyNameText))
                                {
                                    if (facePart.Master.DisplayName != part.DisplayName)
                                    {
                                        name4 = part.DisplayName;
                                    }

                                    if (facePart.Master.DisplayName == part.DisplayName)
                                    {
                                        name4 = "";
                                    }
                                }


                                //Choix du 5eme mot
                                if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameMaterialText))
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                        {
                                            MessageBox.Show(MaterialNameErrorMsg);
                                            return;
                                        }

                                        name5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        name5 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameThicknessText))
                                {
                                    if (activePart.Type == PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name5 = "Ep" + thic.ToString("0.#");
                                        }
                                    }

                                    if (activePart.Type != PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name5 = "Ep" + thic.ToString("0.#");
                                        }
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameNameText))
                                {
                                    name5 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                }

                                if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameQtyText))
                                {
                                    if (quantPiece.ToString() != "")
                                    {
                                        name5 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                    }

                                    if (quantPiece.ToString() == "")
                                    {
                                        name5 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameAssemblyNameText))
                                {
                                    if (facePart.Master.DisplayName != part.DisplayName)
                                    {
                                        name5 = part.DisplayName;
                                    }

                                    if (facePart.Master.DisplayName == part.DisplayName)
                                    {
                                        name5 = "";
                                    }
                                }


                                //Rajoute les mots dans la liste des noms
                                List<string> lstNames = new List<string>();

                                if (name1.ToString() != "")
                                {
                                    lstNames.Add(name1.ToString());
                                }


                                if (name2.ToString() != "")
                                {
                                    lstNames.Add(name2.ToString());
                                }


                                if (name3.ToString() != "")
                                {
                                    lstNames.Add(name3.ToString());
                                }


                                if (name4.ToString() != "")
                                {
                                    lstNames.Add(name4.ToString());
                                }

                                if (name5.ToString() != "")
                                {
                                    lstNames.Add(name5.ToString());
                                }


                                //Rajoutes la liste avec seperateur
                                AllComb = String.Join(Settings.Default.comboBoxSeparator.ToString(), lstNames);
                                pathForDXF = pathFolder + '/' + AllComb + '_' + compNamedxf;


                                //Selectionne le plan
                                ICollection<IDatumPlane> allplanes = activePart2.DatumPlanes;
                                IDatumPlane anyPlane = null;

                                foreach (IDatumPlane plane in allplanes)
                                {
                                    anyPlane = plane;
                                }



                                //Se mettre en vue de face du plan
                                Frame frame = anyPlane.Shape.Geometry.Frame;
                                Window.ActiveWindow.SetProjection(frame, 0.1);
                                Window.ActiveWindow.ZoomExtents();

                                //Creer les notes du dxf
                                if (Settings.Default.notesUnfold.Equals(true))
                                {
                                    string material_name = "";
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        material_name = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        material_name = material_not_specifed;
                                    }

                                    string n = name + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                    string e = thickness + Math.Round((Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness) * 1000, 1).ToString();
                                    string m = material + material_name;

                                    string dxfTxt = n + "\r\n" + e + "\r\n" + m;


                                    Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");

                                    Layer layerForNotes = null;

                                    if (notesLayer == null)
                                    {
                                        layerForNotes = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);

                                        PointUV ptNotes = PointUV.Origin;
                                        Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                        noteCreated.Layer = layerForNotes;
                                    }
                                    if (notesLayer != null)
                                    {
                                        layerForNotes = notesLayer;
                                        PointUV ptNotes = PointUV.Origin;
                                        Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                        noteCreated.Layer = layerForNotes;
                                    }
                                }


                                //Export le dxf
                                Window.ActiveWindow.Export(WindowExportFormat.Dxf, pathForDXF);
                                allPathForDxf.Add(pathForDXF);
                                Window.ActiveWindow.Close();
                            }
                        }

                        //Si pièce soudée, on dessine
                        if (designBodies.Count > 1)
                        {
                            int cptPiece = 0;


                            foreach (IDesignBody body in designBodies)
                            {
                                ICollection<IDesignFace> faces = body.Faces;
                                double maxSurface = 0;
                                IDesignFace face3 = null;
                                ICollection<IDocObject> colSel = new List<IDocObject>();

                                foreach (IDesignFace face2 in faces)
                                {
                                    double area = face2.Area;
                                    if (area > maxSurface)
                                    {
                                        colSel.Clear();
                                        face3 = face2;
                                        maxSurface = area;
                                        colSel.Add(face2);
                                    }
                                }

                                if(colSel.Count > 0) Window.ActiveWindow.ActiveContext.Selection = colSel;

                                DesignFace face = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
                                DesignFace targetFace2 = face;
                                IPart part2 = body.Parent;
                                IDocObject geom2 = part2.Master.SheetMetal.Unfold(targetFace2);
                                ICollection<IComponent> allcom3 = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                            }

                            ICollection<IPart> allpSM = ((IDocObject)activePart).GetDescendants<IPart>();

                            //Si on sélectionne la pièce de base en layerface
                            foreach (IPart partSM in allpSM)
                            {
                                cptPiece += 1;

                                //Open part to activate
                                Window.Create(partSM.Master, true);
                                var activeWindow = Window.ActiveWindow;
                                IPart activePart2 = activeWindow.ActiveContext.ActivePart;

                                string compNamedxf = facePart.Master.Name;
                                double thic = 0;

                                //Creation du nom du fichier // name if file
                                string name1 = "";
                                string name2 = "";
                                string name3 = "";
                                string name4 = "";
                                string name5 = "";

                                //Choix du 1er mot
                                if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameMaterialText))
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                        {
                                            MessageBox.Show(MaterialNameErrorMsg);
                                            return;
                                        }

                                        name1 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        name1 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameThicknessText))
                                {
                                    if (activePart.Type == PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name1 = "Ep" + thic.ToString("0.#");
                                        }
                                    }

                                    if (activePart.Type != PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name1 = "Ep" + thic.ToString("0.#");
                                        }
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameNameText))
                                {
                                    if (activeCompPath == "")
                                    {
                                        if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                        {
                                            MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                            return;
                                        }

                                        if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                        {
                                            MessageBox.Show("File must be saved to continue");
                                            return;
                                        }

                                        if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                        {
                                            MessageBox.Show("Il file deve essere salvato per poter continuare");
                                            return;
                                        }
                                    }

                                    if (activeCompPath != "")
                                    {
                                        name1 = facePart.Master.DisplayName;
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameQtyText))
                                {
                                    if (quantPiece.ToString() != "")
                                    {
                                        name1 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                    }

                                    if (quantPiece.ToString() == "")
                                    {
                                        name1 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameAssemblyNameText))
                                {
                                    if (facePart.Master.DisplayName != part.DisplayName)
                                    {
                                        name1 = part.DisplayName;
                                    }

                                    if (facePart.Master.DisplayName == part.DisplayName)
                                    {
                                        name1 = "";
                                    }
                                }



                                //Choix du 2eme mot
                                if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameMaterialText))
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                        {

                                            MessageBox.Show(MaterialNameErrorMsg);
                                            return;
                                        }
                                        name2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        name2 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameThicknessText))
                                {
                                    if (activePart.Type == PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name2 = "Ep" + thic.ToString("0.#");
                                        }
                                    }

                                    if (activePart.Type != PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name2 = "Ep" + thic.ToString("0.#");
                                        }
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameNameText))
                                {
                                    if (activeCompPath == "")
                                    {
                                        if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                        {
                                            MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                            return;
                                        }

                                        if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                        {
                                            MessageBox.Show("File must be saved to continue");
                                            return;
                                        }

                                        if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                        {
                                            MessageBox.Show("Il file deve essere salvato per poter continuare");
                                            return;
                                        }
                                    }

                                    if (activeCompPath != "")
                                    {
                                        name2 = facePart.Master.DisplayName;
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameQtyText))
                                {
                                    if (quantPiece.ToString() != "")
                                    {
                                        name2 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                    }

                                    if (quantPiece.ToString() == "")
                                    {
                                        name2 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameAssemblyNameText))
                                {
                                    if (facePart.Master.DisplayName != part.DisplayName)
                                    {
                                        name2 = part.DisplayName;
                                    }

                                    if (facePart.Master.DisplayName == part.DisplayName)
                                    {
                                        name2 = "";
                                    }
                                }


                                //Choix du 3eme mot
                                if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameMaterialText))
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                        {
                                            MessageBox.Show(MaterialNameErrorMsg);
                                            return;
                                        }
                                        name3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        name3 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameThicknessText))
                                {
                                    if (activePart.Type == PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name3 = "Ep" + thic.ToString("0.#");
                                        }
                                    }

                                    if (activePart.Type != PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name3 = "Ep" + thic.ToString("0.#");
                                        }
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameNameText))
                                {
                                    if (activeCompPath == "")
                                    {
                                        if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                        {
                                            MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                            return;
                                        }

                                        if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                        {
                                            MessageBox.Show("File must be saved to continue");
                                            return;
                                        }

                                        if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                        {
                                            MessageBox.Show("Il file deve essere salvato per poter continuare");
                                            return;
                                        }
                                    }

                                    if (activeCompPath != "")
                                    {
                                        name3 = facePart.Master.DisplayName;
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameQtyText))
                                {
                                    if (quantPiece.ToString() != "")
                                    {
                                        name3 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                    }

                                    if (quantPiece.ToString() == "")
                                    {
                                        name3 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameAssemblyNameText))
                                {
                                    if (facePart.Master.DisplayName != part.DisplayName)
                                    {
                                        name3 = part.DisplayName;
                                    }

                                    if (facePart.Master.DisplayName == part.DisplayName)
                                    {
                                        name3 = "";
                                    }
                                }


                                //Choix du 4eme mot
                                if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameMaterialText))
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                        {
                                            MessageBox.Show(MaterialNameErrorMsg);
                                            return;
                                        }
                                        name4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        name4 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameThicknessText))
                                {
                                    if (activePart.Type == PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name4 = "Ep" + thic.ToString("0.#");
                                        }
                                    }

                                    if (activePart.Type != PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name4 = "Ep" + thic.ToString("0.#");
                                        }
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameNameText))
                                {
                                    if (activeCompPath == "")
                                    {
                                        if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                        {
                                            MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                            return;
                                        }

                                        if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                        {
                                            MessageBox.Show("File must be saved to continue");
                                            return;
                                        }

                                        if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                        {
                                            MessageBox.Show("Il file deve essere salvato per poter continuare");
                                            return;
                                        }
                                    }

                                    if (activeCompPath != "")
                                    {
                                        name4 = facePart.Master.DisplayName;
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameQtyText))
                                {
                                    if (quantPiece.ToString() != "")
                                    {
                                        name4 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                    }

                                    if (quantPiece.ToString() == "")
                                    {
                                        name4 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameAssemblyNameText))
                                {
                                    if (facePart.Master.DisplayName != part.DisplayName)
                                    {
                                        name4 = part.DisplayName;
                                    }

                                    if (facePart.Master.DisplayName == part.DisplayName)
                                    {
                                        name4 = "";
                                    }
                                }


                                //Choix du 5eme mot
                                if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameMaterialText))
                                {
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                        {
                                            MessageBox.Show(MaterialNameErrorMsg);
                                            return;
                                        }
                                        name5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        name5 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameThicknessText))
                                {
                                    if (activePart.Type == PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name5 = "Ep" + thic.ToString("0.#");
                                        }
                                    }

                                    if (activePart.Type != PartType.SheetMetal)
                                    {
                                        thic = facePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                        if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                        {
                                            name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                        }

                                        if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                        {
                                            name5 = "Ep" + thic.ToString("0.#");
                                        }
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameNameText))
                                {
                                    if (activeCompPath == "")
                                    {
                                        if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                        {
                                            MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                            return;
                                        }

                                        if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                        {
                                            MessageBox.Show("File must be saved to continue");
                                            return;
                                        }

                                        if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                        {
                                            MessageBox.Show("Il file deve essere salvato per poter continuare");
                                            return;
                                        }
                                    }

                                    if (activeCompPath != "")
                                    {
                                        name5 = facePart.Master.DisplayName;
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameQtyText))
                                {
                                    if (quantPiece.ToString() != "")
                                    {
                                        name5 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                    }

                                    if (quantPiece.ToString() == "")
                                    {
                                        name5 = "";
                                    }
                                }

                                if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameAssemblyNameText))
                                {
                                    if (facePart.Master.DisplayName != part.DisplayName)
                                    {
                                        name5 = part.DisplayName;
                                    }

                                    if (facePart.Master.DisplayName == part.DisplayName)
                                    {
                                        name5 = "";
                                    }
                                }


                                //Rajoute les mots dans la liste des noms
                                List<string> lstNames = new List<string>();

                                if (name1.ToString() != "")
                                {
                                    lstNames.Add(name1.ToString());
                                }


                                if (name2.ToString() != "")
                                {
                                    lstNames.Add(name2.ToString());
                                }


                                if (name3.ToString() != "")
                                {
                                    lstNames.Add(name3.ToString());
                                }


                                if (name4.ToString() != "")
                                {
                                    lstNames.Add(name4.ToString());
                                }

                                if (name5.ToString() != "")
                                {
                                    lstNames.Add(name5.ToString());
                                }


                                //Rajoutes la liste avec seperateur
                                AllComb = String.Join(Settings.Default.comboBoxSeparator.ToString(), lstNames);
                                pathForDXF = pathFolder + '/' + AllComb + '_' + compNamedxf + '_' + cptPiece.ToString();


                                //Selectionne le plan
                                ICollection<IDatumPlane> allplanes = activePart2.DatumPlanes;
                                IDatumPlane anyPlane = null;

                                foreach (IDatumPlane plane in allplanes)
                                {
                                    anyPlane = plane;
                                }

                                //Se mettre en vue de face du plan
                                Frame frame = anyPlane.Shape.Geometry.Frame;
                                Window.ActiveWindow.SetProjection(frame, 0.1);
                                Window.ActiveWindow.ZoomExtents();

                                //Creer les notes du dxf
                                if (Settings.Default.notesUnfold.Equals(true))
                                {
                                    string material_name = "";
                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                    {
                                        material_name = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                    }

                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                    {
                                        material_name = material_not_specifed;
                                    }

                                    string n = name + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                    string e = thickness + Math.Round((Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness) * 1000, 1).ToString();
                                    string m = material + material_name;

                                    string dxfTxt = n + "\r\n" + e + "\r\n" + m;


                                    Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");

                                    Layer layerForNotes = null;

                                    if (notesLayer == null)
                                    {
                                        layerForNotes = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);

                                        PointUV ptNotes = PointUV.Origin;
                                        Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                        noteCreated.Layer = layerForNotes;
                                    }
                                    if (notesLayer != null)
                                    {
                                        layerForNotes = notesLayer;
                                        PointUV ptNotes = PointUV.Origin;
                                        Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                        noteCreated.Layer = layerForNotes;
                                    }
                                }


                                //Export le dxf
                                Window.ActiveWindow.Export(WindowExportFormat.Dxf, pathForDXF);
                                allPathForDxf.Add(pathForDXF);
                                Window.ActiveWindow.Close();
                            }
                        }

                    }
                }


                if ((obj.GetType().Name == "Component")| (obj.GetType().Name == "ComponentGeneral"))
                {
                    IComponent comp = obj as IComponent;
                    
                    var typeIt = comp.Content.Master.Type.ToString();

                    ICollection<IPart> allp = ((IDocObject)comp).GetDescendants<IPart>();

                    if (allp.Count == 1)
                    {
                        if (comp.Content.Master.Type != PartType.SheetMetal)
                        {
                            MessageBox.Show(msg_sheetmetal_part);
                            return;
                        }
                    }

                    ICollection<IPart> allp2 = ((IDocObject)comp).GetDescendants<IPart>();

                    foreach (IPart part1 in allp2)
                    {
                        if (part1.Master.Type == PartType.LayerFace)
                        {
                            ((IDeletable)part1).Delete();
                        }
                    }

                    ICollection<IPart> allpSm = ((IDocObject)comp).GetDescendants<IPart>();


                    foreach (IPart smPart in allpSm)
                    {
                        if (smPart.Master.Type == PartType.SheetMetal)
                        {
                            if (smPart.IsEmpty == true)
                            {
                                continue;
                            }

                            if (smPart.Master.CustomProperties.ContainsKey("done") == true)
                            {
                                continue;
                            }

                            else
                            {
                                CustomPartProperty.Create(smPart.Master, "done", "yes");

                                //Activate the closed SheetMetal part
                                ICollection<IDesignBody> designBodies = smPart.Bodies;

                                if (designBodies.Count == 0)
                                {
                                    continue;
                                }

                                if (smPart.Type.ToString() == "SheetMetal")
                                {

                                    double thic = smPart.Master.SheetMetal.Thickness * 1000;

                                    string quantPiece = "";

                                    if (smPart.Master.CustomProperties.ContainsKey("Qty"))
                                    {
                                        quantPiece = smPart.Master.CustomProperties["Qty"].Value.ToString();
                                    }

                                    //Open part to activate
                                    Window.Create(smPart.Master, true);

                                    //Ouvre la pièce active (tôle)
                                    IPart activePart = Window.ActiveWindow.ActiveContext.ActivePart;

                                    ICollection<IDesignBody> designBodies2 = activePart.Bodies;

                                    //Si pièce en tôle, on dessine 

                                    if (designBodies2.Count == 1)
                                    {
                                        //On déplie la pièce en tôle
                                        foreach (IDesignBody body in designBodies2)
                                        {
                                            ICollection<IDesignFace> faces = body.Faces;
                                            double maxSurface = 0;
                                            IDesignFace face3 = null;
                                            ICollection<IDocObject> colSel = new List<IDocObject>();

                                            foreach (IDesignFace face2 in faces)
                                            {
                                                double area = face2.Area;
                                                if (area > maxSurface)
                                                {
                                                    colSel.Clear();
                                                    face3 = face2;
                                                    maxSurface = area;
                                                    colSel.Add(face2);
                                                }
                                            }

                                            if (colSel.Count > 0)
                                                Window.ActiveWindow.ActiveContext.Selection = colSel;

                                            DesignFace face = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
                                            DesignFace targetFace = face;
                                            IPart part1 = body.Parent;
                                            IDocObject geom = part1.Master.SheetMetal.Unfold(targetFace);
                                            ICollection<IComponent> allcom2 = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                                        }

                                        //Récupere la pièce dépliée
                                        ICollection<IPart> allpSM = ((IDocObject)activePart).GetDescendants<IPart>();

                                        //Si on sélectionne la pièce de base en layerface
                                        foreach (IPart partSm in allpSM)
                                        {
                                            //Open part to activate
                                            Window.Create(partSm.Master, true);
                                            Window activeWindow = Window.ActiveWindow;
                                            IPart activePart4 = activeWindow.ActiveContext.ActivePart;

                                            //on active la pièce en tôle de base en desunfomlded
                                            IPart activePart2 = activeWindow.ActiveContext.ActivePart;

                                            Part foldedPart = activePart4.Master.FlatPattern.FoldedPart;

                                            string color_cutText_name = Settings.Default.CB_color_cutText.Name;
                                            Color cutTextComp = Settings.Default.CB_color_cutText;

                                            ICollection<IDesignBody> ds = activePart2.Bodies;

                                            //Colore les corps avec la couleur de découpe

                                            foreach (IDesignBody d in ds)
                                            {
                                                d.Master.SetColor(null, cutTextComp);
                                            }

                                            string name1 = "";
                                            string name2 = "";
                                            string name3 = "";
                                            string name4 = "";
                                            string name5 = "";


                                            //Choix du 1er mot
                                            if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                            {
                                                if (activePart2.Master.FlatPattern.FoldedPart.Material != null)
                                                {
                                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                                    {
                                                        MessageBox.Show(MaterialNameErrorMsg);
                                                        return;
                                                    }
                                                    name1 = activePart2.Master.FlatPattern.FoldedPart.Material.Name;
                                                }

                                                if (activePart2.Master.FlatPattern.FoldedPart.Material == null)
                                                {
                                                    name1 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                            {
                                                if (activePart.Type == PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name1 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }

                                                if (activePart.Type != PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name1 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                            {
                                                name1 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                            }

                                            if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                            {
                                                if (quantPiece.ToString() != "")
                                                {
                                                    name1 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                                }

                                                if (quantPiece.ToString() == "")
                                                {
                                                    name1 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                            {
                                                if (smPart.Master.DisplayName != part.DisplayName)
                                                {
                                                    name1 = part.DisplayName;
                                                }

                                                if (smPart.Master.DisplayName == part.DisplayName)
                                                {
                                                    name1 = "";
                                                }
                                            }



                                            //Choix du 2eme mot
                                            if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                            {
                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                                {
                                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                                    {

                                                        MessageBox.Show(MaterialNameErrorMsg);
                                                        return;
                                                    }
                                                    name2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                                }

                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                                {
                                                    name2 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                            {
                                                if (activePart.Type == PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name2 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }

                                                if (activePart.Type != PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name2 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                            {
                                                name2 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                            }

                                            if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                            {
                                                if (quantPiece.ToString() != "")
                                                {
                                                    name2 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                                }

                                                if (quantPiece.ToString() == "")
                                                {
                                                    name2 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                            {
                                                if (smPart.Master.DisplayName != part.DisplayName)
                                                {
                                                    name2 = part.DisplayName;
                                                }

                                                if (smPart.Master.DisplayName == part.DisplayName)
                                                {
                                                    name2 = "";
                                                }
                                            }


                                            //Choix du 3eme mot
                                            if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                            {
                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                                {
                                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                                    {
                                                        MessageBox.Show(MaterialNameErrorMsg);
                                                        return;
                                                    }
                                                    name3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                                }

                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                                {
                                                    name3 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                            {
                                                if (activePart.Type == PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name3 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }

                                                if (activePart.Type != PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name3 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                            {
                                                name3 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                            }

                                            if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                            {
                                                if (quantPiece.ToString() != "")
                                                {
                                                    name3 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                                }

                                                if (quantPiece.ToString() == "")
                                                {
                                                    name3 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                            {
                                                if (smPart.Master.DisplayName != part.DisplayName)
                                                {
                                                    name3 = part.DisplayName;
                                                }

                                                if (smPart.Master.DisplayName == part.DisplayName)
                                                {
                                                    name3 = "";
                                                }
                                            }


                                            //Choix du 4eme mot
                                            if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                            {
                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                                {
                                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                                    {
                                                        MessageBox.Show(MaterialNameErrorMsg);
                                                        return;
                                                    }
                                                    name4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                                }

                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                                {
                                                    name4 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                            {
                                                if (activePart.Type == PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name4 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }

                                                if (activePart.Type != PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name4 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                            {
                                                name4 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                            }

                                            if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                            {
                                                if (quantPiece.ToString() != "")
                                                {
                                                    name4 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                                }

                                                if (quantPiece.ToString() == "")
                                                {
                                                    name4 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                            {
                                                if (smPart.Master.DisplayName != part.DisplayName)
                                                {
                                                    name4 = part.DisplayName;
                                                }

                                                if (smPart.Master.DisplayName == part.DisplayName)
                                                {
                                                    name4 = "";
                                                }
                                            }


                                            //Choix du 5eme mot
                                            if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                            {
                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                                {
                                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                                    {
                                                        MessageBox.Show(MaterialNameErrorMsg);
                                                        return;
                                                    }
                                                    name5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                                }

                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                                {
                                                    name5 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                            {
                                                if (activePart.Type == PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name5 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }

                                                if (activePart.Type != PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name5 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                            {
                                                name5 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                            }

                                            if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                            {
                                                if (quantPiece.ToString() != "")
                                                {
                                                    name5 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                                }

                                                if (quantPiece.ToString() == "")
                                                {
                                                    name5 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                            {
                                                if (smPart.Master.DisplayName != part.DisplayName)
                                                {
                                                    name5 = part.DisplayName;
                                                }

                                                if (smPart.Master.DisplayName == part.DisplayName)
                                                {
                                                    name5 = "";
                                                }
                                            }


                                            //Rajoute les mots dans la liste des noms
                                            List<string> lstNames = new List<string>();

                                            if (name1.ToString() != "")
                                            {
                                                lstNames.Add(name1.ToString());
                                            }


                                            if (name2.ToString() != "")
                                            {
                                                lstNames.Add(name2.ToString());
                                            }


                                            if (name3.ToString() != "")
                                            {
                                                lstNames.Add(name3.ToString());
                                            }


                                            if (name4.ToString() != "")
                                            {
                                                lstNames.Add(name4.ToString());
                                            }


                                            if (name5.ToString() != "")
                                            {
                                                lstNames.Add(name5.ToString());
                                            }


                                            //Rajoutes la liste avec seperateur
                                            AllComb = String.Join(Settings.Default.comboBoxSeparator.ToString(), lstNames);
                                            pathForDXF = pathFolder + '/' + AllComb;


                                            //Selectionne le plan
                                            ICollection<IDatumPlane> allplanes = activePart2.DatumPlanes;
                                            IDatumPlane anyPlane = null;

                                            foreach (IDatumPlane plane in allplanes)
                                            {
                                                anyPlane = plane;
                                            }

                                            //Se mettre en vue de face du plan
                                            Frame frame = anyPlane.Shape.Geometry.Frame;

                                            Window.ActiveWindow.SetProjection(frame, 0.1);
                                            Window.ActiveWindow.ZoomExtents();

                                            //Creer les notes du dxf
                                            if (Settings.Default.notesUnfold.Equals(true))
                                            {
                                                string material_name = "";
                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                                {
                                                    material_name = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                                }

                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                                {
                                                    material_name = material_not_specifed;
                                                }

                                                string n = name + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                                string e = thickness + Math.Round((Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness) * 1000, 1).ToString();
                                                string m = material + material_name;

                                                string dxfTxt = n + "\r\n" + e + "\r\n" + m;


                                                Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");

                                                Layer layerForNotes = null;

                                                if (notesLayer == null)
                                                {
                                                    layerForNotes = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);

                                                    PointUV ptNotes = PointUV.Origin;
                                                    Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                                    noteCreated.Layer = layerForNotes;
                                                }
                                                if (notesLayer != null)
                                                {
                                                    layerForNotes = notesLayer;
                                                    PointUV ptNotes = PointUV.Origin;
                                                    Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                                    noteCreated.Layer = layerForNotes;
                                                }

                                            }

                                            //Export le dxf
                                            Window.ActiveWindow.Export(WindowExportFormat.Dxf, pathForDXF);
                                            allPathForDxf.Add(pathForDXF);
                                            Window.ActiveWindow.Close();
                                        }

                                        Window.ActiveWindow.Close();
                                    }

                                    if (designBodies2.Count > 1)
                                    {
                                        //On déplie la pièce en tôle
                                        int cptPiece2 = 0;

                                        foreach (IDesignBody body in designBodies2)
                                        {
                                            ICollection<IDesignFace> faces = body.Faces;
                                            double maxSurface = 0;
                                            IDesignFace face3 = null;
                                            ICollection<IDocObject> colSel = new List<IDocObject>();

                                            foreach (IDesignFace face2 in faces)
                                            {
                                                double area = face2.Area;
                                                if (area > maxSurface)
                                                {
                                                    colSel.Clear();
                                                    face3 = face2;
                                                    maxSurface = area;
                                                    colSel.Add(face2);
                                                }
                                            }


                                            if (colSel.Count > 0)
                                                Window.ActiveWindow.ActiveContext.Selection = colSel;

                                            DesignFace face = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
                                            DesignFace targetFace = face;
                                            IPart part1 = body.Parent;
                                            IDocObject geom = part1.Master.SheetMetal.Unfold(targetFace);
                                            ICollection<IComponent> allcom2 = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                                        }

                                        //Récupere la pièce dépliée
                                        ICollection<IPart> allpSM = ((IDocObject)activePart).GetDescendants<IPart>();

                                        //Si on sélectionne la pièce de base en layerface
                                        foreach (IPart partSm in allpSM)
                                        {
                                            cptPiece2 += 1;

                                            //Open part to activate
                                            Window.Create(partSm.Master, true);
                                            Window activeWindow = Window.ActiveWindow;
                                            IPart activePart4 = activeWindow.ActiveContext.ActivePart;

                                            //on active la pièce en tôle de base en desunfomlded
                                            IPart activePart2 = activeWindow.ActiveContext.ActivePart;

                                            Part foldedPart = Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart;

                                            string name1 = "";
                                            string name2 = "";
                                            string name3 = "";
                                            string name4 = "";
                                            string name5 = "";


                                            //Choix du 1er mot
                                            if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                            {
                                                if (activePart2.Master.FlatPattern.FoldedPart.Material != null)
                                                {
                                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                                    {
                                                        MessageBox.Show(MaterialNameErrorMsg);
                                                        return;
                                                    }
                                                    name1 = activePart2.Master.FlatPattern.FoldedPart.Material.Name;
                                                }

                                                if (activePart2.Master.FlatPattern.FoldedPart.Material == null)
                                                {
                                                    name1 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                            {
                                                if (activePart.Type == PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name1 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }

                                                if (activePart.Type != PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name1 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                            {
                                                name1 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                            }

                                            if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                            {
                                                if (quantPiece.ToString() != "")
                                                {
                                                    name1 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                                }

                                                if (quantPiece.ToString() == "")
                                                {
                                                    name1 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo1Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                            {
                                                if (smPart.Master.DisplayName != part.DisplayName)
                                                {
                                                    name1 = part.DisplayName;
                                                }

                                                if (smPart.Master.DisplayName == part.DisplayName)
                                                {
                                                    name1 = "";
                                                }
                                            }



                                            //Choix du 2eme mot
                                            if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                            {
                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                                {
                                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                                    {

                                                        MessageBox.Show(MaterialNameErrorMsg);
                                                        return;
                                                    }
                                                    name2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                                }

                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                                {
                                                    name2 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                            {
                                                if (activePart.Type == PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name2 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }

                                                if (activePart.Type != PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name2 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                            {
                                                name2 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                            }

                                            if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                            {
                                                if (quantPiece.ToString() != "")
                                                {
                                                    name2 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                                }

                                                if (quantPiece.ToString() == "")
                                                {
                                                    name2 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo2Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                            {
                                                if (smPart.Master.DisplayName != part.DisplayName)
                                                {
                                                    name2 = part.DisplayName;
                                                }

                                                if (smPart.Master.DisplayName == part.DisplayName)
                                                {
                                                    name2 = "";
                                                }
                                            }


                                            //Choix du 3eme mot
                                            if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                            {
                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                                {
                                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                                    {
                                                        MessageBox.Show(MaterialNameErrorMsg);
                                                        return;
                                                    }
                                                    name3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                                }

                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                                {
                                                    name3 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                            {
                                                if (activePart.Type == PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name3 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }

                                                if (activePart.Type != PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name3 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                            {
                                                name3 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                            }

                                            if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                            {
                                                if (quantPiece.ToString() != "")
                                                {
                                                    name3 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                                }

                                                if (quantPiece.ToString() == "")
                                                {
                                                    name3 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo3Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                            {
                                                if (smPart.Master.DisplayName != part.DisplayName)
                                                {
                                                    name3 = part.DisplayName;
                                                }

                                                if (smPart.Master.DisplayName == part.DisplayName)
                                                {
                                                    name3 = "";
                                                }
                                            }


                                            //Choix du 4eme mot
                                            if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                            {
                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                                {
                                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                                    {
                                                        MessageBox.Show(MaterialNameErrorMsg);
                                                        return;
                                                    }
                                                    name4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                                }

                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                                {
                                                    name4 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                            {
                                                if (activePart.Type == PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name4 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }

                                                if (activePart.Type != PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name4 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                            {
                                                name4 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                            }

                                            if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                            {
                                                if (quantPiece.ToString() != "")
                                                {
                                                    name4 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                                }

                                                if (quantPiece.ToString() == "")
                                                {
                                                    name4 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo4Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                            {
                                                if (smPart.Master.DisplayName != part.DisplayName)
                                                {
                                                    name4 = part.DisplayName;
                                                }

                                                if (smPart.Master.DisplayName == part.DisplayName)
                                                {
                                                    name4 = "";
                                                }
                                            }


                                            //Choix du 5eme mot
                                            if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameMaterialText))
                                            {
                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                                {
                                                    if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                                    {
                                                        MessageBox.Show(MaterialNameErrorMsg);
                                                        return;
                                                    }
                                                    name5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                                }

                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                                {
                                                    name5 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameThicknessText))
                                            {
                                                if (activePart.Type == PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name5 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }

                                                if (activePart.Type != PartType.SheetMetal)
                                                {
                                                    thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                    if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                    {
                                                        name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                    }

                                                    if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                    {
                                                        name5 = "Ep" + thic.ToString("0.#");
                                                    }
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameNameText))
                                            {
                                                name5 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                            }

                                            if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameQtyText))
                                            {
                                                if (quantPiece.ToString() != "")
                                                {
                                                    name5 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                                }

                                                if (quantPiece.ToString() == "")
                                                {
                                                    name5 = "";
                                                }
                                            }

                                            if (Settings.Default.nameDXF_Combo5Text.Equals(SpaceClaim.Api.V22.Examples.Properties.Resources.FileNameAssemblyNameText))
                                            {
                                                if (smPart.Master.DisplayName != part.DisplayName)
                                                {
                                                    name5 = part.DisplayName;
                                                }

                                                if (smPart.Master.DisplayName == part.DisplayName)
                                                {
                                                    name5 = "";
                                                }
                                            }


                                            //Rajoute les mots dans la liste des noms
                                            List<string> lstNames = new List<string>();

                                            if (name1.ToString() != "")
                                            {
                                                lstNames.Add(name1.ToString());
                                            }


                                            if (name2.ToString() != "")
                                            {
                                                lstNames.Add(name2.ToString());
                                            }


                                            if (name3.ToString() != "")
                                            {
                                                lstNames.Add(name3.ToString());
                                            }


                                            if (name4.ToString() != "")
                                            {
                                                lstNames.Add(name4.ToString());
                                            }


                                            if (name5.ToString() != "")
                                            {
                                                lstNames.Add(name5.ToString());
                                            }


                                            //Rajoutes la liste avec seperateur
                                            AllComb = String.Join(Settings.Default.comboBoxSeparator.ToString(), lstNames);

                                            pathForDXF = pathFolder + '/' + AllComb + '_' + cptPiece2.ToString();


                                            //Selectionne le plan
                                            ICollection<IDatumPlane> allplanes = activePart2.DatumPlanes;
                                            IDatumPlane anyPlane = null;

                                            foreach (IDatumPlane plane in allplanes)
                                            {
                                                anyPlane = plane;
                                            }

                                            //Se mettre en vue de face du plan
                                            Frame frame = anyPlane.Shape.Geometry.Frame;

                                            Window.ActiveWindow.SetProjection(frame, 0.1);
                                            Window.ActiveWindow.ZoomExtents();

                                            //Creer les notes du dxf
                                            if (Settings.Default.notesUnfold.Equals(true))
                                            {
                                                string material_name = "";
                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                                {
                                                    material_name = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                                }

                                                if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                                {
                                                    material_name = material_not_specifed;
                                                }

                                                string n = name + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                                string e = thickness + thic.ToString();
                                                string m = material + material_name;

                                                string dxfTxt = n + "\r\n" + e + "\r\n" + m;


                                                Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");

                                                Layer layerForNotes = null;

                                                if (notesLayer == null)
                                                {
                                                    layerForNotes = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);

                                                    PointUV ptNotes = PointUV.Origin;
                                                    Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                                    noteCreated.Layer = layerForNotes;
                                                }
                                                if (notesLayer != null)
                                                {
                                                    layerForNotes = notesLayer;
                                                    PointUV ptNotes = PointUV.Origin;
                                                    Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                                    noteCreated.Layer = layerForNotes;
                                                }

                                            }


                                            //Export le dxf
                                            Window.ActiveWindow.Export(WindowExportFormat.Dxf, pathForDXF);
                                            allPathForDxf.Add(pathForDXF);
                                            Window.ActiveWindow.Close();
                                        }
                                        Window.ActiveWindow.Close();
                                    }
                                }
                            }
                        }
                        else
                        {
                            continue;
                        }
                    }
                }



                if ((obj.GetType().Name == "Part"))
                {
                    ICollection<IPart> allp2 = ((IDocObject)obj).GetDescendants<IPart>();

                    foreach (IPart part1 in allp2)
                    {
                        if (part1.Master.Type == PartType.LayerFace)
                        {
                            ((IDeletable)part1).Delete();
                        }
                    }

                    ICollection<IPart> allpSm = ((IDocObject)obj).GetDescendants<IPart>();

                    if (allpSm.Count == 0)
                    {
                        MessageBox.Show("Sélectionner une face de référence pour le déplié");
                        continue;
                    }

                    foreach (IPart smPart in allpSm)
                    {
                        if (smPart.IsEmpty == true)
                        {
                            continue;
                        }

                        else
                        {
                            //Activate the closed SheetMetal part
                            ICollection<IDesignBody> designBodies = smPart.Bodies;

                            if (designBodies.Count == 0)
                            {
                                continue;
                            }

                            if (smPart.Type.ToString() != "SheetMetal")
                            {
                                continue;
                            }


                            if (smPart.Type.ToString() == "SheetMetal")
                            {

                                double thic = smPart.Master.SheetMetal.Thickness * 1000;

                                String numEpaisseur = thic.ToString("0.#").Replace(".", ",");
                                string quantPiece = "";
                                string prefixName = "";


                                if (smPart.Master.CustomProperties.ContainsKey("Qty"))
                                {
                                    quantPiece = smPart.Master.CustomProperties["Qty"].Value.ToString();
                                }


                                //Open part to activate
                                Window.Create(smPart.Master, true);

                                //Ouvre la pièce active (tôle)
                                IPart activePart = Window.ActiveWindow.ActiveContext.ActivePart;

                                ICollection<IDesignBody> designBodies2 = activePart.Bodies;

                                //Si pièce en tôle, on dessine

                                if (designBodies2.Count == 1)
                                {
                                    //On déplie la pièce en tôle
                                    foreach (IDesignBody body in designBodies2)
                                    {
                                        ICollection<IDesignFace> faces = body.Faces;
                                        double maxSurface = 0;
                                        IDesignFace face3 = null;
                                        ICollection<IDocObject> colSel = new List<IDocObject>();

                                        foreach (IDesignFace face2 in faces)
                                        {
                                            double area = face2.Area;
                                            if (area > maxSurface)
                                            {
                                                colSel.Clear();
                                                face3 = face2;
                                                maxSurface = area;
                                                colSel.Add(face2);
                                            }
                                        }

                                        if(colSel.Count > 0)
                                            Window.ActiveWindow.ActiveContext.Selection = colSel;

                                        DesignFace face = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
                                        DesignFace targetFace = face;
                                        IPart part1 = body.Parent;
                                        IDocObject geom = part1.Master.SheetMetal.Unfold(targetFace);
                                        ICollection<IComponent> allcom2 = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                                    }

                                    //Récupere la pièce dépliée
                                    ICollection<IPart> allpSM = ((IDocObject)activePart).GetDescendants<IPart>();

                                    //Si on sélectionne la pièce de base en layerface
                                    foreach (IPart partSm in allpSM)
                                    {
                                        //Open part to activate
                                        Window.Create(partSm.Master, true);
                                        Window activeWindow = Window.ActiveWindow;

                                        //on active la pièce en tôle de base en desunfomlded
                                        IPart activePart2 = activeWindow.ActiveContext.ActivePart;

                                        string name1 = "";
                                        string name2 = "";
                                        string name3 = "";
                                        string name4 = "";
                                        string name5 = "";


                                        //Choix du 1er mot
                                        if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameMaterialText))
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                            {
                                                name1 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                            }

                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                            {
                                                name1 = "";
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameThicknessText))
                                        {
                                            if (activePart.Type == PartType.SheetMetal)
                                            {
                                                thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                {
                                                    name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                }

                                                if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                {
                                                    name1 = "Ep" + thic.ToString("0.#");
                                                }
                                            }

                                            if (activePart.Type != PartType.SheetMetal)
                                            {
                                                thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                {
                                                    name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                }

                                                if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                {
                                                    name1 = "Ep" + thic.ToString("0.#");
                                                }
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameNameText))
                                        {
                                            if (activeCompPath == "")
                                            {
                                                if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                                {
                                                    MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                    return;
                                                }

                                                if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                                {
                                                    MessageBox.Show("File must be saved to continue");
                                                    return;
                                                }

                                                if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                                {
                                                    MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                    return;
                                                }
                                            }

                                            if (activeCompPath != "")
                                            {
                                                name1 = smPart.Master.DisplayName;
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameQtyText))
                                        {
                                            if (quantPiece.ToString() != "")
                                            {
                                                name1 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                            }

                                            if (quantPiece.ToString() == "")
                                            {
                                                name1 = "";
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameAssemblyNameText))
                                        {
                                            if (smPart.Master.DisplayName != part.DisplayName)
                                            {
                                                name1 = part.DisplayName;
                                            }

                                            if (smPart.Master.DisplayName == part.DisplayName)
                                            {
                                                name1 = "";
                                            }
                                        }


                                        //Choix du 2eme mot
                                        if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameMaterialText))
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                            {
                                                name2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                            }

                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                            {
                                                name2 = "";
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameThicknessText))
                                        {
                                            if (activePart.Type == PartType.SheetMetal)
                                            {
                                                thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                {
                                                    name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                }

                                                if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                {
                                                    name2 = "Ep" + thic.ToString("0.#");
                                                }
                                            }

                                            if (activePart.Type != PartType.SheetMetal)
                                            {
                                                thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                {
                                                    name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                }

                                                if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                {
                                                    name2 = "Ep" + thic.ToString("0.#");
                                                }
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameNameText))
                                        {
                                            if (activeCompPath == "")
                                            {
                                                if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                                {
                                                    MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                    return;
                                                }

                                                if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                                {
                                                    MessageBox.Show("File must be saved to continue");
                                                    return;
                                                }

                                                if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                                {
                                                    MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                    return;
                                                }
                                            }

                                            if (activeCompPath != "")
                                            {
                                                name2 = smPart.Master.DisplayName;
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameQtyText))
                                        {
                                            if (quantPiece.ToString() != "")
                                            {
                                                name2 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                            }

                                            if (quantPiece.ToString() == "")
                                            {
                                                name2 = "";
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameAssemblyNameText))
                                        {
                                            if (smPart.Master.DisplayName != part.DisplayName)
                                            {
                                                name2 = part.DisplayName;
                                            }

                                            if (smPart.Master.DisplayName == part.DisplayName)
                                            {
                                                name2 = "";
                                            }
                                        }


                                        //Choix du 3eme mot
                                        if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameMaterialText))
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                            {
                                                name3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                            }

                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                            {
                                                name3 = "";
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameThicknessText))
                                        {
                                            if (activePart.Type == PartType.SheetMetal)
                                            {
                                                thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                {
                                                    name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                }

                                                if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                {
                                                    name3 = "Ep" + thic.ToString("0.#");
                                                }
                                            }

                                            if (activePart.Type != PartType.SheetMetal)
                                            {
                                                thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                {
                                                    name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                }

                                                if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                {
                                                    name3 = "Ep" + thic.ToString("0.#");
                                                }
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameNameText))
                                        {
                                            if (activeCompPath == "")
                                            {
                                                if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                                {
                                                    MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                    return;
                                                }

                                                if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                                {
                                                    MessageBox.Show("File must be saved to continue");
                                                    return;
                                                }

                                                if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                                {
                                                    MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                    return;
                                                }
                                            }

                                            if (activeCompPath != "")
                                            {
                                                name3 = smPart.Master.DisplayName;
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameQtyText))
                                        {
                                            if (quantPiece.ToString() != "")
                                            {
                                                name3 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                            }

                                            if (quantPiece.ToString() == "")
                                            {
                                                name3 = "";
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameAssemblyNameText))
                                        {
                                            if (smPart.Master.DisplayName != part.DisplayName)
                                            {
                                                name3 = part.DisplayName;
                                            }

                                            if (smPart.Master.DisplayName == part.DisplayName)
                                            {
                                                name3 = "";
                                            }
                                        }


                                        //Choix du 4eme mot
                                        if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameMaterialText))
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                            {
                                                name4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                            }

                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                            {
                                                name4 = "";
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameThicknessText))
                                        {
                                            if (activePart.Type == PartType.SheetMetal)
                                            {
                                                thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                {
                                                    name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                }

                                                if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                {
                                                    name4 = "Ep" + thic.ToString("0.#");
                                                }
                                            }

                                            if (activePart.Type != PartType.SheetMetal)
                                            {
                                                thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                {
                                                    name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                }

                                                if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                {
                                                    name4 = "Ep" + thic.ToString("0.#");
                                                }
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameNameText))
                                        {
                                            if (activeCompPath == "")
                                            {
                                                if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                                {
                                                    MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                    return;
                                                }

                                                if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                                {
                                                    MessageBox.Show("File must be saved to continue");
                                                    return;
                                                }

                                                if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                                {
                                                    MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                    return;
                                                }
                                            }

                                            if (activeCompPath != "")
                                            {
                                                name4 = smPart.Master.DisplayName;
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameQtyText))
                                        {
                                            if (quantPiece.ToString() != "")
                                            {
                                                name4 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                            }

                                            if (quantPiece.ToString() == "")
                                            {
                                                name4 = "";
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameAssemblyNameText))
                                        {
                                            if (smPart.Master.DisplayName != part.DisplayName)
                                            {
                                                name4 = part.DisplayName;
                                            }

                                            if (smPart.Master.DisplayName == part.DisplayName)
                                            {
                                                name4 = "";
                                            }
                                        }


                                        //Choix du 5eme mot
                                        if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameMaterialText))
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                            {
                                                name5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                            }

                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                            {
                                                name5 = "";
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameThicknessText))
                                        {
                                            if (activePart.Type == PartType.SheetMetal)
                                            {
                                                thic = smPart.Master.SheetMetal.Thickness * 1000;

                                                if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                {
                                                    name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                }

                                                if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                {
                                                    name5 = "Ep" + thic.ToString("0.#");
                                                }
                                            }

                                            if (activePart.Type != PartType.SheetMetal)
                                            {
                                                thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                                if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                                {
                                                    name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                                }

                                                if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                                {
                                                    name5 = "Ep" + thic.ToString("0.#");
                                                }
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameNameText))
                                        {
                                            if (activeCompPath == "")
                                            {
                                                if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                                {
                                                    MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                    return;
                                                }

                                                if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                                {
                                                    MessageBox.Show("File must be saved to continue");
                                                    return;
                                                }

                                                if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                                {
                                                    MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                    return;
                                                }
                                            }

                                            if (activeCompPath != "")
                                            {
                                                name5 = smPart.Master.DisplayName;
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameQtyText))
                                        {
                                            if (quantPiece.ToString() != "")
                                            {
                                                name5 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                            }

                                            if (quantPiece.ToString() == "")
                                            {
                                                name5 = "";
                                            }
                                        }

                                        if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameAssemblyNameText))
                                        {
                                            if (smPart.Master.DisplayName != part.DisplayName)
                                            {
                                                name5 = part.DisplayName;
                                            }

                                            if (smPart.Master.DisplayName == part.DisplayName)
                                            {
                                                name5 = "";
                                            }
                                        }


                                        //Rajoute les mots dans la liste des noms
                                        List<string> lstNames = new List<string>();

                                        if (name1.ToString() != "")
                                        {
                                            lstNames.Add(name1.ToString());
                                        }


                                        if (name2.ToString() != "")
                                        {
                                            lstNames.Add(name2.ToString());
                                        }


                                        if (name3.ToString() != "")
                                        {
                                            lstNames.Add(name3.ToString());
                                        }


                                        if (name4.ToString() != "")
                                        {
                                            lstNames.Add(name4.ToString());
                                        }


                                        if (name5.ToString() != "")
                                        {
                                            lstNames.Add(name5.ToString());
                                        }


                                        //Rajoutes la liste avec seperateur
                                        AllComb = String.Join(Settings.Default.comboBoxSeparator.ToString(), lstNames);
                                        pathForDXF = pathFolder + '/' + AllComb + '_';


                                        //Selectionne le plan
                                        ICollection<IDatumPlane> allplanes = activePart2.DatumPlanes;
                                        IDatumPlane anyPlane = null;

                                        foreach (IDatumPlane plane in allplanes)
                                        {
                                            anyPlane = plane;
                                        }

                                        //Se mettre en vue de face du plan
                                        Frame frame = anyPlane.Shape.Geometry.Frame;

                                        Window.ActiveWindow.SetProjection(frame, 0.1);
                                        Window.ActiveWindow.ZoomExtents();

                                        //Creer les notes du dxf
                                        if (Settings.Default.notesUnfold.Equals(true))
                                        {
                                            string material_name = "";

                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                            {
                                                material_name = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                            }

                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                            {
                                                material_name = material_not_specifed;
                                            }

                                            string n = name + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                            string e = thickness + Math.Round((Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness) * 1000, 1).ToString();
                                            string m = material + material_name;

                                            string dxfTxt = n + "\r\n" + e + "\r\n" + m;


                                            Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");

                                            Layer layerForNotes = null;

                                            if (notesLayer == null)
                                            {
                                                layerForNotes = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);

                                                PointUV ptNotes = PointUV.Origin;
                                                Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                                noteCreated.Layer = layerForNotes;
                                            }
                                            if (notesLayer != null)
                                            {
                                                layerForNotes = notesLayer;
                                                PointUV ptNotes = PointUV.Origin;
                                                Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                                noteCreated.Layer = layerForNotes;
                                            }
                                        }

                                        //Export le dxf
                                        Window.ActiveWindow.Export(WindowExportFormat.Dxf, pathForDXF);
                                        allPathForDxf.Add(pathForDXF);
                                        Window.ActiveWindow.Close();

                                    }
                                    Window.ActiveWindow.Close();
                                }

                                if (designBodies2.Count > 1)
                                {
                                    //On déplie la pièce en tôle
                                    int cptPiece3 = 0;

                                    foreach (IDesignBody body in designBodies2)
                                    {
                                        ICollection<IDesignFace> faces = body.Faces;
                                        double maxSurface = 0;
                                        IDesignFace face3 = null;
                                        ICollection<IDocObject> colSel = new List<IDocObject>();

                                        foreach (IDesignFace face2 in faces)
                                        {
                                            double area = face2.Area;
                                            if (area > maxSurface)
                                            {
                                                colSel.Clear();
                                                face3 = face2;
                                                maxSurface = area;
                                                colSel.Add(face2);
                                            }
                                        }

                                        if(colSel.Count > 0)
                                            Window.ActiveWindow.ActiveContext.Selection = colSel;

                                        DesignFace face = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
                                        DesignFace targetFace = face;
                                        IPart part1 = body.Parent;
                                        IDocObject geom = part1.Master.SheetMetal.Unfold(targetFace);
                                        ICollection<IComponent> allcom2 = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                                    }

                                    //Récupere la pièce dépliée
                                    ICollection<IPart> allpSM = ((IDocObject)activePart).GetDescendants<IPart>();

                                    //Si on sélectionne la pièce de base en layerface
                                    foreach (IPart partSm in allpSM)
                                    {
                                        cptPiece3 += 1;

                                        //Open part to activate
                                        Window.Create(partSm.Master, true);
                                        Window activeWindow = Window.ActiveWindow;

                                        //on active la pièce en tôle de base en desunfomlded
                                        IPart activePart2 = activeWindow.ActiveContext.ActivePart;

                                        //Prépare le nom du fichier dxf
                                        AllComb = "" + smPart.Master.Name;
                                        pathForDXF = pathFolder + '/' + prefixName + "_Ep" + numEpaisseur + "_Qty" + quantPiece + '_' + AllComb + '_' + cptPiece3.ToString();


                                        //Selectionne le plan
                                        ICollection<IDatumPlane> allplanes = activePart2.DatumPlanes;
                                        IDatumPlane anyPlane = null;

                                        foreach (IDatumPlane plane in allplanes)
                                        {
                                            anyPlane = plane;
                                        }

                                        //Se mettre en vue de face du plan
                                        Frame frame = anyPlane.Shape.Geometry.Frame;

                                        Window.ActiveWindow.SetProjection(frame, 0.1);
                                        Window.ActiveWindow.ZoomExtents();

                                        //Creer les notes du dxf
                                        if (Settings.Default.notesUnfold.Equals(true))
                                        {
                                            string material_name = "";

                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                            {
                                                material_name = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                            }

                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                            {
                                                material_name = material_not_specifed;
                                            }

                                            string n = name + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                            string e = thickness + Math.Round((Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness) * 1000, 1).ToString();
                                            string m = material + material_name;

                                            string dxfTxt = n + "\r\n" + e + "\r\n" + m;


                                            Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");

                                            Layer layerForNotes = null;

                                            if (notesLayer == null)
                                            {
                                                layerForNotes = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);

                                                PointUV ptNotes = PointUV.Origin;
                                                Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                                noteCreated.Layer = layerForNotes;
                                            }
                                            if (notesLayer != null)
                                            {
                                                layerForNotes = notesLayer;
                                                PointUV ptNotes = PointUV.Origin;
                                                Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                                noteCreated.Layer = layerForNotes;
                                            }
                                        }


                                        //Export le dxf
                                        Window.ActiveWindow.Export(WindowExportFormat.Dxf, pathForDXF);
                                        allPathForDxf.Add(pathForDXF);
                                        Window.ActiveWindow.Close();
                                    }
                                }
                            }
                        }
                    }
                }




                //Dessin depuis Drawing
                if (obj.GetType().Name == "DesignBodyGeneral")
                {

                    IComponent comp = obj.GetAncestor<IComponent>();

                    if (comp.Content.Master.Type.ToString() != "SheetMetal")
                    {
                        MessageBox.Show("Les pièces doivent être en tôle");
                        continue;
                    }

                    ICollection<IPart> allp2 = ((IDocObject)comp).GetDescendants<IPart>();

                    foreach (IPart part1 in allp2)
                    {
                        string partName1 = part1.Master.Name;

                        if (part1.Master.Type == PartType.LayerFace)
                        {
                            ((IDeletable)part1).Delete();
                        }
                    }

                    ICollection<IPart> allpSm = ((IDocObject)comp).GetDescendants<IPart>();
                    foreach (IPart smPart in allpSm)
                    {
                        if (smPart.Type.ToString() == "SheetMetal")
                        {
                            double thic = smPart.Master.SheetMetal.Thickness * 1000;

                            String numEpaisseur = thic.ToString("0.#").Replace(".", ",");
                            string quantPiece = "";
                            string prefixName = "";

                            if (smPart.Master.CustomProperties.ContainsKey("Qty"))
                            {
                                quantPiece = smPart.Master.CustomProperties["Qty"].Value.ToString();
                            }

                            //Open part to activate
                            Window.Create(smPart.Master, true);

                            //Activate the closed SheetMetal part
                            IPart activePart = Window.ActiveWindow.ActiveContext.ActivePart;
                            ICollection<IDesignBody> designBodies = activePart.Bodies;

                            //Si pièce en tôle, on dessine
                            if (designBodies.Count == 1)
                            {
                                foreach (IDesignBody body in designBodies)
                                {
                                    ICollection<IDesignFace> faces = body.Faces;
                                    double maxSurface = 0;
                                    IDesignFace face3 = null;
                                    ICollection<IDocObject> colSel = new List<IDocObject>();

                                    foreach (IDesignFace face2 in faces)
                                    {
                                        double area = face2.Area;
                                        if (area > maxSurface)
                                        {
                                            colSel.Clear();
                                            face3 = face2;
                                            maxSurface = area;
                                            colSel.Add(face2);
                                        }
                                    }

                                    if(colSel.Count > 0)
                                        Window.ActiveWindow.ActiveContext.Selection = colSel;

                                    DesignFace face = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
                                    DesignFace targetFace = face;
                                    IPart part1 = body.Parent;
                                    IDocObject geom = part1.Master.SheetMetal.Unfold(targetFace);
                                    ICollection<IComponent> allcom2 = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                                }

                                ICollection<IPart> allpSM = ((IDocObject)activePart).GetDescendants<IPart>();

                                //Si il y a des pièces non fusionnées dans la pièce en tôle, on fait un boucle pour toutes les drawing c'est à dire les dessiner puis faire l'export à l'intérieur
                                foreach (IPart partSM in allpSM)
                                {
                                    //Open part to activate
                                    Window.Create(partSM.Master, true);
                                    Window activeWindow = Window.ActiveWindow;

                                    //on active si il y a des pièces non fusionnées dans une SM
                                    IPart activePart2 = activeWindow.ActiveContext.ActivePart;

                                    AllComb = "";
                                    string name1 = "";
                                    string name2 = "";
                                    string name3 = "";
                                    string name4 = "";
                                    string name5 = "";


                                    //Choix du 1er mot
                                    if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name.Contains("."))
                                            {
                                                MessageBox.Show(MaterialNameErrorMsg);
                                                return;
                                            }
                                            name1 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name1 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = smPart.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name1 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name1 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name1 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameNameText))
                                    {
                                        name1 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                    }

                                    if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name1 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name1 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo1Text.Equals(Resources.FileNameAssemblyNameText))
                                    {
                                        if (smPart.Master.DisplayName != part.DisplayName)
                                        {
                                            name1 = part.DisplayName;
                                        }

                                        if (smPart.Master.DisplayName == part.DisplayName)
                                        {
                                            name1 = "";
                                        }
                                    }




                                    //Choix du 2eme mot
                                    if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            name2 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name2 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = smPart.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name2 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name2 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name2 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameNameText))
                                    {
                                        if (activeCompPath == "")
                                        {
                                            if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                            {
                                                MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                            {
                                                MessageBox.Show("File must be saved to continue");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                            {
                                                MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                return;
                                            }
                                        }

                                        if (activeCompPath != "")
                                        {
                                            name2 = smPart.Master.DisplayName;
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name2 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name2 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo2Text.Equals(Resources.FileNameAssemblyNameText))
                                    {
                                        if (smPart.Master.DisplayName != part.DisplayName)
                                        {
                                            name2 = part.DisplayName;
                                        }

                                        if (smPart.Master.DisplayName == part.DisplayName)
                                        {
                                            name2 = "";
                                        }
                                    }


                                    //Choix du 3eme mot
                                    if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            name3 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name3 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = smPart.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name3 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name3 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name3 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameNameText))
                                    {
                                        name3 = activePart2.Master.FlatPattern.FoldedPart.DisplayName;
                                    }

                                    if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name3 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name3 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo3Text.Equals(Resources.FileNameAssemblyNameText))
                                    {
                                        if (smPart.Master.DisplayName != part.DisplayName)
                                        {
                                            name3 = part.DisplayName;
                                        }

                                        if (smPart.Master.DisplayName == part.DisplayName)
                                        {
                                            name3 = "";
                                        }
                                    }


                                    //Choix du 4eme mot
                                    if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            name4 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name4 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = smPart.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name4 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name4 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name4 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameNameText))
                                    {
                                        if (activeCompPath == "")
                                        {
                                            if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                            {
                                                MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                            {
                                                MessageBox.Show("File must be saved to continue");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                            {
                                                MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                return;
                                            }
                                        }

                                        if (activeCompPath != "")
                                        {
                                            name4 = smPart.Master.DisplayName;
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name4 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name4 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo4Text.Equals(Resources.FileNameAssemblyNameText))
                                    {
                                        if (smPart.Master.DisplayName != part.DisplayName)
                                        {
                                            name4 = part.DisplayName;
                                        }

                                        if (smPart.Master.DisplayName == part.DisplayName)
                                        {
                                            name4 = "";
                                        }
                                    }


                                    //Choix du 5eme mot
                                    if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameMaterialText))
                                    {
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            name5 = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            name5 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameThicknessText))
                                    {
                                        if (activePart.Type == PartType.SheetMetal)
                                        {
                                            thic = smPart.Master.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name5 = "Ep" + thic.ToString("0.#");
                                            }
                                        }

                                        if (activePart.Type != PartType.SheetMetal)
                                        {
                                            thic = smPart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness * 1000;

                                            if (int.TryParse(thic.ToString(), out int numEp1) == false)
                                            {
                                                name5 = "Ep" + thic.ToString("0.#").Replace(".", ",");
                                            }

                                            if (int.TryParse(thic.ToString(), out int numEp2) == true)
                                            {
                                                name5 = "Ep" + thic.ToString("0.#");
                                            }
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameNameText))
                                    {
                                        if (activeCompPath == "")
                                        {
                                            if ((intitCult.ThreeLetterWindowsLanguageName == "FRA"))
                                            {
                                                MessageBox.Show("Le fichier doit être sauvegardé afin de continuer.");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName != "ITA"))
                                            {
                                                MessageBox.Show("File must be saved to continue");
                                                return;
                                            }

                                            if ((intitCult.ThreeLetterWindowsLanguageName == "ITA"))
                                            {
                                                MessageBox.Show("Il file deve essere salvato per poter continuare");
                                                return;
                                            }
                                        }

                                        if (activeCompPath != "")
                                        {
                                            name5 = smPart.Master.DisplayName;
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameQtyText))
                                    {
                                        if (quantPiece.ToString() != "")
                                        {
                                            name5 = SpaceClaim.Api.V22.Examples.Properties.Resources.QtyText + quantPiece;
                                        }

                                        if (quantPiece.ToString() == "")
                                        {
                                            name5 = "";
                                        }
                                    }

                                    if (Settings.Default.nameDXF_Combo5Text.Equals(Resources.FileNameAssemblyNameText))
                                    {
                                        if (smPart.Master.DisplayName != part.DisplayName)
                                        {
                                            name5 = part.DisplayName;
                                        }

                                        if (smPart.Master.DisplayName == part.DisplayName)
                                        {
                                            name5 = "";
                                        }
                                    }


                                    //Rajoute les mots dans la liste des noms
                                    List<string> lstNames = new List<string>();

                                    if (name1.ToString() != "")
                                    {
                                        lstNames.Add(name1.ToString());
                                    }


                                    if (name2.ToString() != "")
                                    {
                                        lstNames.Add(name2.ToString());
                                    }


                                    if (name3.ToString() != "")
                                    {
                                        lstNames.Add(name3.ToString());
                                    }


                                    if (name4.ToString() != "")
                                    {
                                        lstNames.Add(name4.ToString());
                                    }

                                    if (name5.ToString() != "")
                                    {
                                        lstNames.Add(name5.ToString());
                                    }


                                    //Rajoutes la liste avec seperateur
                                    AllComb = String.Join(Settings.Default.comboBoxSeparator.ToString(), lstNames);
                                    pathForDXF = pathFolder + '/' + AllComb + '_';



                                    //Selectionne le plan
                                    ICollection<IDatumPlane> allplanes = activePart2.DatumPlanes;
                                    IDatumPlane anyPlane = null;

                                    foreach (IDatumPlane plane in allplanes)
                                    {
                                        anyPlane = plane;
                                    }

                                    //Se mettre en vue de face du plan
                                    Frame frame = anyPlane.Shape.Geometry.Frame;

                                    Window.ActiveWindow.SetProjection(frame, 0.1);
                                    Window.ActiveWindow.ZoomExtents();

                                    //Creer les notes du dxf
                                    if (Settings.Default.notesUnfold.Equals(true))
                                    {
                                        string material_name = "";
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            material_name = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            material_name = material_not_specifed;
                                        }

                                        string n = name + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                        string e = thickness + Math.Round((Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness) * 1000, 1).ToString();
                                        string m = material + material_name;

                                        string dxfTxt = n + "\r\n" + e + "\r\n" + m;


                                        Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");

                                        Layer layerForNotes = null;

                                        if (notesLayer == null)
                                        {
                                            layerForNotes = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);

                                            PointUV ptNotes = PointUV.Origin;
                                            Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                            noteCreated.Layer = layerForNotes;
                                        }
                                        if (notesLayer != null)
                                        {
                                            layerForNotes = notesLayer;
                                            PointUV ptNotes = PointUV.Origin;
                                            Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                            noteCreated.Layer = layerForNotes;
                                        }
                                    }


                                    //Export le dxf
                                    Window.ActiveWindow.Export(WindowExportFormat.Dxf, pathForDXF);
                                    allPathForDxf.Add(pathForDXF);
                                    Window.ActiveWindow.Close();
                                }
                                Window.ActiveWindow.Close();
                            }
                            if (designBodies.Count > 1)
                            {
                                int cptPiece5 = 0;

                                foreach (IDesignBody body in designBodies)
                                {
                                    ICollection<IDesignFace> faces = body.Faces;
                                    double maxSurface = 0;
                                    IDesignFace face3 = null;
                                    ICollection<IDocObject> colSel = new List<IDocObject>();

                                    foreach (IDesignFace face2 in faces)
                                    {
                                        double area = face2.Area;
                                        if (area > maxSurface)
                                        {
                                            colSel.Clear();
                                            face3 = face2;
                                            maxSurface = area;
                                            colSel.Add(face2);
                                        }
                                    }

                                    if(colSel.Count > 0)
                                        Window.ActiveWindow.ActiveContext.Selection = colSel;

                                    DesignFace face = Window.ActiveWindow.ActiveContext.SingleSelection as DesignFace;
                                    DesignFace targetFace = face;
                                    IPart part1 = body.Parent;
                                    IDocObject geom = part1.Master.SheetMetal.Unfold(targetFace);
                                    ICollection<IComponent> allcom2 = Window.ActiveWindow.ActiveContext.ActivePart.Components;
                                }

                                ICollection<IPart> allpSM = ((IDocObject)activePart).GetDescendants<IPart>();

                                //Si il y a des pièces non fusionnées dans la pièce en tôle, on fait un boucle pour toutes les drawing c'est à dire les dessiner puis faire l'export à l'intérieur
                                foreach (IPart partSM in allpSM)
                                {
                                    cptPiece5 += 1;

                                    //Open part to activate
                                    Window.Create(partSM.Master, true);
                                    Window activeWindow = Window.ActiveWindow;

                                    //on active si il n'y a pas de pieces non fusionnée
                                    IPart activePart2 = activeWindow.ActiveContext.ActivePart;

                                    AllComb = "" + smPart.Master.Name;
                                    pathForDXF = pathFolder + '/' + prefixName + "_Ep" + numEpaisseur + "_Qty" + quantPiece + '_' + AllComb + '_' + cptPiece5.ToString();

                                    //Selectionne le plan
                                    ICollection<IDatumPlane> allplanes = activePart2.DatumPlanes;
                                    IDatumPlane anyPlane = null;

                                    foreach (IDatumPlane plane in allplanes)
                                    {
                                        anyPlane = plane;
                                    }

                                    //Se mettre en vue de face du plan
                                    Frame frame = anyPlane.Shape.Geometry.Frame;

                                    Window.ActiveWindow.SetProjection(frame, 0.1);
                                    Window.ActiveWindow.ZoomExtents();

                                    //Creer les notes du dxf
                                    if (Settings.Default.notesUnfold.Equals(true))
                                    {
                                        string material_name = "";
                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material != null)
                                        {
                                            material_name = Window.ActiveWindow.ActiveContext.ActivePart.Master.Material.Name;
                                        }

                                        if (Window.ActiveWindow.ActiveContext.ActivePart.Master.Material == null)
                                        {
                                            material_name = material_not_specifed;
                                        }

                                        string n = name + Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.Name.ToString();
                                        string e = thickness + Math.Round((Window.ActiveWindow.ActiveContext.ActivePart.Master.FlatPattern.FoldedPart.SheetMetal.Thickness) * 1000, 1).ToString();
                                        string m = material + material_name;

                                        string dxfTxt = n + "\r\n" + e + "\r\n" + m;


                                        Layer notesLayer = Window.ActiveWindow.Document.GetLayer("Notes");

                                        Layer layerForNotes = null;

                                        if (notesLayer == null)
                                        {
                                            layerForNotes = Layer.Create(Window.ActiveWindow.Document, "Notes", Color.Black);

                                            PointUV ptNotes = PointUV.Origin;
                                            Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                            noteCreated.Layer = layerForNotes;
                                        }
                                        if (notesLayer != null)
                                        {
                                            layerForNotes = notesLayer;
                                            PointUV ptNotes = PointUV.Origin;
                                            Note noteCreated = Note.Create(anyPlane.Master, ptNotes, LocationPoint.TopLeft, 3 * 0.001, dxfTxt);
                                            noteCreated.Layer = layerForNotes;
                                        }

                                    }


                                    //Export le dxf
                                    Window.ActiveWindow.Export(WindowExportFormat.Dxf, pathForDXF);
                                    allPathForDxf.Add(pathForDXF);
                                    Window.ActiveWindow.Close();
                                }
                            }
                        }
                    }
                }
            }

            //Ouverture automatique des dxf
            if (Settings.Default.OuvertureAutoDXF.Equals(true))
            {
                foreach (string dxfpath in allPathForDxf)
                {
                    string dxfpathFile = dxfpath + ".dxf";

                    //Open part to activate
                    Document.Open(dxfpathFile, (ImportOptions)null);


                    // Supprime les calques vide.
                    ScriptEnvironment environment = ScriptEnvironment.GetOrCreate(false);
                    bool result3 = environment.RunCommand("result = Layers.DeleteEmpties()");
                    bool result1 = environment.RunCommand("datumToActivate = Selection.Create(GetRootPart().DatumPlanes[0])");
                    bool result2 = environment.RunCommand("result = SketchPlane.ActivateDatum(Selection.Create(GetRootPart().DatumPlanes[0]))");


                    Window.ActiveWindow.InteractionMode = InteractionMode.Solid;

                    // Reactiver la visibilité des calques de dessin

                    Document doc1 = Window.ActiveWindow.Document;
                    Part part1 = Window.ActiveWindow.Document.MainPart;

                    ICollection<DatumPlane> allplanes = part1.DatumPlanes;
                    List<DatumPlane> allplanes1 = new List<DatumPlane>();

                    foreach (DatumPlane plane in allplanes)
                    {
                        allplanes1.Add(plane);
                    }

                    ICollection<DesignCurve> dc2 = allplanes1[0].Curves;

                    // Recupere les calques de pliage
                    Layer layerup = doc1.GetLayer("Plier les lignes vers le haut");
                    Layer layerupEn = doc1.GetLayer("Bend Lines Up");
                    Layer layerdown = doc1.GetLayer("Plier les lignes vers le bas");
                    Layer layerdownEn = doc1.GetLayer("Bend Lines Down");
                    Layer calque0 = doc1.GetLayer("Calque0");
                    Layer layer0 = doc1.GetLayer("Layer0");
                    Layer livello0 = doc1.GetLayer("Livello0");

                    if (layerup != null)
                    {
                        layerup.SetVisible(null, true);
                    }
                    if (layerupEn != null)
                    {
                        layerupEn.SetVisible(null, true);
                    }
                    if (layerdown != null)
                    {
                        layerdown.SetVisible(null, true);
                    }
                    if (layerdownEn != null)
                    {
                        layerdownEn.SetVisible(null, true);
                    }
                }
            }
        }
    }
}
