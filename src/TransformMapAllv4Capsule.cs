/*
 * Adds a SpaceClaim command that, when a LexActivator licence or trial check passes, scans the
 * bodies under the active document's main part for pairs with the same rounded volume and tries to
 * show they are one solid in two poses. Each body of a pair is moved to a common pose at the world
 * origin by inverting a frame built at its centre of mass, and the two copies are fused. A
 * manifold fuse counts as a match, either directly or after a quarter-turn rotation about X, Y or
 * Z. On a match the moving part's master is queued for deletion, and a new component of the fixed
 * part's template is placed by chaining the frame mappings, the rotation and the moving part's
 * placement. A "done" custom property on each part master is shared state that stops parts from
 * being handled twice. Unmatched parts are renamed and coloured, and a Python script runs at the
 * end.
 */
using System;
using System.Collections.Generic;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Direction = SpaceClaim.Api.V22.Geometry.Direction;
using System.Windows.Forms;
using System.Drawing;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Modeler.AutomaticRepair;
using Frame = SpaceClaim.Api.V22.Geometry.Frame;
using SpaceClaim.Api.V22.Geometry;
using Cryptlex;
using System.IO;
using System.Linq;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose enabled state depends on the licence check in OnUpdate and whose
    /// execution runs the whole matching pass in TransformMapAll.
    /// </summary>
    class TransformMapAllv4Capsule : CommandCapsule
    {
        /// <summary>
        /// Command identifier handed to the base capsule; the command is looked up by this string,
        /// so changing it detaches any UI entry that refers to the old value.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.TransformMapAllv4";

        /// <summary>
        /// Passes the command name, its display text, the TransformMap image and the hint text from
        /// the add-in resources to the base capsule.
        /// </summary>
        public TransformMapAllv4Capsule()
            : base(CommandName, Resources.TransformMapAllv4Text, Resources.TransformMap, Resources.TransformMapAllv4Hint) // icons from Resources.TransformMap
        { }
        /// <summary>
        /// Recomputes whether the command may run each time the host refreshes command state, so
        /// the licence check below runs repeatedly rather than once.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            // Starts disabled so that any path that does not reach the success branch, including
            // an exception, leaves the command unavailable.
            command.IsEnabled = false;
            // Product data and product id must be set before the genuineness checks, because those
            // checks are answered for the product configured here.
            try {
                LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                LexActivator.SetProductId("YOUR_PRODUCT_ID", LexActivator.PermissionFlags.LA_USER);
                // Both the full licence and the trial are queried so that either one returning
                // LA_OK is enough to enable the command.
                int a = LexActivator.IsLicenseGenuine();
                int b = LexActivator.IsTrialGenuine();
                // Any status other than LA_OK from both calls, such as an expired or unactivated
                // state, leaves IsEnabled false.
                if (a == LexStatusCodes.LA_OK || b == LexStatusCodes.LA_OK)
                {
                    command.IsEnabled = true;
                }
            } catch (LexActivatorException) {
            }
        }

        /// <summary>
        /// Runs the matching pass only when a window is open, because TransformMapAll reads the
        /// document and main part from Window.ActiveWindow without a null check of its own.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            if (Window.ActiveWindow == null)
                return;
            TransformMapAll();
        }

        /// <summary>
        /// Compares every pair of component bodies, replaces each matched moving part with a placed
        /// copy of the fixed part, deletes the replaced parts after all comparisons end and then
        /// runs a colouring script. The work is driven by nested loops over the same body list,
        /// with the "done" property deciding which bodies are still eligible.
        /// </summary>
        private static void TransformMapAll()
        {
 
                        // The document and main part are taken from the active window that
                        // OnExecute has already checked for null.
                        Document doc = Window.ActiveWindow.Document;
            Part part = doc.MainPart;
            // Decimal places used when rounding volumes. int.Parse throws on a non-numeric
            // setting, and Math.Round accepts only 0 to 15 digits, so a value outside that range
            // throws when the first volume is rounded.
            int dec = int.Parse(Settings.Default.txtBoxVolume);
            var win = Window.ActiveWindow;
            var scene = win.Scene.Root;
            var workingDirectory = "C:\\ProgramData\\SpaceClaim\\AddIns\\SpaceClaimTools\\";
            var searchValue = "DiversDev_v24r1";

            // Folder holding the script run at the end; it is built by concatenating the working
            // folder, the subfolder name and a language folder.
            var script_path = workingDirectory + searchValue + "\\zh-Hans\\";

            // Only the main part's direct components are reset below; the property lives on each
            // component's content master.
            var allparts = part.Components;
            var all = part.Bodies;
            Point com_fixed = Point.Origin;
            Point com_moving = Point.Origin;
            
            Direction fixed_dirX = Direction.DirX;
            Direction fixed_dirY = Direction.DirY;
            Direction moving_dirX = Direction.DirX;
            Direction moving_dirY = Direction.DirY;

            Frame fixed_frame = Frame.World;
            Frame moving__frame = Frame.World;

            Body moving_shape = null;
            Body fixed_shape = null;
            // Clears the "done" mark left by an earlier run so that all direct components can take
            // part in matching again.
            if (allparts.Count != 0)
            {
                foreach (var part1 in allparts)
                {
                    var name = part1.Content.Master.Name;
                    var custom_props = part1.Content.Master.CustomProperties;
                    // The key is checked first because indexing CustomProperties with a missing
                    // key is not attempted anywhere in this method.
                    if (custom_props.ContainsKey("done"))
                    {
                        var custom_prop = custom_props["done"];
                        custom_prop.Delete();
                    }
                }
            }

            // Every design body at any depth under the main part; this one list drives both the
            // fixed and the moving loop.
            var part_list = part.GetDescendants<IDesignBody>();

            var pattern_list = new List<IDesignBody>();
            var pattern_part_list = new List<IComponent>();
            var pattern_doc_list = new List<IDocObject>();
            IComponent moving_part = null;
            // Masters queued for deletion; deleting them waits until both loops finish, so bodies
            // still being enumerated stay in the document.
            var delete_list = new List<Component>();

            // Set whenever a pair's final fuse test fails and never reset inside the loops, so it
            // only gates the "sym" branch together with the current result.
            bool replace_tag = false;
            // Each body in turn becomes the reference ("fixed") that the remaining unmarked bodies
            // are compared against.
            foreach (var fixed_dBody in part_list)
            {
               
                // A body lying in the main part has no component to place or mark, so it is
                // skipped.
                var fixed_part1 = fixed_dBody.GetAncestor<IComponent>();
                // A body lying in the main part has no component to place or mark.
                if (fixed_part1 == null)
                    continue;
                // Master shape is used for frame building, while fixed_dBody.Shape is used for
                // volume and faces, so later calculations mix both views of the body.
                fixed_shape = fixed_dBody.Master.Shape;
                // Placement of the fixed component, kept to choose the transform branch when a
                // replacement is placed.
                var fixed_part_ori_matrix = fixed_part1.Master.Placement;
                // A part already marked "ok", either in an earlier fixed pass or as a matched or
                // unmatched moving part, is not used as a reference again.
                if (fixed_part1.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    var fixed_custom_prop = fixed_part1.Content.Master.CustomProperties["done"];
                    var prop = fixed_custom_prop.Value;

                    // A "done" property with any other value does not skip the part and is left as
                    // it is.
                    if (prop.ToString() == "ok")
                        continue;
                }
                else
                {
                    // Marking the fixed part before the inner loop means the inner loop skips this
                    // part's own bodies, including other bodies sharing its master.
                    CustomPartProperty.Create(fixed_part1.Content.Master, "done", "ok");
                }

                // The volume is wrapped in a one-element list so it can be compared as a set with
                // the moving body's list.
                List<double> fixedbbs = new List<double>();
                double fixedbb = 0;

                fixedbb = fixed_dBody.Shape.Volume;
                // Rounding makes nearly equal volumes compare equal; with dec = 2, volumes 12.3449
                // and 12.3351 both become 12.34 and pass the test below.
                fixedbbs.Add(Math.Round(fixedbb, dec));

                //this is for the second element
                foreach (var moving_dBody in part_list)
                {
                    // A body is never compared with itself; identity of the IDesignBody object is
                    // what is tested.
                    if (moving_dBody == fixed_dBody)
                    { continue;  }
                    // Moving bodies outside any component are skipped, because a match needs a
                    // master to delete and a component to rename.
                    moving_part = moving_dBody.GetAncestor<IComponent>();
                    if (moving_part == null)
                        continue;
                    moving_shape = moving_dBody.Master.Shape;
                    // The moving component's placement is appended to the transform chain when the
                    // replacement is placed.
                    var moving_part_ori_matrix = moving_part.Master.Placement;


                    // Parts already marked "ok" have been matched, marked as unmatched or used as
                    // a reference, so they are not compared again.
                    if (moving_part.Content.Master.CustomProperties.ContainsKey("done"))
                    {
                        var moving_custom_prop = moving_part.Content.Master.CustomProperties["done"];
                        var prop = moving_custom_prop.Value;

                        if (prop.ToString() == "ok")
                            continue;
                    }

                    double movingbb = 0;

                    movingbb = moving_dBody.Shape.Volume;

                    List<double> movingbbs = new List<double>();
                    // Rounded to the same number of places as the fixed volume, so both sides of
                    // the set comparison use the same precision.
                    movingbbs.Add(Math.Round(movingbb, dec));


                    // With one element on each side, set equality is the same as equal rounded
                    // volumes; only pairs passing this test reach the costly fuse checks.
                    var areEqual = new HashSet<double>(fixedbbs).SetEquals(movingbbs);

                    // Equal volume is only a filter; the geometric checks below decide whether the
                    // bodies really coincide after alignment.
                    if (areEqual)
                    {
                        var list_fixed_dface = fixed_dBody.Faces;
                        var list_moving_dface = moving_dBody.Faces;

                        List<double> fixed_df_dis = new List<double>();
                        List<double> moving_df_dis = new List<double>();
                        com_fixed = fixed_dBody.MassProperties.PrincipleAxes.Origin;
                        com_moving = moving_dBody.MassProperties.PrincipleAxes.Origin;


                        bool FaceHDistTigth = true;

                        foreach (var dface in list_fixed_dface)
                        {
                            var fixed_mid = dface.Shape.BoxUV.Center;
                            var fixed_mid_eval = dface.Shape.Geometry.Evaluate(fixed_mid);
                            var fixed_mid_point = fixed_mid_eval.Point;
                            double x1 = fixed_mid_point[0] - com_fixed[0];
                            double y1 = fixed_mid_point[1] - com_fixed[1];
                            double z1 = fixed_mid_point[2] - com_fixed[2];
                            double fixed_temp_dis = Math.Sqrt(x1 * x1 + y1 * y1 + z1 * z1);
                            fixed_df_dis.Add(Math.Round(fixed_temp_dis, 4));
                        }
                        foreach (var dface in list_moving_dface)
                        {
                            var moving_mid = dface.Shape.BoxUV.Center;
                            var moving_mid_eval = dface.Shape.Geometry.Evaluate(moving_mid);
                            var moving_mid_point = moving_mid_eval.Point;
                            double x1 = moving_mid_point[0] - com_moving[0];
                            double y1 = moving_mid_point[1] - com_moving[1];
                            double z1 = moving_mid_point[2] - com_moving[2];
                            double moving_temp_dis = Math.Sqrt(x1 * x1 + y1 * y1 + z1 * z1);
                            moving_df_dis.Add(Math.Round(moving_temp_dis, 4));
                        }



                        if (FaceHDistTigth)
                        {
                            // Stays identity unless a rotation is tried, so when the first fuse
                            // matches, the placement chain below applies no extra rotation.
                            Matrix alignmatrix = Matrix.Identity;
                            // Builds a frame at the centre of mass whose X and Y axes are the
                            // first two principal axes; both bodies get the same kind of frame, so
                            // equal solids land in the same pose.
                            com_fixed = fixed_shape.MassProperties.PrincipleAxes.Origin;
                            fixed_dirX = fixed_shape.MassProperties.PrincipleAxes.DirX;
                            fixed_dirY = fixed_shape.MassProperties.PrincipleAxes.DirY;
                            fixed_frame = Frame.Create(com_fixed, fixed_dirX, fixed_dirY);
                            // CreateMapping maps world coordinates into the frame, so its inverse
                            // carries a body from the frame to the world origin. For example, a
                            // centre of mass at (10, 0, 0) moves to (0, 0, 0), and the principal X
                            // axis is laid onto world X.
                            Matrix calc_fix_fra_to_origin_fra = Matrix.CreateMapping(fixed_frame);
                            Body calc_fix_on_origin_fra = fixed_shape.Copy();
                            // The body is copied before it is transformed, so the design body's
                            // geometry is never moved by these tests.
                            calc_fix_on_origin_fra.Transform(calc_fix_fra_to_origin_fra.Inverse);


                            com_moving = moving_shape.MassProperties.PrincipleAxes.Origin;
                            moving_dirX = moving_shape.MassProperties.PrincipleAxes.DirX;
                            moving_dirY = moving_shape.MassProperties.PrincipleAxes.DirY;
                            moving__frame = Frame.Create(com_moving, moving_dirX, moving_dirY);
                            Matrix calc_mov_fra_to_origin_fra = Matrix.CreateMapping(moving__frame);
                            Body calc_mov_on_origin_fra = moving_shape.Copy();
                            // Same procedure as for the fixed body, so both copies now share the
                            // world origin and axes as their reference.
                            calc_mov_on_origin_fra.Transform(calc_mov_fra_to_origin_fra.Inverse);


                            // Fuse takes a list of tool bodies; the list is reused and cleared
                            // before each retry.
                            List<Body> tool_body = new List<Body> { };
                            var calcbody = calc_fix_on_origin_fra.Copy();
                            tool_body.Add(calc_mov_on_origin_fra.Copy());
                            bool result2 = false;
                            // Piece count of the first, unrotated fuse; it is not updated by the
                            // rotation retries, yet later placement requires it to equal 1.
                            var pie = 0;
                            // Set only when a rotation retry succeeds, so the deletion at the end
                            // of this block does not queue the same master a second time.
                            bool rotation_match = false;
                            try
                            {
                                // The code treats a manifold fuse of the two aligned copies as
                                // proof that they coincide; a fuse failure surfaces as
                                // InvalidOperationException and counts as no match.
                                calcbody.Fuse(tool_body);
                                result2 = calcbody.IsManifold;
                            }
                            catch (System.InvalidOperationException e)
                            {
                                result2 = false;
                            }
                            // Read after the try block, so it reflects the fused body even when
                            // the fuse threw part-way through.
                            pie = calcbody.PieceCount;

                            // Principal axes can point either way, so when the plain alignment
                            // fails the moving copy is turned by quarter turns about each world
                            // axis in turn.
                            if (result2.Equals(false))
                            {
                                var loopcount = 0;
                                // test = 1, 2, 3 gives 90, 180 and 270 degrees; the unrotated case
                                // was already tried, so 0 degrees is left out.
                                foreach ( var test in Enumerable.Range(1, 3) )
                                {
                                    // Fresh copies on every pass mean rotations never build on
                                    // each other; only single rotations about one axis are tried.
                                    var calcbody2 = calc_fix_on_origin_fra.Copy();
                                    var calcbody3 = calc_mov_on_origin_fra.Copy();
                                    if (result2.Equals(false))
                                    {
                                        loopcount++;

                                        Line rotatedYZ = Line.Create(Point.Origin, Direction.DirX);
                                        // Degrees are converted to radians; with test = 2 the
                                        // angle is 180 degrees, about 3.1416 radians.
                                        double rotationAngle = (0.017453292519943295) * (90*test); // rotation angle
                                        // creates the rotate matrix
                                        alignmatrix = Matrix.CreateRotation(rotatedYZ, rotationAngle);
                                        // Only the moving copy is rotated, and the same rotation
                                        // is later inserted into the placement chain through
                                        // alignmatrix.
                                        calcbody3.Transform(alignmatrix);

                                        // The previous tool is replaced so that each fuse uses
                                        // only the current rotated copy.
                                        tool_body.Clear();
                                        tool_body.Add(calcbody3);

                                        try
                                        {
                                            calcbody2.Fuse(tool_body);
                                            result2 = calcbody2.IsManifold;
                                        }
                                        catch (System.InvalidOperationException e)
                                        {
                                            result2 = false;
                                        }

                                        // On success, alignmatrix keeps this rotation for the
                                        // placement step, and later loops see result2 true and do
                                        // nothing.
                                        if (result2.Equals(true))
                                        {
                                            // The matched moving part's master is queued for
                                            // deletion because a new component takes its place.
                                            delete_list.Add(moving_part.Master);
                                            rotation_match = true;
                                            break;
                                        }
                                    }
                                }

                                //this bunch it for the rotation over the Y axis
                                loopcount = 0;
                                // Tried only if no X rotation matched, because each pass checks
                                // result2 first; break above leaves only its own loop.
                                foreach (var test in Enumerable.Range(1, 3))
                                {
                                    var calcbody2 = calc_fix_on_origin_fra.Copy();
                                    var calcbody3 = calc_mov_on_origin_fra.Copy();
                                    if (result2.Equals(false))
                                    {
                                        loopcount++;

                                        Line rotatedXZ = Line.Create(Point.Origin, Direction.DirY);
                                        double rotationAngle = (0.017453292519943295) * (90 * test); // rotation angle
                                        // creates the rotate matrix
                                        alignmatrix = Matrix.CreateRotation(rotatedXZ, rotationAngle);
                                        calcbody3.Transform(alignmatrix);

                                        tool_body.Clear();
                                        tool_body.Add(calcbody3);

                                        try
                                        {
                                            calcbody2.Fuse(tool_body);
                                            result2 = calcbody2.IsManifold;
                                        }
                                        catch (System.InvalidOperationException e)
                                        {
                                            result2 = false;
                                        }

                                        if (result2.Equals(true))
                                        {
                                            delete_list.Add(moving_part.Master);
                                            rotation_match = true;
                                            break;
                                        }
                                    }
                                }

                                //this bunch it for the rotation over the Z axis
                                loopcount = 0;
                                // Last of the three axes; if none matches, result2 stays false and
                                // the face-based frames below are tried.
                                foreach (var test in Enumerable.Range(1, 3))
                                {
                                    var calcbody2 = calc_fix_on_origin_fra.Copy();
                                    var calcbody3 = calc_mov_on_origin_fra.Copy();
                                    if (result2.Equals(false))
                                    {
                                        loopcount++;

                                        Line rotatedXY = Line.Create(Point.Origin, Direction.DirZ);
                                        double rotationAngle = (0.017453292519943295) * (90 * test); // rotation angle
                                        // creates the rotate matrix
                                        alignmatrix = Matrix.CreateRotation(rotatedXY, rotationAngle);
                                        calcbody3.Transform(alignmatrix);

                                        tool_body.Clear();
                                        tool_body.Add(calcbody3);

                                        try
                                        {
                                            calcbody2.Fuse(tool_body);
                                            result2 = calcbody2.IsManifold;
                                        }
                                        catch (System.InvalidOperationException e)
                                        {
                                            result2 = false;
                                        }

                                        if (result2.Equals(true))
                                        {
                                            delete_list.Add(moving_part.Master);
                                            rotation_match = true;
                                            break;
                                        }
                                    }
                                }
                            }

                            // Fallback frames built from the geometry instead of the mass
                            // principal axes: X is the normal of the largest face and Y the
                            // direction of that face's longest edge.
                            if (result2.Equals(false))
                            {
                                List<double> fixed_face_area_list = new List<double>();
                                double max_fixed_area = 0;
                                double max_moving_area = 0;
                                IDesignFace fixed_max_area_face = null;
                                IDesignFace moving_max_area_face = null;


                                // Strict comparison keeps the first face found when areas are
                                // equal, so the choice depends on face order.
                                foreach (var face in list_fixed_dface)
                                {
                                    double temp_area = face.Shape.Area;
                                    if (temp_area > max_fixed_area)
                                    {
                                        max_fixed_area = temp_area;
                                        fixed_max_area_face = face;
                                    }

                                }

                                foreach (var face in list_moving_dface)
                                {
                                    double temp_area = face.Shape.Area;
                                    if (temp_area > max_moving_area)
                                    {
                                        max_moving_area = temp_area;
                                        moving_max_area_face = face;
                                    }

                                }

                                // Normal at parameter (0, 0) of the face's surface, which for a
                                // plane is the plane normal.
                                fixed_dirX = fixed_max_area_face.Shape.Geometry.Evaluate(PointUV.Create(0, 0)).Normal;
                                moving_dirX = moving_max_area_face.Shape.Geometry.Evaluate(PointUV.Create(0, 0)).Normal;
                                // Edges of the largest face supply the second axis, so the Y axis
                                // lies in that face.
                                var list_fixed_dedge = fixed_max_area_face.Edges;
                                var list_moving_dedge = moving_max_area_face.Edges;


                               double max_fixed_length = 0;
                                double max_moving_length = 0;
                                IDesignEdge fixed_max_length_dedge = null;
                                IDesignEdge moving_max_length_dedge = null;
                                // As with faces, the first edge of the greatest length wins ties.
                                foreach (var dedge in list_fixed_dedge)
                                {
                                   double temp_length = dedge.Shape.Length;

                                    if (temp_length > max_fixed_length)
                                    {
                                        max_fixed_length = temp_length;
                                        fixed_max_length_dedge = dedge;
                                    }
                                }


                                // The edge's geometry type is found by comparing the type's full
                                // name string, so only straight-line edges give a direction here.
                                if (fixed_max_length_dedge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                {
                                    fixed_dirY = fixed_max_length_dedge.Shape.GetGeometry<Line>().Direction;
                                    // A line edge that is not perpendicular to the face normal
                                    // cannot form a frame, so a message is shown and the pair is
                                    // skipped with continue, moving on to the next moving body.
                                    if (!fixed_dirY.IsPerpendicular(fixed_dirX)) { MessageBox.Show("direction non perpendicukaire"); continue; }
                                }
                                // Curved longest edges fall back to an arbitrary perpendicular of
                                // the normal, so the X rotations below must resolve the free turn
                                // about that axis.
                                if (fixed_max_length_dedge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                { fixed_dirY = fixed_dirX.ArbitraryPerpendicular; }

                                // Same choice for the moving body; here the length is read through
                                // the edge's master shape.
                                foreach (var dedge in list_moving_dedge)
                                {
                                    double temp_length = dedge.Master.Shape.Length;
                                    if (temp_length > max_moving_length)
                                    {
                                        max_moving_length = temp_length;
                                        moving_max_length_dedge = dedge;
                                    }
                                }

                                // Same line test and perpendicularity check as for the fixed edge.
                                if (moving_max_length_dedge.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                                {
                                    moving_dirY = moving_max_length_dedge.Shape.GetGeometry<Line>().Direction;
                                    if (!moving_dirY.IsPerpendicular(moving_dirX)) { MessageBox.Show("direction non perpendicukaire"); continue; }
                                }

                                if (moving_max_length_dedge.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                                { moving_dirY = moving_dirX.ArbitraryPerpendicular; }


                                // Frames are rebuilt at the centre of mass with the face-based
                                // axes, and these matrices replace the principal-axis ones in the
                                // placement chain.
                                com_fixed = fixed_shape.MassProperties.PrincipleAxes.Origin;
                                fixed_frame = Frame.Create(com_fixed, fixed_dirX, fixed_dirY);
                                // The recomputed mapping is what later places the replacement
                                // component when one of the rotations below matches.
                                calc_fix_fra_to_origin_fra = Matrix.CreateMapping(fixed_frame);


                                com_moving = moving_shape.MassProperties.PrincipleAxes.Origin;
                                moving__frame = Frame.Create(com_moving, moving_dirX, moving_dirY);
                                calc_mov_fra_to_origin_fra = Matrix.CreateMapping(moving__frame);


                                // These loops run test = 1 to 4, so 360 degrees (the identity) is
                                // also tried on each axis.
                                var loopcount = 0;
                                // A rotation through 90, 180, 270 and 360 degrees about X, each
                                // applied to a fresh copy of the moving body.
                                foreach (var test in Enumerable.Range(1, 4))
                                {
                                    var calcbody2 = calc_fix_on_origin_fra.Copy();
                                    var calcbody3 = calc_mov_on_origin_fra.Copy();
                                    if (result2.Equals(false))
                                    {
                                        loopcount++;

                                        Line rotatedYZ = Line.Create(Point.Origin, Direction.DirX);
                                        // With test = 4 the angle is 360 degrees, about 6.2832
                                        // radians, which leaves the copy where it is.
                                        double rotationAngle = (0.017453292519943295) * (90 * test); // rotation angle
                                        // creates the rotate matrix
                                        alignmatrix = Matrix.CreateRotation(rotatedYZ, rotationAngle);
                                        calcbody3.Transform(alignmatrix);

                                        tool_body.Clear();
                                        tool_body.Add(calcbody3);

                                        try
                                        {
                                            calcbody2.Fuse(tool_body);
                                            result2 = calcbody2.IsManifold;
                                        }
                                        catch (System.InvalidOperationException e)
                                        {
                                            result2 = false;
                                        }

                                        if (result2.Equals(true))
                                        {
                                            delete_list.Add(moving_part.Master);
                                            rotation_match = true;
                                            break;
                                        }
                                    }
                                }

                                //this bunch it for the rotation over the Y axis
                                loopcount = 0;
                                // Y axis rotations run only when the X pass found no manifold
                                // fuse.
                                foreach (var test in Enumerable.Range(1, 4))
                                {
                                    var calcbody2 = calc_fix_on_origin_fra.Copy();
                                    var calcbody3 = calc_mov_on_origin_fra.Copy();
                                    if (result2.Equals(false))
                                    {
                                        loopcount++;

                                        Line rotatedXZ = Line.Create(Point.Origin, Direction.DirY);
                                        double rotationAngle = (0.017453292519943295) * (90 * test); // rotation angle
                                        // creates the rotate matrix
                                        alignmatrix = Matrix.CreateRotation(rotatedXZ, rotationAngle);
                                        calcbody3.Transform(alignmatrix);

                                        tool_body.Clear();
                                        tool_body.Add(calcbody3);

                                        try
                                        {
                                            calcbody2.Fuse(tool_body);
                                            result2 = calcbody2.IsManifold;
                                        }
                                        catch (System.InvalidOperationException e)
                                        {
                                            result2 = false;
                                        }

                                        if (result2.Equals(true))
                                        {
                                            delete_list.Add(moving_part.Master);
                                            rotation_match = true;
                                            break;
                                        }
                                    }
                                }

                                //this bunch it for the rotation over the Z axis
                                loopcount = 0;
                                // Z axis rotations are the last attempt; failure here makes the
                                // pair count as unmatched.
                                foreach (var test in Enumerable.Range(1, 4))
                                {
                                    var calcbody2 = calc_fix_on_origin_fra.Copy();
                                    var calcbody3 = calc_mov_on_origin_fra.Copy();
                                    if (result2.Equals(false))
                                    {
                                        loopcount++;

                                        Line rotatedXY = Line.Create(Point.Origin, Direction.DirZ);
                                        double rotationAngle = (0.017453292519943295) * (90 * test); // rotation angle
                                        // creates the rotate matrix
                                        alignmatrix = Matrix.CreateRotation(rotatedXY, rotationAngle);
                                        calcbody3.Transform(alignmatrix);

                                        tool_body.Clear();
                                        tool_body.Add(calcbody3);

                                        try
                                        {
                                            calcbody2.Fuse(tool_body);
                                            result2 = calcbody2.IsManifold;
                                        }
                                        catch (System.InvalidOperationException e)
                                        {
                                            result2 = false;
                                        }

                                        if (result2.Equals(true))
                                        {
                                            delete_list.Add(moving_part.Master);
                                            rotation_match = true;
                                            break;
                                        }
                                    }
                                }
                            }
                            // Records that a final fuse test failed; together with result2 it
                            // triggers the "sym" marking below.
                            if (result2.Equals(false)) { replace_tag = true;  }



                            // Handles a match on the very first fuse, where no rotation queued the
                            // master yet; the single bitwise & evaluates all three operands.
                            if (result2.Equals(true)& pie == 1 & !rotation_match) 
                            {
                                delete_list.Add(moving_part.Master);
                            }



                            // A replacement is placed only for a manifold single-piece result,
                            // using pie from the first fuse even when a rotation made the match.
                            if (result2.Equals(true)& pie == 1)
                            {
                                // Marks the moving part so that no later fixed pass or inner loop
                                // compares it again.
                                CustomPartProperty.Create(moving_part.Content.Master, "done", "ok");
                                // New component of the fixed part's template under the main part;
                                // it starts at the template's pose and is then moved by the chain
                                // below.
                                var comp = Component.Create(part, fixed_part1.Master.Template);

                                // In all four branches the same three steps apply, and the moving
                                // placement is appended only when it is not identity. The fixed
                                // part's own placement does not enter the chain.
                                if (fixed_part_ori_matrix.Equals(Matrix.Identity))
                                {
                                    if (moving_part_ori_matrix.Equals(Matrix.Identity))
                                    {
                                        // Order matters: the fixed frame's inverse mapping first,
                                        // then the matching rotation, then the mapping into the
                                        // moving frame; this carries the fixed body's pose onto
                                        // the moving body's pose.
                                        comp.Transform(calc_fix_fra_to_origin_fra.Inverse);
                                        comp.Transform(alignmatrix);
                                        comp.Transform(calc_mov_fra_to_origin_fra);
                                    }

                                    if (!moving_part_ori_matrix.Equals(Matrix.Identity))
                                    {
                                        comp.Transform(calc_fix_fra_to_origin_fra.Inverse);
                                        comp.Transform(alignmatrix);
                                        comp.Transform(calc_mov_fra_to_origin_fra);
                                        // Appending the moving component's placement puts the copy
                                        // where the moving part's occurrence sits in the assembly.
                                        comp.Transform(moving_part_ori_matrix);
                                    }

                                }
                                // Same sequence as in the identity branch above, so a non-identity
                                // fixed placement gives the same result.
                                if (!fixed_part_ori_matrix.Equals(Matrix.Identity))
                                {
                                    if (moving_part_ori_matrix.Equals(Matrix.Identity))
                                    {
                                        comp.Transform(calc_fix_fra_to_origin_fra.Inverse);
                                        comp.Transform(alignmatrix);
                                        comp.Transform(calc_mov_fra_to_origin_fra);
                                        comp.Transform(moving_part_ori_matrix);

                                    }

                                    if (!moving_part_ori_matrix.Equals(Matrix.Identity))
                                    {
                                        comp.Transform(calc_fix_fra_to_origin_fra.Inverse);
                                        comp.Transform(alignmatrix);
                                        comp.Transform(calc_mov_fra_to_origin_fra);
                                        comp.Transform(moving_part_ori_matrix);
                                    }

                                }
                            }

                            // Unmatched moving parts are flagged visibly instead of being
                            // replaced, and marked so they are not compared again.
                            if (result2.Equals(false)& replace_tag)
                            {
                                // Renames the part master, so every component sharing this master
                                // shows the new name.
                                moving_part.Content.Master.Name = "sym";
                                CustomPartProperty.Create(moving_part.Content.Master, "done", "ok");
                                moving_dBody.Master.SetColor(null, System.Drawing.Color.Brown);
                            }

                        }
                    }
                }


            }
            // Deletes the queued masters only after all comparisons, so no body that the loops
            // still enumerate is removed mid-pass; a master queued twice would be deleted twice.
            foreach(var dele in delete_list)
            { dele.Delete(); }


            // Runs the colouring script from the folder built earlier; the script path is joined
            // with Path.Combine.
            PythonRunner.RunPythonFile(Path.Combine(script_path, "RandomColor.scscript"));

        }

        #region utilities
        /// <summary>
        /// Components selected in the active window's current context, or an empty array when no
        /// window is open, so callers never get null.
        /// </summary>
        static ICollection<IComponent> SelectedComponents
        {
            get
            {
                Window window = Window.ActiveWindow;
                // ActiveContext is read only after the window null check, because it is a property
                // of the window.
                if (window != null)
                    return window.ActiveContext.GetSelection<IComponent>();
                else
                    return System.Array.Empty<IComponent>();
            }
        }
        #endregion
    }
}
