/*
 * Sorts each design body of the active document onto one of five layers (tube, sheet,
 * CouldBeSheetMetalet, divers, multi) and creates any of these layers that is missing. OnUpdate
 * enables the command only when LexActivator reports a genuine license or trial, and OnExecute
 * then runs ClassifyTube. ClassifyTube first moves the bodies of multi-body components to multi
 * and clears body colours. It keeps bodies that already carry a tube, multi or sheet mark. For the
 * rest, it measures the largest planar face against the nearest parallel plane and uses scripted
 * selections to count tangent faces. AddPropertySheet stores the result as a classification custom
 * property on the owning part.
 */
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Unsupported;
using SpaceClaim.Api.V22.Examples.Properties;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Cryptlex;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using System.Globalization;
using System;
using System.Drawing;
using System.Windows.Forms;


namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose identifier is built from MainCapsule.Id, so the id and the
    /// RemoveEmptyLayer call at the end must share the same add-in prefix.
    /// </summary>
    class ClassifySheetMetalPartCapsule : CommandCapsule
    {
        public const string CommandName = MainCapsule.Id + ".ClassifySheetMetalPart";
        public ClassifySheetMetalPartCapsule() : base(CommandName, "Classify", Resources.Classify, Resources.ClassifySheetHint) { }

        /// <summary>
        /// The command starts disabled and is enabled only if the license check or the trial check
        /// returns LA_OK. Both checks always run because the operator is the non-short-circuit |. A
        /// LexActivatorException is swallowed, so the button just stays disabled.
        /// </summary>
        protected override void OnUpdate(Command command)
        {

            command.IsEnabled = false;

            try
            {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);

                int result = LexActivator.IsLicenseGenuine();
                int resultat = LexActivator.IsTrialGenuine();

                if (result == LexStatusCodes.LA_OK | resultat == LexStatusCodes.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
            }
        }
        /// <summary>
        /// Does nothing when no window is open, because ClassifyTube reads the document and
        /// selection from Window.ActiveWindow.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (Window.ActiveWindow == null)
                return;


            ClassifyTube();



        }

        static void ClassifyTube()
        {
            Window window = Window.ActiveWindow;
            Part rootpart = Window.ActiveWindow.Document.MainPart;
            Document doc = Window.ActiveWindow.Document;

            // load layers
            Layer layerTube = doc.GetLayer("tube");

            // Layers are looked up by exact name. Later code compares Layer.Name against "sheet",
            // "tube" and "multi", so renaming a layer here changes which bodies are kept as
            // already classified.
            Layer layerSheet = doc.GetLayer("sheet");
            Layer layerCBsheet = doc.GetLayer("CouldBeSheetMetalet");
            Layer layerDivers = doc.GetLayer("divers");

            Layer layerMulti = doc.GetLayer("multi");


            // Sheet and tube colours come from user settings, while the could-be-sheet and divers
            // colours are fixed ARGB values.
            Color colorSheet = Properties.Settings.Default.CB_color_sheetText;
            Color colorCBsheet = Color.FromArgb(255, 100, 100, 100);

            Color colorTube = Properties.Settings.Default.CB_color_tubeText;
            Color colorDivers = System.Drawing.Color.FromArgb(255, 175, 143, 175);

            // Create Layers if they don't exist
            if (layerTube == null)
                layerTube = Layer.Create(doc, "tube", colorTube);


            // The sheet layer is created with the settings colour whatever value
            // checkBox_color_cut holds.
            if (layerSheet == null)
            {
                if (Properties.Settings.Default.checkBox_color_cut.Equals(true))
                    layerSheet = Layer.Create(doc, "sheet", colorSheet);

                if (Properties.Settings.Default.checkBox_color_cut.Equals(false))
                    layerSheet = Layer.Create(doc, "sheet", colorSheet);

            }

            if (layerCBsheet == null)
                layerCBsheet = Layer.Create(doc, "CouldBeSheetMetalet", colorCBsheet);

            if (layerDivers == null)
            {
                colorDivers = System.Drawing.Color.FromArgb(255, 175, 143, 175);
                layerDivers = Layer.Create(doc, "divers", colorDivers);
            }

            if (layerMulti == null)
            {
                Color colormulti = System.Drawing.Color.FromArgb(255, 143, 175, 143);
                layerMulti = Layer.Create(doc, "multi", colormulti);
            }




            // manage components with more than one body
            ICollection<IComponent> descendants = rootpart.GetDescendants<IComponent>();
            // Set when any component is found to mix several bodies, or bodies with child
            // components. It only drives the warning message shown after classification.
            bool aFlag = false;

            foreach (IComponent child in descendants)
            {
                // load component
                ICollection<IComponent> soscomponents = child.Components;

                ICollection<IDesignBody> soscomponentsBodies = child.Content.Bodies;

                // Components without their own bodies, such as pure assemblies, are skipped here;
                // their children are visited separately by the descendant list.
                if (soscomponentsBodies.Count == 0)
                    continue;

                // more than 1 body
                if (soscomponentsBodies.Count > 1)
                {
                    aFlag = true;

                    //set layer for each body
                    foreach (IDesignBody body in soscomponentsBodies)
                    {
                        // The layer is set on the master body, so every occurrence of that part
                        // shows the multi layer.
                        body.Master.Layer = layerMulti;

                    }

                }

                // 1 body + at least 1 son component
                if (soscomponentsBodies.Count >= 1 & soscomponents.Count != 0)
                {
                    // A component with one body and, for example, two subcomponents is also
                    // treated as multi, because counting its parts later would be ambiguous.
                    aFlag = true;

                    //set layer for each body
                    foreach (IDesignBody body in soscomponentsBodies)
                    {
                        body.Master.Layer = layerMulti;

                    }

                }


            }





            // clear the colors
            ICollection<IDesignBody> allDesignBody = rootpart.GetDescendants<IDesignBody>();
            // Reused list holding at most the current body; it becomes the window selection that
            // the script commands start from.
            var n = new List<IDocObject>();



            foreach (var myBody in allDesignBody)
            {
                // Removes every body colour first, so that after the run only bodies classified as
                // sheet or could-be-sheet carry an explicit colour.
                myBody.Master.SetColor(null, (System.Drawing.Color?)null);

            }



            foreach (var myBody in allDesignBody)
            {
                n.Clear();
                IPart ma = null;


                // Checks the runtime type name: bodies of this type are reached through a
                // component, so their part is taken from the component's content master.
                if (myBody.GetType().Name == "DesignBodyGeneral")
                {
                    ma = myBody.GetAncestor<IComponent>().Content.Master;


                    // Fix the layer if part is sheet or tube
                    if (ma.Master.CustomProperties.ContainsKey("classification"))
                    {
                        // A part already classified as tube keeps that status: all its bodies go
                        // to the tube layer and the body skips every geometric test.
                        string hereBody = ma.Master.CustomProperties["classification"].Value.ToString();

                        if (hereBody == "tube")
                        {
                            ICollection<IDesignBody> bodies = ma.GetDescendants<IDesignBody>();
                            foreach (IDesignBody associedbody in bodies)
                            {
                                associedbody.Master.Layer = layerTube;
                            }

                            continue;//don't touch the part

                        }

                    }

                    // Parts that are already sheet metal have all their bodies put on the sheet
                    // layer; the sheet check below then colours this body and moves on.
                    if (ma.Master.Type == PartType.SheetMetal)
                    {
                        ICollection<IDesignBody> bodies = ma.GetDescendants<IDesignBody>();
                        foreach (IDesignBody associedbody in bodies)
                        {
                            associedbody.Master.Layer = layerSheet;
                        }

                    }



                    // Bodies marked multi in the first pass are left untouched.
                    if (myBody.Master.Layer.Name == "multi")
                        continue;

                    if (myBody.Master.Layer.Name == "sheet")
                    {
                        myBody.Master.Layer = layerSheet;
                        myBody.Master.SetColor(null, Settings.Default.CB_color_sheetText);
                        continue;
                    }


                }



                // Bodies owned directly by a part keep an existing sheet, tube or multi layer.
                // Sheet bodies are also recoloured with the settings colour.
                if (myBody.GetType().Name == "DesignBody")
                {
                    ma = myBody.GetAncestor<IPart>();

                    if (myBody.Master.Layer.Name == "sheet")
                    {
                        myBody.Master.Layer = layerSheet;
                        myBody.Master.SetColor(null, Settings.Default.CB_color_sheetText);
                        continue;
                    }

                    if (myBody.Master.Layer.Name == "tube")
                        continue;
                    if (myBody.Master.Layer.Name == "multi")
                        continue;

                }


                // Bodies whose volume is below this threshold (API units) go straight to divers
                // without any face analysis.
                if (myBody.Shape.Volume < 0.000006)
                {
                    myBody.Master.Layer = layerDivers;
                    continue;
                }




                // Finds the face with the largest area. Because the comparison is strict, the
                // first of several equal faces is kept; for a flat plate this is one of its two
                // large sides.
                ICollection<IDesignFace> allFaces = myBody.Faces;
                n.Clear();
                double myAreaMax = 0;
                IDesignFace FaceMax = null;
                //Find Max Face
                foreach (IDesignFace faceBody in allFaces)
                {
                    double myArea = faceBody.Shape.Area;
                    if (myArea > myAreaMax)
                    {
                        myAreaMax = myArea;
                        FaceMax = faceBody;
                    }
                }


                // The geometry kind is identified by comparing its ToString with full type names.
                // Any of the curved kinds listed here sends the body to divers, so mainly bodies
                // whose largest face is a plane reach the measuring steps.
                if (FaceMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                {
                    myBody.Master.Layer = layerDivers;
                                        continue;
                }


                if (FaceMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.ProceduralSurface")
                {
                    myBody.Master.Layer = layerDivers;
                    continue;
                }


                if (FaceMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cone")
                {
                    myBody.Master.Layer = layerDivers;
                    continue;
                }
                if (FaceMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Sphere")
                {
                    myBody.Master.Layer = layerDivers;
                    continue;
                }
                if (FaceMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.NurbsSurface")
                {
                    myBody.Master.Layer = layerDivers;
                    continue;
                }


                if (FaceMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Torus")
                {
                    myBody.Master.Layer = layerDivers;
                    continue;
                }


                // The current body becomes the only selection, because the script commands below
                // start from the window's single selection.
                n.Add(myBody);

                //set single selection
                window.ActiveContext.Selection = n;


                string path = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
                string folder = "SheetWorks_v25r1";
                string path2 = path + folder + @"\" + "zh-Hans" + @"\";



                // Results of the plane analysis, kept as strings and reset for each body; the
                // final sheet tests parse and compare them.
                string UPNRnessma = "";
                string Test2 = "";
                string Test3 = "";
                string diameterONE = "";
                string SummationAngle2 = "";

                double dia1 = 0;
                double dia2 = 0;
                double th = 0;

                if (FaceMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                {
                    List<double> listDiameters = new List<double>();
                    foreach (IDesignFace face in allFaces)
                    {
                        if (face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                        {
                            SpaceClaim.Api.V22.Geometry.Line Diarmeter = face.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Cylinder>().Axis;
                            SpaceClaim.Api.V22.Geometry.Line Diarmeter2 = FaceMax.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Cylinder>().Axis;

                            if (Diarmeter.Direction.IsParallel(Diarmeter2.Direction))
                            {
                                listDiameters.Add(face.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Cylinder>().Radius * 2 * 1000);
                            }

                        }
                        
                    }

                    listDiameters.Sort();
                    listDiameters.Reverse();

                    if (listDiameters.Count >= 2)
                    {
                        dia1 = listDiameters[0];
                        dia2 = listDiameters[1];
                        th = (dia1 - dia2) / 2;
                    }



                    if (listDiameters.Count < 2)
                    {
                        myBody.Master.Layer = layerDivers;
                        continue;
                    }

                }



                // Plane Surface
                if (FaceMax.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                {
                    // A plane's normal is the same everywhere, so evaluating at UV (0,0) is enough
                    // to get the direction of the largest face.
                    var myPointAtMax = FaceMax.Shape.Geometry.Evaluate(SpaceClaim.Api.V22.Geometry.PointUV.Create(0, 0));
                    SpaceClaim.Api.V22.Geometry.Direction dirFaceMax = myPointAtMax.Normal.UnitVector.Direction;

                    SpaceClaim.Api.V22.Geometry.Direction UNDIR = SpaceClaim.Api.V22.Geometry.Direction.DirY;

                    double myDistanceMin = Double.PositiveInfinity;
                    List<double> Distances = new List<double>();

                    var ListFacesToGo = new List<IDocObject>();
                    IDesignFace FaceMatchMax = null;
                    // trouve face parralele
                    foreach (IDesignFace faceBody in allFaces)
                    {
                        // Only other planar faces parallel to the largest face are candidates for
                        // the opposite side of the sheet.
                        if (faceBody == FaceMax)
                        {; continue; }

                        if (faceBody.Shape.Geometry.GetType().Name != "Plane")
                            continue;

                        // Direction normalede la FaceMax
                        var evalPoint = faceBody.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                        if (evalPoint.Normal.UnitVector.Direction.IsParallel(dirFaceMax)) // Si parallele: on garde 
                        {
                            // A zero distance means the face touches the largest face, for example
                            // an edge face of a plate, so only positive gaps count. A gap is
                            // stored in millimetres only when it beats the current minimum. For
                            // example, gaps of 5, 3 and 8 mm add 5 and 3, and FaceMatchMax ends on
                            // the 3 mm face.
                            var gapSep = faceBody.Shape.GetClosestSeparation(FaceMax.Shape);
                            if (gapSep.Distance > 0)//cas de la FaceMax Elle meme
                            {
                                if (gapSep.Distance < myDistanceMin)
                                {
                                    myDistanceMin = gapSep.Distance;
                                    Distances.Add(gapSep.Distance * 1000);
                                    FaceMatchMax = faceBody;
                                }
                            }
                        }


                    }

                    // The nearest parallel face is stored so that its tangent chain can be
                    // selected later.
                    ListFacesToGo.Add(FaceMatchMax);

                    // No parallel planar face at a positive distance means no sheet thickness can
                    // be measured, so the body goes to divers.
                    if (Distances.Count == 0)
                    {
                        myBody.Master.Layer = layerDivers;
                        continue;
                    }


                    // After sorting, the first entry is the smallest gap, which is the thickness
                    // used in the tests below.
                    Distances.Sort();


                    double UPNRnessma_pos_tmp = Distances[0];


                    //++++++++++++++++++++++++++++++++++++++ Go to the facematchmax
                    window.ActiveContext.SingleSelection = n[0];

                    // Script 1 converts the body to its faces and keeps the largest ones. The
                    // resulting selection count says how many faces share the maximum area; a flat
                    // plate gives 2.
                    ScriptEnvironment env4 = ScriptEnvironment.GetOrCreate(false);
                    bool script4 = env4.RunCommand("Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().FilterMaxArea().Faces).SetActive()");

                    double myfaceMaxFarmatch = Window.ActiveWindow.ActiveContext.Selection.Count<IDocObject>();


                    //++++++++++++++++++++++++++++++++++++++ Go to the Facematch max & Select all FaceFarmatch
                    window.ActiveContext.SingleSelection = FaceMax;

                    // Script 2 selects the chain of faces tangent to the largest face. The count
                    // must be read right away, because the next script replaces the selection.
                    ScriptEnvironment env2 = ScriptEnvironment.GetOrCreate(false);
                    bool script2 = env2.RunCommand("Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().Head.Face.GetTangentChain()).SetActive()");

                    double NewCount = Window.ActiveWindow.ActiveContext.Selection.Count<IDocObject>();
                    //++++++++++++++++++++++++++++++++++++++ Go to the Facematch Pos_neg & Select all FaceFarmatch

                    window.ActiveContext.SingleSelection = ListFacesToGo[0];

                    // Script 3 does the same from the nearest parallel face. For a bent sheet,
                    // matching counts on both sides suggest an inner and an outer skin of the same
                    // bends.
                    ScriptEnvironment env3 = ScriptEnvironment.GetOrCreate(false);
                    bool script3 = env3.RunCommand("Selection.Create(Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().Head.Face.GetTangentChain()).SetActive()");

                    double NewCount_ifPosOrNeg = Window.ActiveWindow.ActiveContext.Selection.Count<IDocObject>();


                    // Without a matching face, the opposite side counts as one face.
                    double totalCountPos = 0;

                    if (FaceMatchMax != null)
                    {
                        totalCountPos = NewCount_ifPosOrNeg;

                    }



                    if (FaceMatchMax == null)
                    {
                        totalCountPos = 1;
                    }


                    // diameterONE receives the thickness in millimetres, Test2 the tangent-chain
                    // count of the largest face, Test3 that of the opposite face, and
                    // SummationAngle2 the number of largest-area faces.
                    diameterONE = Distances[0].ToString();


                    Test2 = NewCount.ToString();
                    Test3 = totalCountPos.ToString();

                    //COUNT FACE TO GO
                    SummationAngle2 = myfaceMaxFarmatch.ToString();


                }



                // Flat plate test: equal chain counts, thickness of at most 20 mm after rounding,
                // and exactly two largest faces. For example, a 3 mm plate gives chains 1 and 1
                // and two max faces, so it becomes sheet and its part is tagged.
                if (Test2 == Test3 &
                    (Math.Round(double.Parse(diameterONE), 1) <= 20) &
                    int.Parse(SummationAngle2) == 2)
                {

                    string Test1 = "sheet";
                    string Test4 = "platine";


                    myBody.Master.Layer = layerSheet;
                    AddPropertySheet(myBody, layerSheet);
                    myBody.Master.SetColor(null, Settings.Default.CB_color_sheetText);
                    continue;
                }


                //MULTIPLY WITH BENDS

                else if (Test2 == Test3 &int.Parse(Test3) >= 2 &(Math.Round(double.Parse(diameterONE), 1) <= 10) &int.Parse(SummationAngle2) >= 2)
                {
                    // Bent sheet test: chains of at least two faces on both sides, at most 10 mm
                    // thick, and at least two largest faces. A plate with one bend and equal
                    // flanges gives chains of 3 and 3 and two max faces.
                    string Test5 = "sheet";
                    string Test6 = "bend";
                    myBody.Master.Layer = layerSheet;
                    AddPropertySheet(myBody, layerSheet);
                    myBody.Master.SetColor(null, Settings.Default.CB_color_sheetText);
                    continue;
                }

                //COULD BE SHEET METAL LESS THAN 10 PL BENDS OTHER EDGES #2
                else if (Test2 == Test3 & int.Parse(Test3) >= 2 &(Math.Round(double.Parse(diameterONE), 1) <= 10) & int.Parse(SummationAngle2) >=1)
                {
                    // With only one largest face, for example unequal flanges around a bend, the
                    // body is put on the could-be-sheet layer with the grey colour instead.
                    string Test8 = "sheet";
                    string Test9 = "bend";


                    myBody.Master.Layer = layerCBsheet;
                    AddPropertySheet(myBody, layerCBsheet);
                    myBody.Master.SetColor(null, colorCBsheet);
                    continue;
                }



                else
                {
                    // Any planar body that fails all three tests is put on divers.
                    myBody.Master.Layer = layerDivers;
                    continue;
                }




            }

            if (aFlag)
            {
                // The warning language follows the installed UI culture: French, Italian, or
                // English for everything else. The Italian branch returns, so the selection reset
                // and layer cleanup below are skipped there.
                System.Globalization.CultureInfo ci = System.Globalization.CultureInfo.InstalledUICulture;
                if (ci.ThreeLetterWindowsLanguageName == "FRA")
                {
                    System.Windows.Forms.MessageBox.Show("Le fichier contient des composants avec plusieurs corps. Vérifier les calques. Utiliser les fonctions Break et Qty pour construire une nouvelle structure et obtenir les quantités.");
                }
                if (ci.ThreeLetterWindowsLanguageName != "FRA" & ci.ThreeLetterWindowsLanguageName != "ITA") {
                    System.Windows.Forms.MessageBox.Show("The file contains components with several bodies. Check the layers. Use the Break and Qty functions to build a new structure and get the quantities.");
                }
                if (ci.ThreeLetterWindowsLanguageName == "ITA") {
                    System.Windows.Forms.MessageBox.Show("Il file contiene componenti con diversi corpi. Controllare gli strati. Utilizzate le funzioni Break e Qty per costruire una nuova struttura e ottenere le quantità.");
                    return;
                }
            }


            // Clears the selection left by the last scripted classification step, then runs the
            // add-in command registered under that id.
            Window.ActiveWindow.ActiveContext.Selection = null;
            Command.Execute("SheetWorks_v25r1.RemoveEmptyLayer");

        }



        // ATTRIBUTES
        static void AddPropertyTube(IDesignBody mybody, string profilName, Layer layerTube)
        {
            // Puts the body on the tube layer and writes "tube" to the classification property and
            // the profile name to ProfilName on the component's part master, creating each
            // property if it is absent.
            mybody.Master.Layer = layerTube;
            if (((IDocObject)mybody).GetAncestor<IComponent>().Content.Master.CustomProperties.ContainsKey("classification"))
            {
                ((IDocObject)mybody).GetAncestor<IComponent>().Content.Master.CustomProperties["classification"].Value = "tube";

            }
            else
            {
                CustomPartProperty.Create(((IDocObject)mybody).GetAncestor<IComponent>().Content.Master, "classification", "tube");

            }

            if (((IDocObject)mybody).GetAncestor<IComponent>().Content.Master.CustomProperties.ContainsKey("ProfilName"))
            {
                ((IDocObject)mybody).GetAncestor<IComponent>().Content.Master.CustomProperties["ProfilName"].Value = profilName;

            }
            else
            {
                CustomPartProperty.Create(((IDocObject)mybody).GetAncestor<IComponent>().Content.Master, "ProfilName", profilName);

            }


        }


        static void AddPropertySheet(IDesignBody mybody, Layer layerSheet)
        {
            // Puts the body on the given layer and sets classification to "sheet" on its ancestor
            // part's master. The existing property is overwritten or a new one is created, so
            // repeated runs don't duplicate it.
            mybody.Master.Layer = layerSheet;
            if (((IDocObject)mybody).GetAncestor<IPart>().Master.CustomProperties.ContainsKey("classification"))
            {
                ((IDocObject)mybody).GetAncestor<IPart>().Master.CustomProperties["classification"].Value = "sheet";
                


            }
            else
            {
                CustomPartProperty.Create(((IDocObject)mybody).GetAncestor<IPart>().Master, "classification", "sheet");
            }

        }


        static void UPN(IDesignBody mybody, string profilName)
        {
            string bodyPartName = mybody.Master.Name;

        }
    }
}
