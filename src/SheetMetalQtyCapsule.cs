/*
 * Counts repeated sheet-metal and tube parts in the active document and writes the count into each
 * part's custom properties, behind a command button that is enabled only when a license or trial
 * check returns zero. When run, the command first deletes the "done" marker from every descendant
 * component. If the main part has loose bodies but no components, it runs a script and reads the
 * component list again. Each tube or sheet body then serves in turn as a reference and is compared
 * with later bodies on the same layer: first by volume rounded to a set number of decimals, then,
 * if the analysis setting is on, by inertia moments and principal-axis components. Matched
 * components are marked "done" so they are not used as references later, and the shared count is
 * written to the reference and to its matches under "Qty". Temporary measuring bodies are deleted
 * after each reference body.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Drawing;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Examples.Properties;
using Cryptlex;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule for the quantity command. OnUpdate decides whether the button is enabled,
    /// and OnExecute runs the static counting routine on the active window.
    /// </summary>
    class SheetMetalQtyCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier under which the capsule registers its command. It is passed to the base
        /// constructor together with the button text, image and hint.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.SheetMetalQty";

        /// <summary>
        /// Passes the command name, the button text "Qty5", the Qty5 image resource and the hint
        /// text to CommandCapsule. There is no other setup.
        /// </summary>
        public SheetMetalQtyCapsule()
            : base(CommandName,
            "Qty5",
            Resources.Qty5,
            "SheetMetalQty")
        {
        }

        /// <summary>
        /// Runs whenever the host refreshes the command state, so the license calls below repeat on
        /// each refresh, not once.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // The command starts disabled, so any path that does not reach the enabling line,
            // including a thrown LexActivatorException, leaves it disabled.
            command.IsEnabled = false;
            try
            {
                {
                    // Product data and product id are set on every update, before the two
                    // genuineness queries that follow.
                    LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                    LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);

                    int isLicenseGenuine = LexActivator.IsLicenseGenuine();
                    int isTrialGenuine = LexActivator.IsTrialGenuine();
                    // A zero result from either the license check or the trial check enables the
                    // command. Both calls always run, even when the first one already returns
                    // zero.
                    if (isLicenseGenuine == 0 || isTrialGenuine == 0)
                    {
                        command.IsEnabled = true;
                    }
                }
            }
            catch (LexActivatorException)
            {
            }
        }

        /// <summary>
        /// Does nothing when there is no active window. Otherwise it runs the whole counting pass
        /// synchronously on that window's document.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (Window.ActiveWindow == null)
                return;
            SheetMetalQty();
        }

        /// <summary>
        /// Reads its options from application settings and works on the active window's document.
        /// It has no parameters and no return value; all results are written as custom part
        /// properties, component names and the window selection.
        /// </summary>
        static void SheetMetalQty()
        {
            Window window = Window.ActiveWindow;
            // The folder built here and on the next lines holds the script files that are run when
            // the document has no components.
            string targetFolder5 = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
            String toolname = "SheetWorks_v25r1";
            string targetFolder6 = targetFolder5 + toolname + @"\zh-Hans\";
            // k is the number of decimal places used when volumes are rounded for comparison.
            // int.Parse throws on a setting that is not an integer, and Math.Round rejects a digit
            // count outside 0 to 15.
            int k = int.Parse(SpaceClaim.Api.V22.Examples.Properties.Settings.Default.txtBoxVolume);
            var document = Window.ActiveWindow.Document;
            var mainPart = document.MainPart;
            var subassemblies = mainPart.Components;
            ICollection<DesignBody> bodies = mainPart.Bodies;


            // Clears the "done" marker on every descendant component's master, so a new run
            // recounts every part and does not skip components marked by an earlier run.
            if (subassemblies.Count != 0)
            {


                foreach (var item in mainPart.GetDescendants<IComponent>())
                {
                    string partname = item.Content.Master.Name;
                    if (item.Content.Master.CustomProperties.ContainsKey("done"))
                    {
                        item.Content.Master.CustomProperties["done"].Delete();
                    }
                }

            }

            // When the main part holds bodies directly but has no components, the script is run to
            // fill the component list before counting. The component list is then read again.
            if (bodies.Count != 0)
            {
                if (subassemblies.Count == 0)
                {
                    string PyScriptPath = Path.Combine(targetFolder6, "CreateStructure.scscript");
                    PythonRunner.RunPythonFile(PyScriptPath);
                    subassemblies = mainPart.Components;
                }
            }

            {
                // Initialize a list to hold all design bodies
                List<DesignBody> bodiesnouse = new List<DesignBody>();
                // ic, bodiesnouse and several other locals declared here are set up but take no
                // part in the result.
                List<IComponent> ic = new List<IComponent>();
                // allBodies is enumerated by the outer loop, and allbodies is a list of the same
                // bodies from which the candidate set of each reference body is drawn.
                var allBodies = mainPart.GetDescendants<IDesignBody>();
                var allbodies = allBodies.ToList();
                // IDbodies collects the bodies already used as references. Removing them from
                // allbodies keeps a body from being compared again with an earlier reference.
                var IDbodies = new List<IDesignBody>();
                // IChandle holds the components matched to the current reference body. It is
                // cleared for each reference, and the Qty write-back loop goes over it.
                List<IComponent> IChandle = new List<IComponent>();
                List<IDocObject> ido = new List<IDocObject>();
                // ivhandle is the component that owns the current candidate body. It is shared
                // across the candidate loop and read by the match and analysis steps.
                IComponent ivhandle = null;
                // Snapshot of the bodies that sit directly in the main part at this point, after
                // any script run. The cleanup step keeps these and deletes every other main-part
                // body.
                var userbodies = mainPart.Bodies.ToList();
                
                // Each body in the tree becomes a reference in turn. Bodies whose component
                // already carries done = "ok" are skipped, because an earlier reference has
                // claimed them.
                foreach (var ibody in allBodies)
                {
                    // qty counts the reference itself, so it starts at 1 and rises by one for each
                    // matching candidate. goon becomes true once any candidate has the same
                    // rounded volume.
                    int qty = 1;
                    bool goon = false;
                    var acomponent1 = ibody.GetAncestor<IComponent>();
                    // Bodies that sit directly in the main part, with no owning component, are
                    // never counted. This includes the temporary copies made during analysis.
                    if (acomponent1 == null)
                    {
                        continue;
                    }
                    // With the tube option turned off, bodies on the "tube" layer are left out
                    // both as references and, through the layer check below, as candidates.
                    if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_tube_qtyText.Equals(false))
                    {
                        if (ibody.Master.Layer.Name.ToString() == "tube")
                        {
                            continue;
                        }
                    }


                    // Only bodies on the "tube" or "sheet" layers are counted. Every other layer
                    // goes to the else branch and continues with the next body, without any Qty
                    // write.
                    if (ibody.Master.Layer.Name.ToString() == "tube" || ibody.Master.Layer.Name.ToString() == "sheet" || ibody.Master.Layer.Name.ToString() == "sheet")
                    {
                        // A component with done = "ok" was already counted, as a match or as a
                        // reference. Without a "done" key the key is created as "ok", so later
                        // candidates from this component are skipped. A "done" key with another
                        // value lets the body through unchanged.
                        if (acomponent1.Content.Master.CustomProperties.ContainsKey("done"))
                        {
                            if (acomponent1.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                            {
                                continue;
                            }
                            else { }
                        }
                        else
                        {
                            CustomPartProperty.Create(acomponent1.Content.Master, "done", "ok");
                        }

                        IDbodies.Add(ibody);
                        ICollection<IDesignFace> iibodyfacescollection = null;
                        ICollection<IDesignEdge> iibodyedgescollection = null;
                        List<double> vols = new List<double>();
                        double lengthes = 0.0;
                        double volsou = 0.0;
                        double volsin = 0.0;
                        ido.Add(ibody);
                        {
                            {
                                {
                                    {
                                        volsou = ibody.Shape.Volume;
                                    }
                                }
                            }
                        }

                        vols.Clear();
                        // vols holds just one value: the reference volume rounded to k decimals.
                        // For example, with k = 3 a volume of 1234.56789 is stored as 1234.568.
                        vols.Add(Math.Round(volsou, k));

                        // Candidates are all bodies not yet used as references. They are narrowed
                        // below by layer, by having a component, and by that component not being
                        // done.
                        var nobody = allbodies.Except(IDbodies);
                        // Cleared per reference, so the Qty write-back only reaches components
                        // matched to this reference body.
                        IChandle.Clear();
                        foreach (var nobodyi in nobody)
                        {
                            ivhandle = nobodyi.GetAncestor<IComponent>(); {
                                {
                                    {
                                        {
                                            {
                                                // Only bodies on the same layer as the reference can
                                                // match: tube with tube, sheet with sheet.
                                                if (ibody.Master.Layer.Name.ToString() != nobodyi.Master.Layer.Name.ToString())
                                                {
                                                    continue;
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                            if (ivhandle == null)
                            {
                                continue;
                            }
                            // A candidate whose component is already marked done = "ok" belongs to
                            // a group that was counted before, or to the reference's own
                            // component, so it is passed over.
                            if (ivhandle.Content.Master.CustomProperties.ContainsKey("done"))
                            {
                                if (ivhandle.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                                {
                                    continue;
                                }
                                else { }
                            }
                            else
                            {
                            }



                            {
                                // The reference and the candidate are selected together in the
                                // active window for each comparison. The selection is cleared when
                                // the pass ends.
                                ido.Clear();
                                ido.Add(ibody);
                                ido.Add(nobodyi);
                                Window.ActiveWindow.ActiveContext.Selection = ido;

                                {
                                    {
                                        {
                                            {
                                                double lengthesin = 0.0;
                                                double averlengthes = 0.0;
                                                double volsin2 = 0.0;
                                                // The candidate volume is rounded the same way as
                                                // the reference volume. Comparing two single-value
                                                // sets means the rounded values must be equal. With
                                                // k = 3, 1234.56789 and 1234.5681 both become
                                                // 1234.568 and match, while 1234.5674 becomes
                                                // 1234.567 and does not.
                                                volsin2 = nobodyi.Shape.Volume;
                                                List<double> vols2 = new List<double>();
                                                vols2.Clear();
                                                vols2.Add(Math.Round(volsin2, k));
                                                HashSet<double> vols1Set = new HashSet<double>(vols);
                                                Boolean resultvol = vols1Set.SetEquals(vols2);
                                                if (resultvol == true)
                                                {
                                                    // goon records that at least one candidate matched
                                                    // on volume. If the analysis option is off, the volume
                                                    // match alone makes the candidate a duplicate.
                                                    goon = true;
                                                    // With the analysis option on, a finer check compares the inertia moments and
                                                    // principal axis directions of both bodies, each
                                                    // measured in a frame built from the body's own
                                                    // geometry. This separates parts that have equal
                                                    // volume but different shapes.
                                                    {

                                                        // Finds the reference body's longest edge and
                                                        // largest face. The comparison is strict, so the
                                                        // first one found wins a tie. The longest edge gives
                                                        // the second axis of the measuring frame, and the
                                                        // largest face gives the first.
                                                        var edgescollection = ibody.Edges;

                                                        double maxLength = 0.0;
                                                        IDesignEdge edge = null;
                                                        foreach (IDesignEdge iedge in edgescollection)
                                                        {
                                                            double Length = iedge.Shape.Length;
                                                            if (Length > maxLength)
                                                            {
                                                                maxLength = Length;
                                                                edge = iedge;
                                                            }
                                                        }
                                                        var facescollection = ibody.Faces;

                                                        double maxArea = 0.0;
                                                        IDesignFace face = null;
                                                        foreach (IDesignFace iface in facescollection)
                                                        {
                                                            double Area = iface.Shape.Area;
                                                            if (Area > maxArea)
                                                            {
                                                                maxArea = Area;
                                                                face = iface;
                                                            }
                                                        }

                                                        // The same longest-edge and largest-face scan is run
                                                        // on the candidate. The candidate values used for
                                                        // its frame come from the later scan inside the
                                                        // analysis block.
                                                        var innerdgescollection = nobodyi.Edges;
                                                        var edgesc = new List<IDocObject>();
                                                        double maxinnerLength = 0.0;
                                                        IDesignEdge innedge = null;
                                                        foreach (IDesignEdge iedge in innerdgescollection)
                                                        {
                                                            double innenLength = iedge.Master.Shape.Length;
                                                            if (innenLength > maxinnerLength)
                                                            {
                                                                maxinnerLength = innenLength;
                                                                innedge = iedge;
                                                            }
                                                        }
                                                        var innerfacescollection = nobodyi.Faces;
                                                        double maxinnerArea = 0.0;
                                                        IDesignFace innface = null;
                                                        foreach (IDesignFace iface in innerfacescollection)
                                                        {
                                                            double innenArea = iface.Shape.Area;
                                                            if (innenArea > maxinnerArea)
                                                            {
                                                                maxinnerArea = innenArea;
                                                                innface = iface;
                                                            }
                                                        }

                                                        // whole and wholein collect twelve measured values
                                                        // each, for reference and candidate. With the
                                                        // analysis option off both stay empty, so the
                                                        // comparison below passes on the volume match alone.
                                                        List<double> whole = new List<double>();
                                                        List<double> wholein = new List<double>();
                                                        Boolean paraline = true;
                                                        Boolean paralline = true;
                                                        Frame fracopy = Frame.World;
                                                        Frame frainvacopy = Frame.World;
                                                        double momcopy = 0.0;
                                                        double momcopy1 = 0.0;
                                                        double momcopy2 = 0.0;
                                                        double mominvcopy = 0.0;
                                                        double mominvcopy1 = 0.0;
                                                        double mominvcopy2 = 0.0;
                                                        // The identity matrix is used to tell whether a
                                                        // component's placement moves its master at all.
                                                        // This choice decides which of the two measuring
                                                        // branches runs.
                                                        Matrix theMapping = Matrix.Identity;

                                                        Matrix matrixcopy = acomponent1.Master.Placement;
                                                        Matrix matrixcopy1 = acomponent1.Master.Placement.Inverse;

                                                        Matrix matrixinvcopy = ivhandle.Master.Placement;
                                                        Matrix matrixinvcopy1 = ivhandle.Master.Placement.Inverse;
                                                        // Default frame directions. If the largest face is
                                                        // not planar, the frame is built from world X and Y
                                                        // instead of from the part's own geometry.
                                                        Direction directionX1 = Direction.DirX;
                                                        Direction directionY1 = Direction.DirY;
                                                        Direction directionX2 = Direction.DirX;
                                                        Direction directionY2 = Direction.DirY;

                                                        Direction directionX3 = Direction.DirX;
                                                        Direction directionY3 = Direction.DirY;
                                                        {
                                                            {
                                                                if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_analyse_qtyText.Equals(true))
                                                                {
                                                                foreach (IDesignEdge iedge in edgescollection)
                                                                {
                                                                    double Length = iedge.Shape.Length;
                                                                    if (Length > maxLength)
                                                                    {
                                                                        maxLength = Length;
                                                                        edge = iedge;
                                                                    }
                                                                }
                                                                // Geometry type is found by comparing the type name
                                                                // as a string. For a planar largest face, the face
                                                                // normal at parameter (0,0) becomes the frame's X
                                                                // direction.
                                                                if (face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                                                                {
                                                                    {
                                                                        if (face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                                                                        {

                                                                            var evaluation = face.Shape.Geometry.Evaluate(PointUV.Create(0,
                                                                                0));
                                                                            Point point = evaluation.Point;
                                                                            directionX2 = evaluation.Normal.UnitVector.Direction;
                                                                            // A straight longest edge gives the frame's Y
                                                                            // direction. For any other edge, an arbitrary
                                                                            // direction perpendicular to the face normal is
                                                                            // used.
                                                                            if (edge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                                                            {
                                                                                directionY2 = edge.Shape.GetGeometry<Line>().Direction;
                                                                            }
                                                                            if (edge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                                                            {
                                                                                directionY2 = directionX2.ArbitraryPerpendicular;
                                                                            }
                                                                        }

                                                                    }

                                                                }
                                                                //分析nobodyi的纵切向量2

                                                                var innerfacescollection1 = nobodyi.Faces;
                                                                // The candidate's largest face and longest edge are
                                                                // found again here, in the same way, to build the
                                                                // candidate's frame with the same rules as the
                                                                // reference frame.
                                                                var oguzboby = new List<IDocObject>();
                                                                var numfaces = innerfacescollection1.Count;
                                                                double maxinnerArea1 = 0.0;
                                                                IDesignFace innface1 = null;
                                                                foreach (IDesignFace iface in innerfacescollection1)
                                                                {
                                                                    double innenArea = iface.Shape.Area;
                                                                    if (innenArea > maxinnerArea1)
                                                                    {
                                                                        maxinnerArea1 = innenArea;
                                                                        innface1 = iface;
                                                                    }
                                                                }

                                                                var innedgescollection1 = nobodyi.Edges;
                                                                double maxinnerLength1 = 0.0;
                                                                IDesignEdge innedge1 = null;
                                                                foreach (IDesignEdge iedge in innedgescollection1)
                                                                {
                                                                    double innenLength = iedge.Shape.Length;
                                                                    if (innenLength > maxinnerLength1)
                                                                    {
                                                                        maxinnerLength1 = innenLength;
                                                                        innedge1 = iedge;
                                                                    }
                                                                }

                                                                // Candidate frame directions: the normal of its
                                                                // largest face if that face is planar, and its
                                                                // longest straight edge, or an arbitrary
                                                                // perpendicular when that edge is not straight.
                                                                if (innface1.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                                                                {
                                                                    {
                                                                        if (innface1.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Plane")
                                                                        {

                                                                            var evaluation = innface1.Shape.Geometry.Evaluate(PointUV.Create(0,
                                                                                0));
                                                                            Point point = evaluation.Point;
                                                                            directionX3 = evaluation.Normal.UnitVector.Direction;
                                                                            if (innedge1.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                                                            {
                                                                                directionY3 = innedge1.Shape.GetGeometry<Line>().Direction;
                                                                            }
                                                                            if (innedge1.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                                                            {
                                                                                directionY3 = directionX3.ArbitraryPerpendicular;
                                                                            }
                                                                        }
                                                                    }
                                                                }

                                                                // The reference component's placement is identity,
                                                                // so a copy of the master shape already matches the
                                                                // occurrence and only needs moving into the frame.
                                                                if (matrixcopy == theMapping)
                                                                {

                                                                    {
                                                                        var point = ibody.MassProperties.PrincipleAxes.Origin;
                                                                        // A straight longest edge that does not lie at right
                                                                        // angles to the face normal cannot form a frame. The
                                                                        // candidate is then skipped entirely, including the
                                                                        // Qty write-back after the analysis.
                                                                        if (directionX2.IsPerpendicular(directionY2) == false)
                                                                        {
                                                                            continue;
                                                                        }
                                                                        // The frame sits at the principal-axes origin of the
                                                                        // reference. The inverse of its mapping carries the
                                                                        // copy so that this frame falls on the world axes,
                                                                        // so moments about world X, Y and Z are moments
                                                                        // about the part's own axes.
                                                                        fracopy = Frame.Create(point, directionX2, directionY2);
                                                                        Matrix matrix = Matrix.CreateMapping(fracopy).Inverse;
                                                                        Body bodycopy = ibody.Master.Shape.Copy();
                                                                        // The temporary body is created in the main part so
                                                                        // it can be measured. Such temporary bodies are
                                                                        // deleted at the end of each reference iteration.
                                                                        DesignBody bodydesigncopy = DesignBody.Create(mainPart, "copy draw direct", bodycopy);
                                                                        bodydesigncopy.Transform(matrix);
                                                                        Line lineX1 = Line.Create(Point.Origin, (Frame.World).DirX);
                                                                        Line lineY1 = Line.Create(Point.Origin, (Frame.World).DirY);
                                                                        Line lineZ1 = Line.Create(Point.Origin, (Frame.World).DirZ);
                                                                        // Moments of inertia of the moved copy about the
                                                                        // three world axes through the origin. Equal shapes
                                                                        // in equal frames give equal moments wherever each
                                                                        // part sits in the assembly.
                                                                        momcopy = bodydesigncopy.MassProperties.GetMoment(lineX1);
                                                                        momcopy1 = bodydesigncopy.MassProperties.GetMoment(lineY1);
                                                                        momcopy2 = bodydesigncopy.MassProperties.GetMoment(lineZ1);
                                                                        // The components of the copy's principal axes are
                                                                        // stored as absolute values rounded to six decimals,
                                                                        // so an axis that points the other way gives the
                                                                        // same values. For example, (0, 0, -1) and (0, 0, 1)
                                                                        // both give 0, 0, 1.
                                                                        double principX11 = bodydesigncopy.MassProperties.PrincipleAxes.DirX.X;
                                                                        double principX12 = bodydesigncopy.MassProperties.PrincipleAxes.DirX.Y;
                                                                        double principX13 = bodydesigncopy.MassProperties.PrincipleAxes.DirX.Z;
                                                                        double principY11 = bodydesigncopy.MassProperties.PrincipleAxes.DirY.X;
                                                                        double principY12 = bodydesigncopy.MassProperties.PrincipleAxes.DirY.Y;
                                                                        double principY13 = bodydesigncopy.MassProperties.PrincipleAxes.DirY.Z;
                                                                        double principZ11 = bodydesigncopy.MassProperties.PrincipleAxes.DirZ.X;
                                                                        double principZ12 = bodydesigncopy.MassProperties.PrincipleAxes.DirZ.Y;
                                                                        double principZ13 = bodydesigncopy.MassProperties.PrincipleAxes.DirZ.Z;
                                                                        whole.Add(Math.Abs(Math.Round(momcopy, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(momcopy1, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(momcopy2, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principX11, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principX12, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principX13, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principY11, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principY12, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principY13, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principZ11, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principZ12, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principZ13, 6)));

                                                                    }
                                                                }
                                                                // The candidate's identity-placement branch has no
                                                                // perpendicular check of its own. It builds the
                                                                // candidate's frame and copy the same way and fills
                                                                // wholein with the matching twelve values.
                                                                if (matrixinvcopy == theMapping)
                                                                {
                                                                    {
                                                                        var point = nobodyi.MassProperties.PrincipleAxes.Origin;
                                                                        frainvacopy = Frame.Create(point, directionX3, directionY3);
                                                                        Matrix matrixinv = Matrix.CreateMapping(frainvacopy).Inverse;
                                                                        Body bodyinvcopy = nobodyi.Master.Shape.Copy();
                                                                        DesignBody bodyinvdesigncopy = DesignBody.Create(mainPart, "copyref draw direct", bodyinvcopy);
                                                                        bodyinvdesigncopy.Transform(matrixinv);
                                                                        Line lineX = Line.Create(Point.Origin, (Frame.World).DirX);
                                                                        Line lineY = Line.Create(Point.Origin, (Frame.World).DirY);
                                                                        Line lineZ = Line.Create(Point.Origin, (Frame.World).DirZ);
                                                                        mominvcopy = bodyinvdesigncopy.MassProperties.GetMoment(lineX);
                                                                        mominvcopy1 = bodyinvdesigncopy.MassProperties.GetMoment(lineY);
                                                                        mominvcopy2 = bodyinvdesigncopy.MassProperties.GetMoment(lineZ);
                                                                        double principX1 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirX.X;
                                                                        double principX2 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirX.Y;
                                                                        double principX3 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirX.Z;
                                                                        double principY1 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirY.X;
                                                                        double principY2 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirY.Y;
                                                                        double principY3 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirY.Z;
                                                                        double principZ1 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirZ.X;
                                                                        double principZ2 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirZ.Y;
                                                                        double principZ3 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirZ.Z;
                                                                        wholein.Add(Math.Abs(Math.Round(mominvcopy, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(mominvcopy1, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(mominvcopy2, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principX1, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principX2, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principX3, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principY1, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principY2, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principY3, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principZ1, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principZ2, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principZ3, 6)));
                                                                    }
                                                                }
                                                                // For a component with a non-identity placement, the
                                                                // copy first gets that placement and then the
                                                                // inverse frame mapping, so it is measured as
                                                                // positioned in the assembly rather than in master
                                                                // coordinates.
                                                                if (matrixcopy != theMapping)
                                                                {
                                                                    {
                                                                        paraline = false;
                                                                        var point = ibody.MassProperties.PrincipleAxes.Origin;
                                                                        var diru1 = Direction.Create(directionX2.X, directionX2.Y, directionX2.Z);
                                                                        var dirv1 = Direction.Create(directionY2.X, directionY2.Y, directionY2.Z);

                                                                        fracopy = Frame.Create(point, diru1, dirv1);
                                                                        Matrix matrix = Matrix.CreateMapping(fracopy).Inverse;
                                                                        Body bodycopy = ibody.Master.Shape.Copy();
                                                                        DesignBody bodydesigncopy = DesignBody.Create(mainPart, "copy draw placement", bodycopy);
                                                                        bodydesigncopy.Transform(matrixcopy);
                                                                        bodydesigncopy.Transform(matrix);
                                                                        Line lineX1 = Line.Create(Point.Origin, (Frame.World).DirX);
                                                                        Line lineY1 = Line.Create(Point.Origin, (Frame.World).DirY);
                                                                        Line lineZ1 = Line.Create(Point.Origin, (Frame.World).DirZ);
                                                                        momcopy = bodydesigncopy.MassProperties.GetMoment(lineX1);
                                                                        momcopy1 = bodydesigncopy.MassProperties.GetMoment(lineY1);
                                                                        momcopy2 = bodydesigncopy.MassProperties.GetMoment(lineZ1);
                                                                        double principX11 = bodydesigncopy.MassProperties.PrincipleAxes.DirX.X;
                                                                        double principX12 = bodydesigncopy.MassProperties.PrincipleAxes.DirX.Y;
                                                                        double principX13 = bodydesigncopy.MassProperties.PrincipleAxes.DirX.Z;
                                                                        double principY11 = bodydesigncopy.MassProperties.PrincipleAxes.DirY.X;
                                                                        double principY12 = bodydesigncopy.MassProperties.PrincipleAxes.DirY.Y;
                                                                        double principY13 = bodydesigncopy.MassProperties.PrincipleAxes.DirY.Z;
                                                                        double principZ11 = bodydesigncopy.MassProperties.PrincipleAxes.DirZ.X;
                                                                        double principZ12 = bodydesigncopy.MassProperties.PrincipleAxes.DirZ.Y;
                                                                        double principZ13 = bodydesigncopy.MassProperties.PrincipleAxes.DirZ.Z;
                                                                        whole.Add(Math.Abs(Math.Round(momcopy, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(momcopy1, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(momcopy2, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principX11, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principX12, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principX13, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principY11, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principY12, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principY13, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principZ11, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principZ12, 6)));
                                                                        whole.Add(Math.Abs(Math.Round(principZ13, 6)));
                                                                    }
                                                                }
                                                                // For a candidate with a non-identity placement, the
                                                                // placement is applied before the frame move. A
                                                                // frame that fails the perpendicular check skips the
                                                                // candidate, including its Qty write-back.
                                                                if (matrixinvcopy != theMapping)
                                                                {
                                                                    {
                                                                        paralline = false;
                                                                        var point = nobodyi.MassProperties.PrincipleAxes.Origin;
                                                                        var diru1 = Direction.Create(directionX3.X, directionX3.Y, directionX3.Z);
                                                                        var dirv1 = Direction.Create(directionY3.X, directionY3.Y, directionY3.Z);
                                                                        Line yline = Line.Create(point, diru1); Line xline = Line.Create(point, dirv1);
                                                                        ITrimmedCurve tyline = CurveSegment.Create(yline, Interval.Create(0.0, 0.5));
                                                                        ITrimmedCurve txline = CurveSegment.Create(xline, Interval.Create(0.0, 0.5));
                                                                        if (diru1.IsPerpendicular(dirv1) == false)
                                                                        {
                                                                            continue;
                                                                        }
                                                                        frainvacopy = Frame.Create(point, diru1, dirv1);

                                                                        Matrix matrixinv = Matrix.CreateMapping(frainvacopy).Inverse;
                                                                        Matrix matrix = Matrix.CreateMapping(fracopy).Inverse;
                                                                        Body bodyinvcopy = nobodyi.Master.Shape.Copy();
                                                                        DesignBody bodyinvdesigncopy = DesignBody.Create(mainPart, "copyref placement", bodyinvcopy);
                                                                        bodyinvdesigncopy.Transform(matrixinvcopy);
                                                                        bodyinvdesigncopy.Transform(matrixinv);
                                                                        Line lineX = Line.Create(Point.Origin, (Frame.World).DirX);
                                                                        Line lineY = Line.Create(Point.Origin, (Frame.World).DirY);
                                                                        Line lineZ = Line.Create(Point.Origin, (Frame.World).DirZ);
                                                                        mominvcopy = bodyinvdesigncopy.MassProperties.GetMoment(lineX);
                                                                        mominvcopy1 = bodyinvdesigncopy.MassProperties.GetMoment(lineY);
                                                                        mominvcopy2 = bodyinvdesigncopy.MassProperties.GetMoment(lineZ);
                                                                        double principX1 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirX.X;
                                                                        double principX2 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirX.Y;
                                                                        double principX3 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirX.Z;
                                                                        double principY1 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirY.X;
                                                                        double principY2 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirY.Y;
                                                                        double principY3 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirY.Z;
                                                                        double principZ1 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirZ.X;
                                                                        double principZ2 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirZ.Y;
                                                                        double principZ3 = bodyinvdesigncopy.MassProperties.PrincipleAxes.DirZ.Z;
                                                                        wholein.Add(Math.Abs(Math.Round(mominvcopy, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(mominvcopy1, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(mominvcopy2, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principX1, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principX2, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principX3, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principY1, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principY2, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principY3, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principZ1, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principZ2, 6)));
                                                                        wholein.Add(Math.Abs(Math.Round(principZ3, 6)));
                                                                    }
                                                                }
                                                                }
                                                                // SetEquals compares only the distinct values,
                                                                // ignoring order and repeats. For example, {2.5,
                                                                // 2.5, 1} equals {2.5, 1, 1}. Two empty lists, which
                                                                // is the analysis-off case, are equal.
                                                                whole.Sort();
                                                                wholein.Sort();

                                                                HashSet<double> whole1Set = new HashSet<double>(whole);
                                                                Boolean result = whole1Set.SetEquals(wholein);
                                                                if (result == true)
                                                                {
                                                                    {
                                                                        // On a match, the candidate's component joins this
                                                                        // reference's group and the shared count rises. For
                                                                        // example, a reference with two matching candidates
                                                                        // ends with qty 3.
                                                                        IChandle.Add(ivhandle);
                                                                        IDbodies.Add(ibody);
                                                                        qty++;
                                                                        // Marking the candidate's component done = "ok"
                                                                        // keeps it from becoming a reference later and from
                                                                        // being compared again with this or a later
                                                                        // reference.
                                                                        CustomPartProperty.Create(ivhandle.Content.Master, "done", "ok");

                                                                        // Occ is set to "True" on every matched component,
                                                                        // updating the key if it exists and creating it if
                                                                        // not. The reference's own component never gets it
                                                                        // here.
                                                                        if (ivhandle.Content.Master.CustomProperties.ContainsKey("Occ"))
                                                                        {
                                                                            ivhandle.Content.Master.CustomProperties["Occ"].Value = "True";
                                                                        }
                                                                        else
                                                                        {
                                                                            CustomPartProperty.Create(ivhandle.Content.Master, "Occ", "True");
                                                                        }
                                                                        // With the naming option on, the matched component
                                                                        // is renamed "qty" plus the count so far. It may be
                                                                        // renamed again with the final count by the
                                                                        // write-back that follows.
                                                                        if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true))
                                                                        {
                                                                            ivhandle.Master.Name = "qty" + qty.ToString();
                                                                        }
                                                                    }
                                                                }
                                                            }
                                                        }

                                                    }

                                                }






                                            }
                                        }
                                    }
                                }
                            }
                            // Runs after each candidate that passes the filters, whether or not it
                            // matched, so Qty on the reference and its matches always holds the
                            // latest count. For example, with candidates B matching, C not
                            // matching and D matching: after B, A and B get 2; after C they keep
                            // 2; after D, A, B and D get 3.
                            if (acomponent1.Content.Master.CustomProperties.ContainsKey("Qty"))
                            {
                                acomponent1.Content.Master.CustomProperties["Qty"].Value = qty;
                                if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true))
                                {
                                    acomponent1.Master.Name = "qty" + qty.ToString();
                                }
                            }
                            else
                            {
                                CustomPartProperty.Create(acomponent1.Content.Master, "Qty", qty);
                                if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true))
                                {
                                    acomponent1.Master.Name = "qty" + qty.ToString();
                                }
                            }

                            // Brings every component matched so far for this reference up to the
                            // same count, creating the Qty key where it is missing and renaming
                            // the component when naming is on.
                            foreach (var iifa in IChandle)
                            {
                                if (iifa.Content.Master.CustomProperties.ContainsKey("Qty"))
                                {
                                    iifa.Content.Master.CustomProperties["Qty"].Value = qty;
                                    if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true))
                                    {
                                        iifa.Master.Name = "qty" + qty.ToString();
                                    }
                                }
                                else
                                {
                                    CustomPartProperty.Create(iifa.Content.Master, "Qty", qty);
                                    if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true))
                                    {
                                        iifa.Master.Name = "qty" + qty.ToString();
                                    }
                                }
                            }
                        }
                    }
                    else
                    {
                        // A body on any other layer is skipped here, so the Qty write-back and the
                        // cleanup step below do not run for it.
                        continue;
                    }

                    // goon is false when no candidate had the same rounded volume, including when
                    // there were no candidates at all. The reference then gets Qty 1, because the
                    // candidate loop may not have written one.
                    if (goon == false)
                    {
                        if (acomponent1.Content.Master.CustomProperties.ContainsKey("Qty"))
                        {
                            acomponent1.Content.Master.CustomProperties["Qty"].Value = qty;
                            if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true))
                            {
                                acomponent1.Master.Name = "qty" + qty.ToString();
                            }
                        }
                        else
                        {
                            CustomPartProperty.Create(acomponent1.Content.Master, "Qty", qty);
                            if (SpaceClaim.Api.V22.Examples.Properties.Settings.Default.CB_qty_nameText.Equals(true))
                            {
                                acomponent1.Master.Name = "qty" + qty.ToString();
                            }
                        }

                    }
                    {
                        {
                            {
                                {
                                    // Removes the temporary measurement copies created in the main
                                    // part. Bodies that sat directly in the main part before the loop
                                    // are kept, and this runs after every reference body.
                                    var allpartbodies = mainPart.Bodies;
                                    foreach (var allpartbody in allpartbodies)
                                    {
                                        if (!userbodies.Contains(allpartbody))
                                        {
                                            allpartbody.Delete();
                                        }
                                    }
                                }
                            }
                        }
                    }
                }


                {
                    // Clears the selection that the comparisons left on the last
                    // reference-candidate pair, so the pass ends with nothing selected.
                    ido.Clear();
                    Window.ActiveWindow.ActiveContext.Selection = ido;
                }
            }

        }

    }

}
