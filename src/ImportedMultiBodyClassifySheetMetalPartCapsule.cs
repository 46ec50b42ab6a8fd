/*
 * Adds a command that sorts the bodies of each component in the active document onto the layers
 * tube, sheet, CouldBeSheetMetalet, divers and multi, and marks the component's master part with a
 * "classification" custom property. OnUpdate enables the command only when a LexActivator license
 * or trial check returns zero, and OnExecute hands off to ClassifyTube when a window is open.
 * ClassifyTube creates any missing layers and then takes the first body of each component. It
 * keeps earlier results, sends small or curved bodies to divers, and judges bodies whose largest
 * face is planar by their wall thickness and by face counts read back from scripted selections.
 * Those scripts work through the window's active selection, so the user's selection is overwritten
 * during the run and cleared at the end. The AddProperty helpers put every body of a component on
 * one layer, can recolor it depending on a setting, and write the classification value.
 */
using System;
using System.IO;
using System.Linq;
using System.Collections;
using System.Collections.Generic;
using System.Drawing;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using Cryptlex;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Unsupported;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose update and execute callbacks are driven by the host through the
    /// CommandCapsule base class.
    /// </summary>
    class ImportedMultiBodyClassifySheetMetalPartCapsule : CommandCapsule
    {
        /// <summary>
        /// The host identifies the command by this string, so changing it changes the command's
        /// registered name.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.ImportedMultiBodyClassifySheetMetalPart";

        public ImportedMultiBodyClassifySheetMetalPartCapsule()
            : base(
                CommandName,
                Resources.ClassificationText,
                Resources.Classify,
                Resources.ClassifySheetHint)
        {
        }

        /// <summary>
        /// Runs the license checks on every update, so the command stays greyed out unless a check
        /// passes.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Disabled first, so the command stays disabled if a check throws or neither check
            // passes.
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int IsLicenseGenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int IsTrialGenuine = Cryptlex.LexActivator.IsTrialGenuine();
                // The command is enabled when either the license check or the trial check returns
                // zero.
                if (IsLicenseGenuine == 0 | IsTrialGenuine == 0)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
                // A LexActivator failure leaves the command disabled instead of raising an error
                // in the update loop.
                return;
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // With no document window there is nothing to classify, so execution stops quietly.
            if (Window.ActiveWindow == null)
                return;
            ClassifyTube();
        }

        private static void ClassifyTube()
        {
            Window window = Window.ActiveWindow;
            Part partOuter = Window.ActiveWindow.Document.MainPart;
            Document doc = Window.ActiveWindow.Document;
            // Layers are looked up by exact name, and each one that is missing is created below
            // with its own color, so later runs reuse the same layers.
            Layer layerTube = doc.GetLayer("tube");
            Layer layerSheet = doc.GetLayer("sheet");
            Layer layerCouldBeSheetMetal = doc.GetLayer("CouldBeSheetMetalet");
            Layer layerDivers = doc.GetLayer("divers");
            Layer layerMulti = doc.GetLayer("multi");
            Color colorSheet = Settings.Default.CB_color_sheetText;
            Color colorCouldBeSheetMetal = Color.FromArgb(255, 100, 100, 100);//gris
            Color colorTube = Settings.Default.CB_color_tubeText;
            Color colorDivers = Color.FromArgb(255, 175, 143, 175);//violet

            if (layerTube == null)
            {
                layerTube = Layer.Create(doc, "tube", colorTube);
            }

            if (layerSheet == null)
            {
                if (Settings.Default.checkBox_color_cut.Equals(true))
                {
                    layerSheet = Layer.Create(doc, "sheet", colorSheet);
                }
                if (Settings.Default.checkBox_color_cut.Equals(false))
                {
                    layerSheet = Layer.Create(doc, "sheet", colorSheet);
                }
            }
            if (layerCouldBeSheetMetal == null)
            {
                layerCouldBeSheetMetal = Layer.Create(doc, "CouldBeSheetMetalet", colorCouldBeSheetMetal);
            }
            if (layerDivers == null)
            {
                layerDivers = Layer.Create(doc, "divers", colorDivers); // violet
            }
            if (layerMulti == null)
            {
                layerMulti = Layer.Create(doc, "multi", Color.FromArgb(255, 143, 175, 143));
            }
            // Each component in the main part's tree is visited, including nested ones, since
            // GetDescendants walks the whole hierarchy.
            ICollection<IComponent> componentSub = partOuter.GetDescendants<IComponent>();
            ICollection<IDesignBody> bodyOuter = partOuter.GetDescendants<IDesignBody>();
            List<IDocObject> selectionListModif = new List<IDocObject>();

            foreach (IComponent myComponent in componentSub)
            {
                // Cleared for each component, so the test selection built below holds only the
                // current body, and selectionListModif[0] is always that body.
                selectionListModif.Clear();
                // a sub-assembly component has no body of its own: its parts come as descendants
                if (myComponent.Content.Bodies.Count == 0) continue;
                // we get the DesignBody of the mymaster
                IDesignBody body = myComponent.Content.Bodies.ToArray()[0];
                // Every body under the component, not only the first one, receives the final
                // classification through the AddProperty helpers.
                ICollection<IDesignBody> allBodyMaster = myComponent.GetDescendants<IDesignBody>();
                IPart partMaster = null;
                // The runtime type name of the body decides which rules apply: "DesignBodyGeneral"
                // reads the component's master part, and "DesignBody" reads the owning part.
                if (body.GetType().Name == "DesignBodyGeneral")
                {
                    partMaster = body.GetAncestor<IComponent>().Content.Master;
                    // A master part already tagged "tube" puts all its bodies on the tube layer
                    // and skips the geometric tests.
                    if (partMaster.Master.CustomProperties.ContainsKey("classification"))
                    {
                        if (partMaster.Master.CustomProperties["classification"].Value.ToString() == "tube")
                        {
                            ICollection<IDesignBody> mybodeys = partMaster.GetDescendants<IDesignBody>();
                            foreach (IDesignBody mybody in mybodeys)
                            { mybody.Master.Layer = layerTube; }
                            continue;
                        }
                    }
                    // A part whose type is SheetMetal has all its bodies moved to the sheet layer.
                    // If that moves the first body too, the sheet-layer check below skips further
                    // testing.
                    if (partMaster.Master.Type == PartType.SheetMetal)
                    {
                        ICollection<IDesignBody> mybodeys = partMaster.GetDescendants<IDesignBody>();
                        foreach (IDesignBody mybody in mybodeys)
                        { mybody.Master.Layer = layerSheet; }
                    }
                    // Bodies already on the multi layer are left as they are.
                    if (body.Master.Layer.Name == "multi")
                    {
                        continue;
                    }
                    if (body.Master.Layer.Name == "sheet")
                    {
                        body.Master.Layer = layerSheet;
                        continue;
                    }
                }
                if (body.GetType().Name == "DesignBody")
                {
                    partMaster = body.GetAncestor<IPart>();
                    if (body.Master.Layer.Name == "sheet")
                    {
                        body.Master.Layer = layerSheet;
                        // Recolors a sheet body with the sheet color from the settings, whatever
                        // the checkBoxAddColorSheet setting is.
                        body.Master.SetColor(null, colorSheet);
                        continue;
                    }
                    if (body.Master.Layer.Name == "tube")
                    {
                        continue;
                    }
                    if (body.Master.Layer.Name == "multi")
                    {
                        continue;
                    }
                }

                // Volume is in cubic meters, so a 20 × 20 × 10 mm block (4e-6) counts as small and
                // goes to divers with no property written.
                if (body.Shape.Volume < 0.000006) // 6 cm3
                {
                    body.Master.Layer = layerDivers;
                    continue;
                }

                ///////////
                /// 
                /// we get the maximum surface
                ///We verify the maximum surface geontry
                ///if cylindrical => divers layer
                ///if planar don't know 
                ///if another geometry context => divers layer
                /// 

                ICollection<IDesignFace> allBodyFace = body.Faces;
                List<IDocObject> selectModif = new List<IDocObject>();
                double sizeface = 0;
                IDesignFace maxface = null;
                // Finds the face with the largest area. The comparison is strict, so among faces
                // of equal area the first one found wins.
                foreach (var face in allBodyFace)
                {
                    double mm2 = face.Shape.Area;
                    if (mm2 > sizeface)
                    {
                        sizeface = mm2;
                        maxface = face;
                    }
                }

                // Surface types are matched by the full type name of the face geometry. A
                // cylindrical largest face tags every body of the component as divers, while the
                // other curved types below only move the first body's layer.
                if (maxface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                {
                    foreach (IDesignBody mybody in allBodyMaster)
                    {
                        AddPropertyDivers(mybody, layerDivers, colorDivers);
                    }
                    continue;
                }
                else if (maxface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.ProceduralSurface")
                {
                    body.Master.Layer = layerDivers;
                    continue;
                }
                else if (maxface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cone")
                {
                    body.Master.Layer = layerDivers;
                    continue;
                }
                else if (maxface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Sphere")
                {
                    body.Master.Layer = layerDivers;
                    continue;
                }
                else if (maxface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.NurbsSurface")
                {
                    body.Master.Layer = layerDivers;
                    continue;
                }
                else if (maxface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Torus")
                {
                    body.Master.Layer = layerDivers;
                    continue;
                }
                else
                {
                    //////////////
                    /// 
                    /// classification method by parallel plane extrusion
                    /// 
                    /// creation of a test selection to determine the thickness of the sheetbody
                    /// 
                    //////////////

                    selectionListModif.Add(body);
                    // The body becomes the active selection so the script commands below can start
                    // from it.
                    Window.ActiveWindow.ActiveContext.Selection = selectionListModif;

                    /////////////////
                    /// config outil path
                    string Path1 = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
                    string Path2 = "SheetWorks_v25r1";
                    string mypath = Path1 + Path2 + @"\zh-Hans\";
                    string dim_tube_diam_ext = "";
                    string dim_tube_diam_int = "";
                    string thickness = "";
                    string countTangent = "";
                    string countPlane = "";
                    string countPlaneminMax = "";
                    double dim_tube_diam_ext_validity = 0;
                    double dim_tube_diam_int_validity = 0;
                    double thickness_validity = 0;
                    // we get the second biggest surface or we verify if all the faces are cylindical
                    if (maxface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                    {
                        // get all cylindrical surfaces from body/////////////
                        List<double> lesdiametres = new List<double>();
                        foreach (var face in allBodyFace)
                        {
                            if (face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Cylinder")
                            {
                                SpaceClaim.Api.V22.Geometry.Line localAxisTmp = (face.Shape.GetGeometry<Cylinder>()).Axis;
                                SpaceClaim.Api.V22.Geometry.Line localAxisTmpMax = (maxface.Shape.GetGeometry<Cylinder>()).Axis;
                                if (localAxisTmp.Direction.IsParallel(localAxisTmpMax.Direction))
                                {
                                    lesdiametres.Add((face.Shape.GetGeometry<Cylinder>()).Radius * 2 * 1000);
                                }
                            }
                        }
                        //////////// sorting the list of dimension
                        lesdiametres.Sort();
                        lesdiametres.Reverse();

                        if (lesdiametres.Count >= 2)
                        {
                            dim_tube_diam_ext_validity = lesdiametres[0];//external diameter
                            dim_tube_diam_int_validity = lesdiametres[1];//internal diameter
                            thickness_validity = (dim_tube_diam_ext_validity - dim_tube_diam_int_validity) / 2;//thickness
                        }
                        if (lesdiametres.Count < 2)
                        {
                            body.Master.Layer = layerDivers;
                            continue;
                        }
                    }

                    /// thickness estimation method if largest face is planar
                    /// 
                    if (maxface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                    {
                        // get the normal of the surface and put it in a vector/////////////
                        SurfaceEvaluation surfEval = maxface.Shape.Geometry.Evaluate(PointUV.Create(0.0, 0.0));
                        Direction refDirection = surfEval.Normal.UnitVector.Direction;
                        Direction refDirection_test = Direction.DirY;
                        double mindist = double.PositiveInfinity;
                        List<double> lesepaisseurs = new List<double>();
                        List<IDocObject> selectMulti = new List<IDocObject>();
                        IDesignFace MinDistFace = null;

                        foreach (var face in allBodyFace)
                        {
                            /// ignore the face used to constuction
                            if (face == maxface)
                            {
                                // The largest face is skipped so it can't be measured against
                                // itself.
                                continue;
                            }

                            // Only planar faces can be opposite walls, so other surface types are
                            // skipped by their geometry type name.
                            if (face.Shape.Geometry.GetType().Name != "Plane")
                            {
                                continue;
                            }

                            /// get the normal of the face and put it in a vector
                            SurfaceEvaluation surfEval2 = face.Shape.Geometry.Evaluate(PointUV.Create(0.0, 0.0));

                            if (surfEval2.Normal.UnitVector.Direction.IsParallel(refDirection))
                            {
                                // Measures the gap between this parallel face and the largest
                                // face. A zero gap, as with touching or coplanar faces, is
                                // ignored.
                                double dist = face.Shape.GetClosestSeparation(maxface.Shape).Distance;
                                if (dist > 0)
                                {
                                    if (dist < mindist)
                                    {
                                        mindist = dist;
                                        // Distances are in meters and stored in millimeters: a
                                        // 0.002 gap is stored as 2. A value is added only when it
                                        // beats the running minimum, so the list shrinks in value
                                        // as it grows.
                                        lesepaisseurs.Add(dist * 1000);
                                        MinDistFace = face;

                                    }
                                }
                            }
                        }
                        /////test body in multi

                        selectMulti.Add(MinDistFace);

                        // With no parallel planar face at a positive distance there is no wall
                        // thickness to measure, so the body goes to divers.
                        if (lesepaisseurs.Count == 0)
                        {
                            #region no parallel planes
                            /// if no parallel plane was found the body is classified in a layer divers
                            body.Master.Layer = layerDivers;
                            #endregion
                            continue;
                        }

                        #region we get the thickness of the sheet
                        // After sorting, the first entry is the smallest gap, which equals mindist
                        // and is used as the sheet thickness.
                        lesepaisseurs.Sort();/// sort the list and te first value is the thickness
                        double epaisseur = lesepaisseurs[0];

                        /// select the body
                        Window.ActiveWindow.ActiveContext.SingleSelection = selectionListModif[0];
                        ScriptEnvironment SCSCRIPT = ScriptEnvironment.GetOrCreate(false);
                        // The script turns the selected body into its faces and keeps the
                        // largest-area ones. The resulting selection size is read back as
                        // countPlane.
                        bool bbodysel = SCSCRIPT.RunCommand("Selection.Create(Selection.Create" +
                            "(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().FilterMaxArea().Faces).SetActive()");
                        double countbboxys = Window.ActiveWindow.ActiveContext.Selection.Count(); //Number of DocObject selected

                        #endregion

                        #region  we get the cylndricals tangent faces of the biggest planar surface
                        Window.ActiveWindow.ActiveContext.SingleSelection = maxface;
                        // The script selects the tangent chain of the largest face, and its size
                        // becomes countTangent.
                        bool btangent = SCSCRIPT.RunCommand("Selection.Create(" +
                       "Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().Head.Face.GetTangentChain()).SetActive()");
                        double counttangent = Window.ActiveWindow.ActiveContext.Selection.Count(); //Number of DocObject selected

                        #endregion

                        #region we get the "equal" face of the minimum planar surface
                        /// 
                        Window.ActiveWindow.ActiveContext.SingleSelection = selectMulti[0];
                        // The same tangent-chain count is taken for the nearest parallel face, so
                        // the two sides of the wall can be compared.
                        bool bequal = SCSCRIPT.RunCommand("Selection.Create(" +
                        "Selection.Create(Window.ActiveWindow.ActiveContext.SingleSelection).ConvertToFaces().Head.Face.GetTangentChain()).SetActive()");
                        double counttangentminMax = Window.ActiveWindow.ActiveContext.Selection.Count(); //Number of DocObject selected
                        #endregion

                        #region output
                        double equal_face = 0.0;
                        if (MinDistFace != null)
                        {
                            equal_face = counttangentminMax;
                        }
                        if (MinDistFace == null)
                        {
                            equal_face = 1.0; // a multi plate
                        }
                        // Results are kept as strings and parsed back in the rules below. The
                        // counts are whole numbers, so int.Parse reads them.
                        thickness = lesepaisseurs[0].ToString();
                        countTangent = counttangent.ToString();
                        countPlaneminMax = equal_face.ToString();
                        countPlane = countbboxys.ToString();

                        #endregion
                    }
                    #region verification of the info for the classification
                    // verify if all parallel faces have same number of same tangent surface and of thickness are smaller than 20 mm
                    if (countTangent == countPlaneminMax & Math.Round(double.Parse(thickness), 1) <= 20 & int.Parse(countPlane) == 2)
                    {
                        foreach (IDesignBody mybody in allBodyMaster)
                        {
                            AddPropertySheet(mybody, layerSheet, colorSheet);
                        }
                    }
                    // verify if all parallel faces have same number of same tangent surface, at least 2 of them, and of thickness are smaller than 10 mm
                    else if (countTangent == countPlaneminMax & int.Parse(countPlaneminMax) >= 2 & Math.Round(double.Parse(thickness), 1) <= 10 & int.Parse(countPlane) >= 2)
                    {
                        foreach (IDesignBody mybody in allBodyMaster)
                        {
                            AddPropertySheet(mybody, layerSheet, colorSheet);
                        }
                    }
                    // verify if all parallel faces have same number of same tangent surface and of thickness are smaller than 10 mm
                    else if (countTangent == countPlaneminMax & int.Parse(countPlaneminMax) >= 2 & Math.Round(double.Parse(thickness), 1) <= 10 & int.Parse(countPlane) >= 1)
                    {
                        foreach (IDesignBody mybody in allBodyMaster)
                        {
                            AddPropertyCouldBeSheetMetal(mybody, layerCouldBeSheetMetal, colorCouldBeSheetMetal);
                        }
                    }
                    else
                    {
                        // Anything that fits none of the rules, for example a 25 mm thick plate,
                        // is tagged divers.
                        foreach (IDesignBody mybody in allBodyMaster)
                        {
                            AddPropertyDivers(mybody, layerDivers, colorDivers);
                        }
                    }
                    #endregion

                }
            }
            // Clears the test selections left by the script steps.
            window.ActiveContext.Selection = null;
            // Runs the command registered under this name once every component has been processed.
            Command.Execute("SheetWorks_v25r1.RemoveEmptyLayer");
        }
        private static void AddPropertyTube(IDesignBody mybody, string profilName, Layer layerTube)
        {
            mybody.Master.Layer = layerTube;
            if (mybody.GetAncestor<IComponent>().Content.Master.CustomProperties.ContainsKey("classification"))
            {
                mybody.GetAncestor<IComponent>().Content.Master.CustomProperties["classification"].Value = "tube";
            }
            else
            { CustomPartProperty.Create(mybody.GetAncestor<IComponent>().Content.Master, "classification", "tube"); }

            if (mybody.GetAncestor<IComponent>().Content.Master.CustomProperties.ContainsKey("ProfilName"))
            {
                mybody.GetAncestor<IComponent>().Content.Master.CustomProperties["ProfilName"].Value = profilName;
            }
            else
            { CustomPartProperty.Create(mybody.GetAncestor<IComponent>().Content.Master, "ProfilName", profilName); }
        }

        /// <summary>
        /// Puts a body on the given layer, recolors it only when checkBoxAddColorSheet is set, and
        /// sets the component master's classification to "sheet", creating the property if needed.
        /// </summary>
        private static void AddPropertySheet(IDesignBody mybody, Layer layerSheet, Color colorSheet)
        {
            mybody.Master.Layer = layerSheet;
            bool Change_color_sheet = Settings.Default.checkBoxAddColorSheet;
            if (Change_color_sheet == true)
            {
                mybody.Master.SetColor(null, colorSheet);
            }
            // The property is updated when present and created otherwise, so repeated runs leave a
            // single classification entry per master part.
            if (mybody.GetAncestor<IComponent>().Content.Master.CustomProperties.ContainsKey("classification"))
            {
                mybody.GetAncestor<IComponent>().Content.Master.CustomProperties["classification"].Value = "sheet";
            }
            else
            { CustomPartProperty.Create(mybody.GetAncestor<IComponent>().Content.Master, "classification", "sheet"); }

        }

        /// <summary>
        /// Same steps as AddPropertySheet, but writes "CouldBeSheetMetal". The layer passed in is
        /// assigned unchanged whatever its parameter name says.
        /// </summary>
        private static void AddPropertyCouldBeSheetMetal(IDesignBody mybody, Layer layerSheet, Color colorCouldBeSheetMetal)
        {
            mybody.Master.Layer = layerSheet;
            bool Change_color_sheet = Settings.Default.checkBoxAddColorSheet;
            if (Change_color_sheet == true)
            {
                mybody.Master.SetColor(null, colorCouldBeSheetMetal);
            }
            if (mybody.GetAncestor<IComponent>().Content.Master.CustomProperties.ContainsKey("classification"))
            {
                mybody.GetAncestor<IComponent>().Content.Master.CustomProperties["classification"].Value = "CouldBeSheetMetal";
            }
            else
            { CustomPartProperty.Create(mybody.GetAncestor<IComponent>().Content.Master, "classification", "CouldBeSheetMetal"); }
        }

        /// <summary>
        /// Same steps as AddPropertySheet, but writes "divers". The divers color is applied only
        /// under the same checkBoxAddColorSheet setting.
        /// </summary>
        private static void AddPropertyDivers(IDesignBody mybody, Layer layerDivers, Color colorDivers)
        {
            mybody.Master.Layer = layerDivers;
            bool Change_color_sheet = Settings.Default.checkBoxAddColorSheet;
            if (Change_color_sheet == true)
            {
                mybody.Master.SetColor(null, colorDivers);
            }
            if (mybody.GetAncestor<IComponent>().Content.Master.CustomProperties.ContainsKey("classification"))
            {
                mybody.GetAncestor<IComponent>().Content.Master.CustomProperties["classification"].Value = "divers";
            }
            else
            { CustomPartProperty.Create(mybody.GetAncestor<IComponent>().Content.Master, "classification", "divers"); }
        }
    }
}
