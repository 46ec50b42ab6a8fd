/*
 * Counts identical sheet-metal parts in the active SpaceClaim document and writes that count onto
 * each part's component. The command is enabled only when a licence or trial check passes. Running
 * it clears the "done" markers and then takes each body on the "sheet" layer, inside a component
 * not yet marked, as a reference. The reference's signature (edge count, face count, rounded
 * volume, longest edge) is compared with every other unmarked sheet body. When an option is on, a
 * match must also agree on moments of inertia and principal axes, measured on temporary copies
 * aligned to a frame built from the largest face and longest edge. The "done" marker on each
 * component master is the state that stops a part being counted twice: the reference and its
 * matches all receive Qty = 1 + number of matches, and the two helper scripts run around this
 * pass.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Cryptlex;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// SpaceClaim ribbon command: OnUpdate sets whether it is enabled from the Cryptlex licence
    /// state, and OnExecute runs the quantity pass in SheetMetalQty against the active window's
    /// document.
    /// </summary>
    internal class SheetMetalQtyOkCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier passed to the base constructor together with the label "Qty4", the Qty4 image
        /// resource and the tooltip text "SheetMetalQtyOk".
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.SheetMetalQtyOk";
        /// <summary>
        /// Registers the command with its id, label, image and tooltip; no state of its own is
        /// created.
        /// </summary>
        public SheetMetalQtyOkCapsule()
            : base(CommandName, "Qty4", Properties.Resources.Qty4, "SheetMetalQtyOk")
        { }

        /// <summary>
        /// Starts from disabled and enables the command only after both licence queries have run
        /// and one of them returned 0.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            
                command.IsEnabled = false;
                // A LexActivatorException from any of the calls below is caught and ignored, so
                // the command simply stays disabled.
                try
                {
                    // Product data and product id are set first because the two status queries
                    // that follow read the licence of the product configured here.
                    Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                    Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                    int result1 = Cryptlex.LexActivator.IsLicenseGenuine();
                    int resultTEST = Cryptlex.LexActivator.IsTrialGenuine();
                    // The single | does not short-circuit, so both checks always run; a 0 from
                    // either the licence check or the trial check is enough to enable the command.
                    if (result1 == 0 | resultTEST == 0)
                    {
                        command.IsEnabled = true;
                    }
                }
                catch (Cryptlex.LexActivatorException e)
                {
                }
            
        }

        /// <summary>
        /// Entry point when the command is clicked; the button rectangle and execution context are
        /// not used.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // Without an active window there is no document to count, so nothing happens.
            if (Window.ActiveWindow == null)
                return;
            SheetMetalQty();
        }

        /// <summary>
        /// Runs the whole counting pass on the active document's main part: it resets markers,
        /// groups matching sheet bodies, writes Qty, Occ and optional names, then deletes temporary
        /// measuring bodies and runs the colour script.
        /// </summary>
        static void SheetMetalQty()
        {


            Window window = Window.ActiveWindow;
            // The script folder is built by plain concatenation, giving
            // C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\SheetWorks_v25r1\zh-Hans\ with a
            // trailing backslash; both scripts below are resolved in it with Path.Combine.
            string userprofile = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
            string plugin = "SheetWorks_v25r1" ;
            string path = userprofile + plugin + @"\zh-Hans\" ;
            Document doc = Window.ActiveWindow.Document;
            // All work, including the temporary copies created later, happens in the main part of
            // the active document.
            Part App = doc.MainPart; 
            
            // Only the direct child components and direct bodies of the main part are read here;
            // nested bodies are reached later through GetDescendants.
            ICollection<Component> components = App.Components;
            ICollection<DesignBody> designBody = App.Bodies;
            // Collects every temporary body created for moment measurement, so that they can be
            // deleted after the pass.
            List<DesignBody> designBody1 = new List<DesignBody>();
            // Holds the components matched against the current reference; it is cleared for each
            // reference and later gets the same Qty value as that reference.
            List<IComponent> delcomponents = new List<IComponent>();
            
            // Removes the "done" marker from the master of each direct component, so a new run
            // recounts parts that a previous run marked; markers on masters of deeper nested
            // components are not removed here.
            if (components.Count != 0)
            {
                
                foreach (IComponent com in components)
                {
                    string title = com.Content.Master.Name;
                    if (com.Content.Master.CustomProperties.ContainsKey("done"))
                    {
                        com.Content.Master.CustomProperties["done"].Delete();
                    }
                    
                }
            }

            // The structure script runs only when the main part has loose bodies and no components
            // at all, because the counting below looks only at bodies that sit inside a component.
            if (designBody.Count != 0)
            {
                if (components.Count == 0)
                {
                    PythonRunner.RunPythonFile(Path.Combine(path, "CreateStructure.scscript"));
                    // Components are read again after the script, since the script may have
                    // changed the main part.
                    components = App.Components;
                }
                
            }

            // Every design body under the main part, at any depth, is a candidate both as a
            // reference and as a match.
            ICollection<IDesignBody> AllBodyList = doc.MainPart.GetDescendants<IDesignBody>();
            List<IDesignBody> BodyTotal = new List<IDesignBody>(AllBodyList);
            // Receives each reference body and each reference that found a match.
            List<IDesignBody> designBodyDone = new List<IDesignBody>();
            List<IComponent> AlreadyExistencePart = new List<IComponent>();
            List<IDocObject> DocList = new List<IDocObject>();
            
            IComponent componentz = null;

            // Outer loop: each unmarked sheet body becomes the reference for one group, and the
            // matches found for it are marked so that they are skipped later as references.
            foreach (IDesignBody dbList in AllBodyList)
            {
                // The count starts at 1 for the reference itself and is raised once for each
                // match, e.g. a reference with two matches ends at 3.
                int iD = 1;
                IComponent componentzz = dbList.GetAncestor<IComponent>();
                // Only bodies on a layer named exactly "sheet" that have a component ancestor are
                // counted; any other body is ignored completely.
                if (dbList.Master.Layer.Name.ToString() != "sheet" || componentzz == null)
                {
                    continue;
                }
                else
                {
                    // A component whose master already carries done = "ok" was claimed by an
                    // earlier reference and is skipped; a missing marker is created here, while a
                    // marker with any other value is left unchanged and the body is still
                    // processed.
                    if (componentzz.Content.Master.CustomProperties.ContainsKey("done"))
                    {
                        if (componentzz.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                        {
                            continue;
                        }
                    }
                    else
                    {
                        CustomPartProperty.Create(componentzz.Content.Master, "done", "ok");
                    }
                    // Recorded before the comparison loop; when the reference's master has just
                    // been marked, that marker also keeps the inner loop from matching the
                    // reference against itself.
                    designBodyDone.Add(dbList);
                    ICollection<IDesignFace> fList=null;
                    ICollection<IDesignEdge> eList=null;
                    List<double> param = new List<double>();

                    double iList=0;
                    double fListz=0;
                    double vol=0;
                    DocList.Add(dbList);

                    // get nomber of edges and faces
                    eList = dbList.Edges;
                    // Edge and face counts are kept as doubles so that they can go into the same
                    // numeric signature list as the volume and length.
                    iList = eList.Count;
                    fList = dbList.Faces;
                    fListz = fList.Count;

                    //get volume
                    vol = dbList.Shape.Volume;

                    // get max edge
                    ICollection<IDesignEdge> edgesCopy = dbList.Edges;
                    ICollection<IDocObject> dobj = new List<IDocObject>();
                    double maxleng = 0;
                    IDesignEdge edge = null;
                    // Keeps the first edge with the greatest length (strict >); for a body without
                    // edges, maxleng stays 0 and edge stays null.
                    foreach (IDesignEdge e in edgesCopy)
                    {
                        double long_ = e.Shape.Length;
                        if (long_ > maxleng)
                        {
                            maxleng = long_;
                            edge = e;
                        }
                    }
                    //get max face
                    ICollection<IDesignFace> faces = dbList.Faces;
                    double area = 0;
                    IDesignFace surface = null;
                    // Keeps the first face with the largest area; this face and the longest edge
                    // later define the measuring frame for the moment comparison.
                    foreach (IDesignFace face in faces)
                    {
                        double area_ = face.Shape.Area;
                        if (area_ > area)
                        {
                            area = area_;
                            surface = face;
                        }

                    }
                    //make total parameter list
                    param.Clear();
                    // Reference signature in fixed order: edge count, face count, volume rounded
                    // to 7 decimals, longest edge rounded to 5 decimals.
                    param.Add((int)iList);
                    param.Add((int)fListz);
                    // Rounding absorbs tiny numeric noise, e.g. a volume of 0.000123456789 becomes
                    // 0.0001235 and a length of 0.1234567 becomes 0.12346, so bodies differing
                    // only beyond those digits still compare equal.
                    param.Add(Math.Round(vol, 7));
                    param.Add(Math.Round(maxleng, 5));

                    // compare all with first
                    IEnumerable<IDesignBody> divBody = BodyTotal.Except(designBodyDone);
                    // Each reference starts with an empty match list, so Qty is written only to
                    // the components matched in this pass.
                    delcomponents.Clear();
                    // Inner loop: scans every body again, using the same layer and component
                    // filter, to find matches for the current reference.
                    foreach (IDesignBody bdList in AllBodyList)
                    {
                        componentz = bdList.GetAncestor<IComponent>();
                        if (bdList.Master.Layer.Name.ToString() != "sheet" || componentz == null)
                        {
                            continue;
                        }
                        else
                        {
                            // Bodies in components already marked "ok" are skipped, which excludes
                            // earlier matches, components claimed by earlier references and the
                            // reference's own component once it is marked.
                            if (componentz.Content.Master.CustomProperties.ContainsKey("done"))
                            {
                                if (componentz.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                                {
                                    continue;
                                }
                            }

                            // DocList is reused to hold only the current pair, the reference and
                            // the candidate.
                            DocList.Clear();
                            double iLists = 0;
                            double fLists = 0;
                            double vols = 0;

                            DocList.Add(dbList);
                            DocList.Add(bdList);
                            // The active selection is replaced by the pair on each comparison, so
                            // after the loop it holds the last pair that was compared.
                            Window.ActiveWindow.ActiveContext.Selection = DocList;
                            iLists = bdList.Edges.Count;
                            fLists = bdList.Faces.Count;
                            vols = bdList.Shape.Volume;

                            // get max edge
                            ICollection<IDesignEdge> edesCopy = bdList.Edges;
                            ICollection<IDocObject> ddobj = new List<IDocObject>();
                            double maxlengs = 0;
                            IDesignEdge edges = null;
                            foreach (IDesignEdge e in edesCopy)
                            {
                                // The candidate's edge lengths are read from the master edges,
                                // whereas the reference uses the occurrence edges.
                                double long_ = e.Master.Shape.Length;
                                if (long_ > maxlengs)
                                {
                                    maxlengs = long_;
                                    edges = e;
                                }
                            }

                            //get max face
                            ICollection<IDesignFace> faces_ = bdList.Faces;
                            double areas = 0;
                            IDesignFace surfaces = null;
                            foreach (IDesignFace face in faces_)
                            {
                                double area_ = face.Shape.Area;
                                if (area_ > areas)
                                {
                                    areas = area_;
                                    surfaces = face;
                                }

                            }
                            // Candidate signature built in the same order and with the same
                            // rounding as the reference signature.
                            List<double> param_ = new List<double>();
                            param_.Clear();
                            param_.Add((int)iLists);
                            param_.Add((int)fLists);
                            param_.Add(Math.Round(vols, 7));
                            param_.Add(Math.Round(maxlengs, 5));
                          

                            // SetEquals compares the distinct values of both lists without regard
                            // to order, e.g. {24, 10, 0.0012345, 0.25} on both sides gives a
                            // match.
                            HashSet<double> hset1 = new HashSet<double>(param);
                            bool b = hset1.SetEquals(param_);

                            if(b == true)
                            {
                                // With the moment option off, a signature match is counted
                                // directly (else branch below); with it on, the match must also
                                // pass the inertia comparison.
                                if (Properties.Settings.Default.CB_analyse_qtyText.Equals(true))
                                {
                                    List<double> MomentParam = new List<double>();
                                    List<double> MomentParamCopy = new List<double>();
                                    bool samePlacement = true;
                                    bool samePlacementCopy = true;
                                    // Frames start as World and the directions start as X and Y,
                                    // so a body whose largest face is not planar is measured in
                                    // these default directions.
                                    Frame axis = Frame.World;
                                    Frame axisCopy = Frame.World;
                                    double Xm = 0;
                                    double Ym = 0;
                                    double Zm = 0;
                                    double XmCopy = 0;
                                    double YmCopy = 0;
                                    double ZmCopy = 0;
                                    // The identity matrix is the test for whether a component
                                    // master has a placement of its own; that choice picks one of
                                    // the two measuring branches for each body.
                                    Matrix mPlacement = Matrix.Identity;
                                    Matrix mdPlacement = componentzz.Master.Placement;
                                    Matrix mdPlacementIn = componentzz.Master.Placement.Inverse;
                                    Matrix mdPlacementCopy = componentz.Master.Placement;
                                    Matrix mdPlacementCopyIn = componentz.Master.Placement.Inverse;
                                    Direction v1 = Direction.DirX;
                                    Direction v2 = Direction.DirY;
                                    Direction v3 = Direction.DirX;
                                    Direction v4 = Direction.DirY;
                                    Direction v5 = Direction.DirX;
                                    Direction v6 = Direction.DirY;
                                    ICollection<IDesignFace> fListn = bdList.Faces;
                                    int faceNber = fListn.Count;
                                    List<IDocObject> DocListCopy = new List<IDocObject>();
                                    double faceArea = 0;
                                    IDesignFace maxFaceCopy = null;
                                    // Largest face of the candidate, found with the same strict >
                                    // rule as for the reference.
                                    foreach (IDesignFace faceCopy in fListn)
                                    {
                                        double area_ = faceCopy.Shape.Area;
                                        if (area_ > faceArea)
                                        {
                                            faceArea = area_;
                                            maxFaceCopy = faceCopy;
                                        }
                                    }
                                    ICollection<IDesignEdge> edgListCopy = bdList.Edges;
                                    double lenghtEdge = 0;
                                    IDesignEdge minArretCopy = null;
                                    // Longest edge of the candidate; together with its largest
                                    // face it gives the candidate's measuring frame.
                                    foreach (IDesignEdge edgeCopy in edgListCopy)
                                    {
                                        double lenght_ = edgeCopy.Shape.Length;
                                        if (lenght_ > lenghtEdge)
                                        {
                                            lenghtEdge = lenght_;
                                            minArretCopy = edgeCopy;
                                        }
                                    }
                                    foreach (IDesignEdge edgeRef in edgesCopy)
                                    {
                                        double lengthRef = edgeRef.Shape.Length;
                                        if (lengthRef > maxleng)
                                        {
                                            maxleng = lengthRef;
                                            edge = edgeRef;
                                        }
                                    }

                                    // The geometry type is tested by comparing ToString with the
                                    // full type name, so only a Plane passes; the normal is then
                                    // read at parameter (0,0).
                                    if (surface.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                                    {
                                        //If you have a general surface, you can use SurfaceEvaluation.Normal
                                        SurfaceEvaluation evaluation = surface.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                                        Point point = evaluation.Point;
                                        // The frame's X axis is the normal of the reference's
                                        // largest face.
                                        v3 = evaluation.Normal.UnitVector.Direction;
                                        // A straight longest edge gives the frame's Y axis; for
                                        // any other edge type an arbitrary perpendicular to the
                                        // normal is used (next check).
                                        if (edge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                        {
                                            v4 = edge.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>().Direction;
                                        }
                                        if (edge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                        {
                                            v4 = v3.ArbitraryPerpendicular;
                                        }
                                        // The two directions become the X and Y axes of the
                                        // measuring frame, so a non-perpendicular pair shows a
                                        // message and skips this candidate without marking it.
                                        if (!v3.IsPerpendicular(v4))
                                        {
                                            MessageBox.Show("pas perpendiculaire");
                                            continue;
                                        }
                                    }

                                    // Same frame construction for the candidate: its plane normal
                                    // gives v5, and its longest line edge or an arbitrary
                                    // perpendicular gives v6.
                                    if (maxFaceCopy.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                                    {
                                        SurfaceEvaluation evaluationCopy = maxFaceCopy.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                                        Point pointCopy = evaluationCopy.Point;
                                        v5 = evaluationCopy.Normal.UnitVector.Direction;
                                        if (minArretCopy.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                        {
                                            v6 = minArretCopy.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>().Direction;
                                        }
                                        if (minArretCopy.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                        {
                                            v6 = v5.ArbitraryPerpendicular;
                                        }
                                        if (!v5.IsPerpendicular(v6))
                                        {
                                            MessageBox.Show("pas perpendiculaire");
                                            continue;
                                        }
                                    }

                                    ///symetrie
                                    if (mPlacement == mdPlacement)
                                    {
                                        // Frame origin is the origin of the reference body's
                                        // principal axes; this branch runs when the reference
                                        // component master has an identity placement.
                                        Point pointX = ((IHasMassProperties)dbList).MassProperties.PrincipleAxes.Origin;
                                        //X Moment
                                        axis = Frame.Create(pointX, v3, v4);
                                        // The inverse of the mapping moves the frame onto the
                                        // world axes, so moments taken about world X, Y and Z
                                        // afterwards are moments about the body's own frame.
                                        Matrix mapi = Matrix.CreateMapping(axis).Inverse;
                                        // The master shape is copied into a new body in the main
                                        // part so the original is never moved; the copy is listed
                                        // for deletion later.
                                        Body bdy = dbList.Master.Shape.Copy();
                                        DesignBody db = DesignBody.Create(App, "copy draw direct", bdy);
                                        designBody1.Add(db);
                                        db.Transform(mapi);
                                        Line lineX = Line.Create(Point.Origin, Frame.World.DirX);
                                        Line lineY = Line.Create(Point.Origin, Frame.World.DirY);
                                        Line lineZ = Line.Create(Point.Origin, Frame.World.DirZ);
                                        // Moments of inertia about the three world axes through
                                        // the origin, which after the transform are the frame
                                        // axes.
                                        Xm = db.MassProperties.GetMoment(lineX);
                                        Ym = db.MassProperties.GetMoment(lineY);
                                        Zm = db.MassProperties.GetMoment(lineZ);
                                        // The nine direction components of the copy's principal
                                        // axes are added to the three moments, giving 12 values
                                        // per body.
                                        double V1 = db.MassProperties.PrincipleAxes.DirX.X;
                                        double V2 = db.MassProperties.PrincipleAxes.DirX.Y;
                                        double V3 = db.MassProperties.PrincipleAxes.DirX.Z;
                                        double V4 = db.MassProperties.PrincipleAxes.DirY.X;
                                        double V5 = db.MassProperties.PrincipleAxes.DirY.Y;
                                        double V6 = db.MassProperties.PrincipleAxes.DirY.Z;
                                        double V7 = db.MassProperties.PrincipleAxes.DirZ.X;
                                        double V8 = db.MassProperties.PrincipleAxes.DirZ.Y;
                                        double V9 = db.MassProperties.PrincipleAxes.DirZ.Z;
                                        // Each value is rounded to 6 decimals so that copies
                                        // measured in the same way produce equal numbers.
                                        MomentParam.Add(Math.Round(Xm, 6));
                                        MomentParam.Add(Math.Round(Ym, 6));
                                        MomentParam.Add(Math.Round(Zm, 6));
                                        MomentParam.Add(Math.Round(V1, 6));
                                        MomentParam.Add(Math.Round(V2, 6));
                                        MomentParam.Add(Math.Round(V3, 6));
                                        MomentParam.Add(Math.Round(V4, 6));
                                        MomentParam.Add(Math.Round(V5, 6));
                                        MomentParam.Add(Math.Round(V6, 6));
                                        MomentParam.Add(Math.Round(V7, 6));
                                        MomentParam.Add(Math.Round(V8, 6));
                                        MomentParam.Add(Math.Round(V9, 6));
                                    }
                                    //Component
                                    if (mPlacement == mdPlacementCopy)
                                    {
                                        // Candidate counterpart of the branch above, built from v5
                                        // and v6 and the candidate's principal-axes origin, for a
                                        // candidate master with an identity placement.
                                        Point pointXm = ((IHasMassProperties)bdList).MassProperties.PrincipleAxes.Origin;
                                        //X Moment
                                        axisCopy = Frame.Create(pointXm, v5, v6);
                                        Matrix mapiCopy = Matrix.CreateMapping(axisCopy).Inverse;
                                        Body bdyCopy = bdList.Master.Shape.Copy();
                                        DesignBody dbCopy = DesignBody.Create(App, "copyref draw direct", bdyCopy);
                                        designBody1.Add(dbCopy);
                                        dbCopy.Transform(mapiCopy);
                                        Line lineXM = Line.Create(Point.Origin, Frame.World.DirX);
                                        Line lineYm = Line.Create(Point.Origin, Frame.World.DirY);
                                        Line lineZm = Line.Create(Point.Origin, Frame.World.DirZ);
                                        XmCopy = dbCopy.MassProperties.GetMoment(lineXM);
                                        YmCopy = dbCopy.MassProperties.GetMoment(lineYm);
                                        ZmCopy = dbCopy.MassProperties.GetMoment(lineZm);
                                        double V1 = dbCopy.MassProperties.PrincipleAxes.DirX.X;
                                        double V2 = dbCopy.MassProperties.PrincipleAxes.DirX.Y;
                                        double V3 = dbCopy.MassProperties.PrincipleAxes.DirX.Z;
                                        double V4 = dbCopy.MassProperties.PrincipleAxes.DirY.X;
                                        double V5 = dbCopy.MassProperties.PrincipleAxes.DirY.Y;
                                        double V6 = dbCopy.MassProperties.PrincipleAxes.DirY.Z;
                                        double V7 = dbCopy.MassProperties.PrincipleAxes.DirZ.X;
                                        double V8 = dbCopy.MassProperties.PrincipleAxes.DirZ.Y;
                                        double V9 = dbCopy.MassProperties.PrincipleAxes.DirZ.Z;
                                        MomentParamCopy.Add(Math.Round(XmCopy, 6));
                                        MomentParamCopy.Add(Math.Round(YmCopy, 6));
                                        MomentParamCopy.Add(Math.Round(ZmCopy, 6));
                                        MomentParamCopy.Add(Math.Round(V1, 6));
                                        MomentParamCopy.Add(Math.Round(V2, 6));
                                        MomentParamCopy.Add(Math.Round(V3, 6));
                                        MomentParamCopy.Add(Math.Round(V4, 6));
                                        MomentParamCopy.Add(Math.Round(V5, 6));
                                        MomentParamCopy.Add(Math.Round(V6, 6));
                                        MomentParamCopy.Add(Math.Round(V7, 6));
                                        MomentParamCopy.Add(Math.Round(V8, 6));
                                        MomentParamCopy.Add(Math.Round(V9, 6));
                                    }
                                    //position a symetrie
                                    if (mPlacement != mdPlacement)
                                    {
                                        // Branch for a reference component master with a
                                        // non-identity placement; exactly one of this branch and
                                        // the identity branch runs, so MomentParam always receives
                                        // 12 values when no check skips the candidate.
                                        samePlacement = false;
                                        Point pointA = ((IHasMassProperties)dbList).MassProperties.PrincipleAxes.Origin;
                                        Direction direct = Direction.Create(v3.X, v3.Y, v3.Z);
                                        Direction direct1 = Direction.Create(v4.X, v4.Y, v4.Z);
                                        axis = Frame.Create(pointA, direct, direct1);
                                        Matrix mapi = Matrix.CreateMapping(axis).Inverse;
                                        Body bdy = dbList.Master.Shape.Copy();
                                        DesignBody db = DesignBody.Create(App, "copy draw placement", bdy);
                                        designBody1.Add(db);
                                        // The component placement is applied to the copied master
                                        // shape before the frame mapping; changing this order
                                        // would measure a body in a different position.
                                        db.Transform(mdPlacement);
                                        db.Transform(mapi);
                                        Line lineX = Line.Create(Point.Origin, Frame.World.DirX);
                                        Line lineY = Line.Create(Point.Origin, Frame.World.DirY);
                                        Line lineZ = Line.Create(Point.Origin, Frame.World.DirZ);
                                        Xm = db.MassProperties.GetMoment(lineX);
                                        Ym = db.MassProperties.GetMoment(lineY);
                                        Zm = db.MassProperties.GetMoment(lineZ);
                                        double V1 = db.MassProperties.PrincipleAxes.DirX.X;
                                        double V2 = db.MassProperties.PrincipleAxes.DirX.Y;
                                        double V3 = db.MassProperties.PrincipleAxes.DirX.Z;
                                        double V4 = db.MassProperties.PrincipleAxes.DirY.X;
                                        double V5 = db.MassProperties.PrincipleAxes.DirY.Y;
                                        double V6 = db.MassProperties.PrincipleAxes.DirY.Z;
                                        double V7 = db.MassProperties.PrincipleAxes.DirZ.X;
                                        double V8 = db.MassProperties.PrincipleAxes.DirZ.Y;
                                        double V9 = db.MassProperties.PrincipleAxes.DirZ.Z;
                                        MomentParam.Add(Math.Round(Xm, 6));
                                        MomentParam.Add(Math.Round(Ym, 6));
                                        MomentParam.Add(Math.Round(Zm, 6));
                                        MomentParam.Add(Math.Round(V1, 6));
                                        MomentParam.Add(Math.Round(V2, 6));
                                        MomentParam.Add(Math.Round(V3, 6));
                                        MomentParam.Add(Math.Round(V4, 6));
                                        MomentParam.Add(Math.Round(V5, 6));
                                        MomentParam.Add(Math.Round(V6, 6));
                                        MomentParam.Add(Math.Round(V7, 6));
                                        MomentParam.Add(Math.Round(V8, 6));
                                        MomentParam.Add(Math.Round(V9, 6));
                                    }
                                    //positon a symetrie component
                                    if (mPlacement != mdPlacementCopy)
                                    {
                                        // Candidate branch for a master with a non-identity
                                        // placement, which fills MomentParamCopy in the same
                                        // 12-value layout.
                                        samePlacementCopy = false;
                                        Point pointAm = ((IHasMassProperties)bdList).MassProperties.PrincipleAxes.Origin;
                                        Direction directm = Direction.Create(v5.X, v5.Y, v5.Z);
                                        Direction direct1m = Direction.Create(v6.X, v6.Y, v6.Z);
                                        Line lineI = Line.Create(pointAm, directm);
                                        Line lineI1 = Line.Create(pointAm, direct1m);
                                        ITrimmedCurve v1a = CurveSegment.Create(lineI, Interval.Create(0, 0.5));
                                        ITrimmedCurve v2a = CurveSegment.Create(lineI1, Interval.Create(0, 0.5));
                                        if (!directm.IsPerpendicular(direct1m))
                                        {
                                            MessageBox.Show("pas perpendiculaire");
                                            continue;
                                        }
                                        // Candidate frame from its principal-axes origin and the
                                        // perpendicular pair v5, v6 checked just above.
                                        axisCopy = Frame.Create(pointAm, directm, direct1m);
                                        Matrix extMatrix = Matrix.CreateMapping(axisCopy).Inverse;
                                        Matrix extMatrix1 = Matrix.CreateMapping(axis).Inverse;
                                        Body bdyCopy = bdList.Master.Shape.Copy();
                                        DesignBody dbCopy = DesignBody.Create(App, "copyref placement", bdyCopy);
                                        designBody1.Add(dbCopy);
                                        // As for the reference, the placement is applied first and
                                        // the frame mapping second.
                                        dbCopy.Transform(mdPlacementCopy);
                                        dbCopy.Transform(extMatrix);
                                        Line lineXm = Line.Create(Point.Origin, Frame.World.DirX);
                                        Line lineYm = Line.Create(Point.Origin, Frame.World.DirY);
                                        Line lineZm = Line.Create(Point.Origin, Frame.World.DirZ);
                                        XmCopy = dbCopy.MassProperties.GetMoment(lineXm);
                                        YmCopy = dbCopy.MassProperties.GetMoment(lineYm);
                                        ZmCopy = dbCopy.MassProperties.GetMoment(lineZm);
                                        double V1 = dbCopy.MassProperties.PrincipleAxes.DirX.X;
                                        double V2 = dbCopy.MassProperties.PrincipleAxes.DirX.Y;
                                        double V3 = dbCopy.MassProperties.PrincipleAxes.DirX.Z;
                                        double V4 = dbCopy.MassProperties.PrincipleAxes.DirY.X;
                                        double V5 = dbCopy.MassProperties.PrincipleAxes.DirY.Y;
                                        double V6 = dbCopy.MassProperties.PrincipleAxes.DirY.Z;
                                        double V7 = dbCopy.MassProperties.PrincipleAxes.DirZ.X;
                                        double V8 = dbCopy.MassProperties.PrincipleAxes.DirZ.Y;
                                        double V9 = dbCopy.MassProperties.PrincipleAxes.DirZ.Z;
                                        MomentParamCopy.Add(Math.Round(XmCopy, 6));
                                        MomentParamCopy.Add(Math.Round(YmCopy, 6));
                                        MomentParamCopy.Add(Math.Round(ZmCopy, 6));
                                        MomentParamCopy.Add(Math.Round(V1, 6));
                                        MomentParamCopy.Add(Math.Round(V2, 6));
                                        MomentParamCopy.Add(Math.Round(V3, 6));
                                        MomentParamCopy.Add(Math.Round(V4, 6));
                                        MomentParamCopy.Add(Math.Round(V5, 6));
                                        MomentParamCopy.Add(Math.Round(V6, 6));
                                        MomentParamCopy.Add(Math.Round(V7, 6));
                                        MomentParamCopy.Add(Math.Round(V8, 6));
                                        MomentParamCopy.Add(Math.Round(V9, 6));


                                    }

                                    //compare moment

                                    MomentParam.Sort();
                                    // Both lists are sorted, and the set comparison below also
                                    // ignores order and repeated values.
                                    MomentParamCopy.Sort();
                                    HashSet<double> hset2 = new HashSet<double>(MomentParam);
                                    // True when both bodies give the same distinct rounded moment
                                    // and axis values.
                                    bool b1 = hset2.SetEquals(MomentParamCopy);

                                    // A confirmed match is claimed for this reference: its
                                    // component is marked, flagged and counted.
                                    if (b1 == true)
                                    {
                                        // The matched component later gets the reference's final
                                        // Qty, and marking its master "done" stops it from being a
                                        // reference or a match again in this run.
                                        delcomponents.Add(componentz);
                                        designBodyDone.Add(dbList);
                                        iD++;
                                        CustomPartProperty.Create(componentz.Content.Master, "done", "ok");
                                        // "Occ" is set to "True", updating an existing property or
                                        // creating a missing one.
                                        if (componentz.Content.Master.CustomProperties.ContainsKey("Occ"))
                                        {
                                            componentz.Content.Master.CustomProperties["Occ"].Value = "True";
                                        }
                                        else
                                        {
                                            CustomPartProperty.Create(componentz.Content.Master, "Occ", "True");
                                        }
                                        // Matches are renamed with the count at the moment they
                                        // are found, e.g. with two matches the first becomes qty2
                                        // and the second qty3, while the reference gets the final
                                        // value, here qty3.
                                        if (Properties.Settings.Default.CB_qty_nameText.Equals(true))
                                        {
                                            componentz.Master.Name = "qty" + iD.ToString();
                                        }
                                    }
                                }
                                else
                                {
                                    // Moment option off: a signature match alone marks, flags,
                                    // counts and optionally renames the candidate in the same way
                                    // as the confirmed branch above.
                                    delcomponents.Add(componentz);
                                    designBodyDone.Add(dbList);
                                    iD++;
                                    CustomPartProperty.Create(componentz.Content.Master, "done", "ok");
                                    if (componentz.Content.Master.CustomProperties.ContainsKey("Occ"))
                                    {
                                        componentz.Content.Master.CustomProperties["Occ"].Value = "True";
                                    }
                                    else
                                    {
                                        CustomPartProperty.Create(componentz.Content.Master, "Occ", "True");
                                    }
                                    if (Properties.Settings.Default.CB_qty_nameText.Equals(true))
                                    {
                                        componentz.Master.Name = "qty" + iD.ToString();
                                    }
                                }
                            }
                        }
                    }

                    // After all candidates are scanned, the reference's master gets Qty = iD, e.g.
                    // 3 for a reference with two matches, updated if present and created
                    // otherwise.
                    if (componentzz.Content.Master.CustomProperties.ContainsKey("Qty"))
                    {
                        componentzz.Content.Master.CustomProperties["Qty"].Value = iD;
                        if (Properties.Settings.Default.CB_qty_nameText.Equals(true))
                        {
                            componentzz.Master.Name = "qty" + iD.ToString();
                        }
                    }
                    else
                    {
                        CustomPartProperty.Create(componentzz.Content.Master, "Qty", iD);
                        if (Properties.Settings.Default.CB_qty_nameText.Equals(true))
                        {
                            componentzz.Master.Name = "qty" + iD.ToString();
                        }
                    }
                    // Each component matched in this pass gets the same final Qty as the
                    // reference, so every member of the group shows the group size.
                    foreach (IComponent com in delcomponents)
                    {
                        if (com.Content.Master.CustomProperties.ContainsKey("Qty"))
                        {
                            com.Content.Master.CustomProperties["Qty"].Value = iD;
                        }
                        else
                        {
                            CustomPartProperty.Create(com.Content.Master, "Qty", iD);
                        }
                    }
                }
            }

                foreach (IComponent com in AlreadyExistencePart)
                {
                com.Delete();
                }

                // With the moment option on, the temporary measuring copies created directly on
                // the main part are deleted. Bodies inside components are not
                // touched.
                if (Properties.Settings.Default.CB_analyse_qtyText.Equals(true))
                {
                // Every temporary copy made during moment measurement was collected in
                // designBody1, which is the list removed here.
                ICollection<DesignBody> designBody_ = designBody1;
                foreach (IDesignBody db in designBody_)
                {
                    db.Delete();
                }
                }

                // The colour script from the same folder runs last, after all Qty, Occ and done
                // properties have been written.
                PythonRunner.RunPythonFile(Path.Combine(path, "RandomColor.scscript"));


        }

        }
}
