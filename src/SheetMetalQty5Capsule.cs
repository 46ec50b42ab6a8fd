/*
 * Provides a SpaceClaim command that finds bodies of the same shape across the components of the
 * active document and records how many copies of each it found. OnUpdate enables the button only
 * when a LexActivator license or trial check returns 0, and OnExecute runs one pass on the active
 * window. The pass clears old "done" markers, runs a structure script when the part has loose
 * bodies but no components, then takes each body in turn as a reference. It compares the reference
 * with the not-yet-done bodies on the same layer by rounded volume, then by face-center distances,
 * then by those distances after aligning both bodies to frames built from their largest face.
 * Matches are marked "done" and "Occ", share a "Qty" count, and can be renamed "qty" plus that
 * count.
 */
#region Using directives

using Cryptlex;
using System;
using System.Collections.Generic;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using Microsoft.Win32;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Point = SpaceClaim.Api.V22.Geometry.Point;

#endregion

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Holds no state of its own. Every run reads the document, the settings and the custom
    /// properties afresh, so the only data carried between runs are the "done", "Occ" and "Qty"
    /// part properties and the component names that the pass writes.
    /// </summary>
    class SheetMetalQty5Capsule : CommandCapsule
    {
        #region private members
 
        #endregion
        // This command name should be unique to the user interface.
        public const string CommandName = "SheetWorks_v25r1.SheetMetalQty5";

        //---------------------------------------------------------------------
        // Constructor
        //---------------------------------------------------------------------
        //
        public SheetMetalQty5Capsule() :
            // Provide the Command Name, Text, and Icon
            base(CommandName, "Qty3", Resources.Qty3, "SheetMetalQty5")
        {
            // nothing in here
        }

        //---------------------------------------------------------------------
        // Command interface methods
        //---------------------------------------------------------------------
        protected override void OnUpdate(Command command)
        {
            // Starts disabled, so a failed check or a thrown LexActivatorException leaves the
            // button off. Only a status code of 0 from one of the two checks turns it on.
            command.IsEnabled = false;
            try
            {
                // Product data and product ID must be set before the genuineness checks, because
                // those checks need them. They are set again on each update, before every check.
                LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", LexActivator.PermissionFlags.LA_USER);
                               
                // Both checks always run. A zero from either one is enough, so a genuine trial
                // enables the command without a license, and a genuine license enables it without
                // a trial.
                int licenseStatusCode = LexActivator.IsLicenseGenuine();
                int trialStatusCode = LexActivator.IsTrialGenuine();

                if (licenseStatusCode == 0 || trialStatusCode == 0)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException)
            {
            }

        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // Needs an active window because the pass takes its document from Window.ActiveWindow.
            if (Window.ActiveWindow == null)
                return;
            SheetMetalQty5();
        }

        /// <summary>
        /// Runs one counting pass over the whole main part. bodies_list holds every design body at
        /// any depth. bodies_list_done grows with each reference body and each confirmed twin, and
        /// it keeps those bodies out of later candidate lists. component_list gathers the twins of
        /// the current reference body. Results go only into custom properties and names, so a rerun
        /// recomputes them from scratch once the done markers are cleared.
        /// </summary>
        private static void SheetMetalQty5()
        {
            Window window = Window.ActiveWindow;
            string addin_folder = @"C:\ProgramData\SpaceClaim\AddIns\SpaceClaimTools\";
            string addin_name = "SheetWorks_v25r1";
            string addin_lang = @"zh-Hans\";
            // Script folder is built from the base add-in folder, the add-in name, a backslash and
            // the language subfolder, which already ends in a backslash. Path.Combine later
            // appends the script file name.
            string installDir = addin_folder + addin_name + @"\" + addin_lang;
            Document part_Doc = Window.ActiveWindow.Document;
            Part mainPart = part_Doc.MainPart;
            var components = mainPart.Components;
            // Clears every "done" marker left by an earlier run on components at any depth, so each
            // run reconsiders all parts. Without this, parts marked before would be skipped for
            // good.
            if (components.Count != 0)
            {
                foreach (IComponent icomponent in mainPart.GetDescendants<IComponent>())
                {
                    string NameIn2 = icomponent.Content.Master.Name;
                    if ((icomponent.Content.Master.CustomProperties.ContainsKey("done")))
                    {
                        icomponent.Content.Master.CustomProperties["done"].Delete();
                    }
                }
            }
            // Bodies that sit directly in the main part, not inside any component.
            var bodies_2 = mainPart.Bodies;
            // The loop below skips bodies that have no component ancestor, so loose bodies alone
            // would never be counted. When the part has loose bodies but no components, the
            // CreateStructure script runs first, and components is read again afterward.
            if (bodies_2.Count != 0)
            {
                if (components.Count == 0)
                {
                    PythonRunner.RunPythonFile(Path.Combine(installDir, "CreateStructure.scscript"));
                    components = mainPart.Components;
                }
            }

            // Collected after the optional script, so bodies that the script placed in components
            // are included. The outer loop walks this collection, and the inner loop walks
            // bodies_list minus the done list.
            ICollection<IDesignBody> bodies = mainPart.GetDescendants<IDesignBody>();
            List<IDesignBody> bodies_list = bodies.ToList<IDesignBody>();
            List<IDesignBody> bodies_list_done = new List<IDesignBody>();
            List<IComponent> component_list = new List<IComponent>();
            List<IDocObject> Bodies_2_List = new List<IDocObject>();
            
            // Declared outside the loop and overwritten for each candidate. It holds the
            // candidate's component during the current comparison.
            IComponent component_with_size = null;
            foreach (IDesignBody body in bodies)
            {
                // Count for the current reference body. It starts at 1 for the body itself and
                // goes up by one for each confirmed twin.
                int iOccID = 1;
                // Set as soon as any candidate has the same rounded volume, even if the later
                // shape checks fail. If it stays false, the reference gets Qty 1 at the end of the
                // loop.
                bool X_Match = false;
                string qty_name_flag = "";
                //因為加了太多功能變得很慢，要加入功能選取。
                IComponent component = body.GetAncestor<IComponent>();
                if (component == null) continue;
                // With the tube-quantity option off, bodies on the layer named "tube" are neither
                // counted nor marked done.
                if (Settings.Default.CB_tube_qtyText.Equals(false))
                {
                    if (body.Master.Layer.Name.ToString() == "tube")
                    {
                        continue;
                    }
                }
                // A component whose "done" value is "ok" was already claimed as the twin of an
                // earlier reference, so it is not used as a new reference. Without a marker, it is
                // marked done now, so later references skip it as a candidate. A "done" property
                // with any other value is left as it is.
                if (component.Content.Master.CustomProperties.ContainsKey("done"))
                {
                    if (component.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                    {
                        continue;
                    }
                }
                else
                {
                    CustomPartProperty.Create(component.Content.Master, "done", "ok");
                }
                // Adding the reference before resultList is evaluated keeps the body out of its
                // own candidate list.
                bodies_list_done.Add(body);
                List<double> parent_size_list = new List<double>();
                double body_size = 0;
                body_size = body.Shape.Volume;
                parent_size_list.Clear();
                // Volume is rounded to 7 decimals and stored in a one-element list so it can be
                // compared as a set below. Example: 0.000123456789 and 0.000123456801 both round
                // to 0.0001235 and count as equal.
                parent_size_list.Add(Math.Round(body_size, 7));

                //本身要跳過

                //處理Xdirection和Ydirection
                System.Collections.Generic.IEnumerable<IDesignBody> resultList = bodies_list.Except(bodies_list_done);
                // resultList is deferred, so it is evaluated when the foreach below starts. Its
                // candidates are all collected bodies that are not yet in the done list.
                component_list.Clear();
                foreach (IDesignBody designbody in resultList)
                {
                    component_with_size = designbody.GetAncestor<IComponent>();
                    if (component_with_size == null) continue;
                    // Only bodies on the same layer as the reference are compared. Layer names are
                    // matched as exact strings.
                    if (body.Master.Layer.Name.ToString() != designbody.Master.Layer.Name.ToString())
                    {
                        continue;
                    }
                    // Skips candidates that an earlier reference body has already claimed.
                    if (component_with_size.Content.Master.CustomProperties.ContainsKey("done"))
                    {
                        if (component_with_size.Content.Master.CustomProperties["done"].Value.ToString() == "ok")
                        {
                            continue;
                        }
                    }
                    double this_size = 0;
                    this_size = designbody.Shape.Volume;
                    List<double> this_size_list = new List<double>();
                    this_size_list.Clear();
                    this_size_list.Add(Math.Round(this_size, 7));
                    HashSet<double> xorSet2 = new HashSet<double>(parent_size_list);
                    // SetEquals on two one-element sets is an exact comparison of the two rounded
                    // volumes.
                    bool match = xorSet2.SetEquals(this_size_list);
                    // Default axes that are replaced by face normals and edge directions when the
                    // face-distance check passes. newX2 and newY2 belong to the reference body,
                    // and newX3 and newY3 to the candidate.
                    Direction newX2 = Direction.DirX;
                    Direction newY2 = Direction.DirY;
                    Direction newX3 = Direction.DirX;
                    Direction newY3 = Direction.DirY;
                    if (match)
                    {
                        X_Match = true;
                        List<double> facesize_max_list = new List<double>();
                        var faces = body.Faces;
                        List<double> Faces_Center_distance_parent = new List<double>();
                        List<double> Faces_Center_distance_this = new List<double>();
                        double max_area = 0.0;
                        IDesignFace max_area_face_parent = null;
                        // Picks the face with the largest area. The strict comparison keeps the
                        // first of several equal faces, and a face with zero area is never chosen.
                        foreach (IDesignFace iicface in faces)
                        {

                            double face_distance = iicface.Shape.Area;
                            if (face_distance > max_area)
                            {
                                max_area = face_distance;
                                max_area_face_parent = iicface;
                            }
                        }

                        var faces_child = designbody.Faces;
                        double max_area_child = 0.0;
                        IDesignFace max_area_face_child = null;
                        // Same rule for the candidate's faces.
                        foreach (IDesignFace iicface in faces_child)
                        {

                            double face_distance = iicface.Shape.Area;
                            if (face_distance > max_area_child)
                            {
                                max_area_child = face_distance;
                                max_area_face_child = iicface;
                            }
                        }

                        Faces_Center_distance_parent.Clear();
                        // The origin of the principal axes from the mass properties is the point
                        // from which face distances are measured.
                        Point mass_center_of_parent = body.MassProperties.PrincipleAxes.Origin;

                        foreach (IDesignFace face_inner in faces)
                        {
                            // Each face is represented by its underlying surface evaluated at the
                            // center of the face's UV box.
                            PointUV BoxUVCenter = face_inner.Shape.BoxUV.Center;
                            SurfaceEvaluation eval_result = face_inner.Shape.Geometry.Evaluate(BoxUVCenter);
                            Point Position = eval_result.Point;

                            double parentDX = Position.X - mass_center_of_parent.X;
                            double parentDY = Position.Y - mass_center_of_parent.Y;
                            double parentDZ = Position.Z - mass_center_of_parent.Z;
                            double parentDistance = Math.Sqrt((parentDX * parentDX) + (parentDY * parentDY) + (parentDZ * parentDZ));
                            // Distances are rounded to 4 decimals, so values that agree after
                            // rounding become one set entry.
                            Faces_Center_distance_parent.Add(Math.Round(parentDistance, 4));
                        }


                        Point mass_center_of_child = designbody.MassProperties.PrincipleAxes.Origin;

                        Faces_Center_distance_this.Clear();
                        foreach (IDesignFace face_inner in faces_child)
                        {
                            PointUV BoxUVCenter = face_inner.Shape.BoxUV.Center;
                            SurfaceEvaluation eval_result = face_inner.Shape.Geometry.Evaluate(BoxUVCenter);
                            Point Position = eval_result.Point;
                            double childDx = Position.X - mass_center_of_child.X;
                            double childDy = Position.Y - mass_center_of_child.Y;
                            double childDz = Position.Z - mass_center_of_child.Z;
                            double childDistance = Math.Sqrt((childDx * childDx) + (childDy * childDy) + (childDz * childDz));
                            Faces_Center_distance_this.Add(Math.Round(childDistance, 4));
                        }

                        // Compared as sets, so only distinct distances count, not how many faces
                        // share each distance. Example: parent {0.01, 0.01, 0.02} equals child
                        // {0.01, 0.02}. Rotation and translation leave these distances unchanged,
                        // so this check works before any alignment.
                        HashSet<double> ChildFaceDistance = new HashSet<double>(Faces_Center_distance_parent);
                        bool FaceDistanceBool = ChildFaceDistance.SetEquals(Faces_Center_distance_this);

                        if (FaceDistanceBool)//看朝外的面
                        {
                            // The normals at UV (0,0) of each largest face become the X axes of
                            // the frames that align the two bodies. On a planar face the normal is
                            // the same everywhere.
                            SurfaceEvaluation parent_evaluate = max_area_face_parent.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                            SurfaceEvaluation child_evaluate = max_area_face_child.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                            newX2 = parent_evaluate.Normal;
                            newX3 = child_evaluate.Normal;
                            var Parent_edges = max_area_face_parent.Edges;
                            var Child_edges = max_area_face_child.Edges;

                            double max_length = 0.0;
                            IDesignEdge max_length_face = null;
                            // Finds the longest edge of the largest face. Its direction becomes
                            // the frame's Y axis when the edge is a straight line.
                            foreach (IDesignEdge iice in Parent_edges)
                            {
                                double edge_length = iice.Shape.Length;
                                if (edge_length > max_length)
                                {
                                    max_length = edge_length;
                                    max_length_face = iice;
                                }

                            }

                            // The line test compares the geometry's type name as a string. A
                            // curved longest edge falls back to an arbitrary direction
                            // perpendicular to the normal, so the Y axis is still valid but no
                            // longer tied to the shape.
                            if (max_length_face.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                            {
                                newY2 = max_length_face.Shape.GetGeometry<Line>().Direction;
                            }
                            if (max_length_face.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                            {
                                newY2 = newX2.ArbitraryPerpendicular;
                            }

                            double max_length_child = 0.0;
                            IDesignEdge max_length_face_child = null;
                            foreach (IDesignEdge iice in Child_edges)
                            {
                                double edge_length = iice.Master.Shape.Length;
                                if (edge_length > max_length_child)
                                {
                                    max_length_child = edge_length;
                                    max_length_face_child = iice;
                                }

                            }
                            // Same rule for the candidate's longest edge, giving newY3.
                            if (max_length_face_child.Shape.Geometry.ToString() == "SpaceClaim.Api.V22.Geometry.Line")
                            {
                                newY3 = max_length_face_child.Shape.GetGeometry<Line>().Direction;
                            }
                            if (max_length_face_child.Shape.Geometry.ToString() != "SpaceClaim.Api.V22.Geometry.Line")
                            {
                                newY3 = newX3.ArbitraryPerpendicular;
                            }
                            List<double> faceCenter_list_parent = new List<double>();
                            List<double> faceCenter_list_this = new List<double>();

                            bool compare1 = true;
                            bool compare2 = true;
                            // Two frames: the reference's at its principal-axes origin with newX2
                            // and newY2, and the candidate's at its own origin with newX3 and
                            // newY3.
                            Frame childframe1 = Frame.World;
                            Frame childframe2 = Frame.World;
                            CoordinateSystem coord_child1 = null;
                            CoordinateSystem coord_child2 = null;
                            IDesignBody output_child1_sketchbody = null;
                            // Identity matrix used to tell whether a component's placement moves
                            // its content.
                            Matrix GTensorMatrix000 = Matrix.Identity;
                            // Placements of the reference's and the candidate's components. A
                            // master shape is in part coordinates, so a non-identity placement
                            // must be applied before the shape is compared in world terms.
                            Matrix l_component_mat = component.Master.Placement;
                            Matrix l_inverse_component_mat = component.Master.Placement.Inverse;
                            Matrix component_with_size_mat = component_with_size.Master.Placement;
                            Matrix component_with_size_inverse_mat = component_with_size.Master.Placement.Inverse;

                            List<double> faceCenter_list_parent2 = new List<double>();
                            List<double> faceCenter_list_this2 = new List<double>();
                            childframe1 = Frame.Create(mass_center_of_parent, newX2, newY2);
                            // The inverse of the frame mapping takes world coordinates into the
                            // frame's local coordinates. After this transform, each copy has its
                            // origin at the frame origin and its axes along the chosen normal and
                            // edge.
                            Matrix transMatrix1 = Matrix.CreateMapping(childframe1).Inverse;
                            // The master shapes are copied and only the copies are transformed, so
                            // the bodies in the document stay where they are.
                            Body child1_sketchbody = body.Master.Shape.Copy();
                            childframe2 = Frame.Create(mass_center_of_child, newX3, newY3);
                            Matrix transMatrix2 = Matrix.CreateMapping(childframe2).Inverse;
                            Body output_child1_sketchbody1 = designbody.Master.Shape.Copy();
                            // With a non-identity placement, the placement is applied first and
                            // the frame transform second. With identity, only the frame transform
                            // is applied.
                            if (l_component_mat == GTensorMatrix000)
                            {
                                child1_sketchbody.Transform(transMatrix1);
                            }
                            if (l_component_mat != GTensorMatrix000)
                            {
                                child1_sketchbody.Transform(l_component_mat);
                                child1_sketchbody.Transform(transMatrix1);
                            }
                            if (component_with_size_mat == GTensorMatrix000)
                            {
                                output_child1_sketchbody1.Transform(transMatrix2);
                            }
                            if (component_with_size_mat != GTensorMatrix000)
                            {
                                output_child1_sketchbody1.Transform(component_with_size_mat);
                                output_child1_sketchbody1.Transform(transMatrix2);
                            }
                            // Measures from each transformed face's center point to
                            // mass_center_of_child, the same fixed point for both copies. The sets
                            // therefore also depend on how each body sits in its frame, not only
                            // on its shape.
                            var faces_out_child1_sketch = child1_sketchbody.Faces;
                            foreach (Face face_out_child_in in faces_out_child1_sketch)
                            {
                                PointUV BoxUVCenter = face_out_child_in.BoxUV.Center;
                                SurfaceEvaluation eval_result = face_out_child_in.Geometry.Evaluate(BoxUVCenter);
                                Point Position = eval_result.Point;
                                double FaceOutChildDx = Position.X - mass_center_of_child.X;
                                double FaceOutChildDy = Position.Y - mass_center_of_child.Y;
                                double FaceOutChildDz = Position.Z - mass_center_of_child.Z;
                                double FaceOutChildDistance = Math.Sqrt((FaceOutChildDx * FaceOutChildDx) + (FaceOutChildDy * FaceOutChildDy) + (FaceOutChildDz * FaceOutChildDz));
                                faceCenter_list_parent.Add(Math.Round(FaceOutChildDistance, 4));
                            }
                            var faces_out_child1_with_size = output_child1_sketchbody1.Faces;
                            foreach (Face face_out_child2_in in faces_out_child1_with_size)
                            {
                                PointUV BoxUVCenter = face_out_child2_in.BoxUV.Center;
                                SurfaceEvaluation eval_result = face_out_child2_in.Geometry.Evaluate(BoxUVCenter);
                                Point Position = eval_result.Point;
                                double FaceOutChildDx = Position.X - mass_center_of_child.X;
                                double FaceOutChildDy = Position.Y - mass_center_of_child.Y;
                                double FaceOutChildDz = Position.Z - mass_center_of_child.Z;
                                double FaceOutChildDistance = Math.Sqrt((FaceOutChildDx * FaceOutChildDx) + (FaceOutChildDy * FaceOutChildDy) + (FaceOutChildDz * FaceOutChildDz));
                                faceCenter_list_this.Add(Math.Round(FaceOutChildDistance, 4));
                            }
                            HashSet<double> ChildBodyFaceDistances = new HashSet<double>(faceCenter_list_parent);
                            // Equal sets mean the candidate lines up with the reference using the
                            // first choice of axes.
                            compare1 = ChildBodyFaceDistances.SetEquals(faceCenter_list_this);
                            //如果第一次不一致的話就換個組合看看
                            if (!compare1)
                            {
                                // Retry order for the candidate's axes, with the reference frame
                                // unchanged: (X3, Y3), then (X3, -Y3), then (-X3, -Y3), then (-X3,
                                // Y3). Each retry copies both master shapes again and rebuilds
                                // both frames.
                                newY3 = -newY3;
                                // Fresh lists, so distances from the failed attempt do not mix
                                // into this one.
                                faceCenter_list_parent2 = new List<double>();
                                faceCenter_list_this2 = new List<double>();
                                childframe1 = Frame.Create(mass_center_of_parent, newX2, newY2);
                                transMatrix1 = Matrix.CreateMapping(childframe1).Inverse;
                                child1_sketchbody = body.Master.Shape.Copy();
                                childframe2 = Frame.Create(mass_center_of_child, newX3, newY3);
                                transMatrix2 = Matrix.CreateMapping(childframe2).Inverse;
                                output_child1_sketchbody1 = designbody.Master.Shape.Copy();
                                if (l_component_mat == GTensorMatrix000)
                                {
                                    child1_sketchbody.Transform(transMatrix1);
                                }
                                // In the retries, a component with a non-identity placement gets
                                // its placement and then its local-frame transform, as in the
                                // first attempt.
                                if (l_component_mat != GTensorMatrix000)
                                {
                                    child1_sketchbody.Transform(l_component_mat);
                                    child1_sketchbody.Transform(transMatrix1);
                                }
                                if (component_with_size_mat == GTensorMatrix000)
                                {
                                    output_child1_sketchbody1.Transform(transMatrix2);
                                }
                                // In the retries, the candidate with a non-identity placement gets
                                // its placement and is then moved into its local frame.
                                if (component_with_size_mat != GTensorMatrix000)
                                {
                                    output_child1_sketchbody1.Transform(component_with_size_mat);
                                    output_child1_sketchbody1.Transform(transMatrix2);
                                }
                                var faces_out_child1_sketch1 = child1_sketchbody.Faces;
                                foreach (Face face_out_child_in in faces_out_child1_sketch1)
                                {
                                    PointUV BoxUVCenter = face_out_child_in.BoxUV.Center;
                                    SurfaceEvaluation eval_result = face_out_child_in.Geometry.Evaluate(BoxUVCenter);
                                    Point Position = eval_result.Point;
                                    double FaceOutChildDx = Position.X - mass_center_of_child.X;
                                    double FaceOutChildDy = Position.Y - mass_center_of_child.Y;
                                    double FaceOutChildDz = Position.Z - mass_center_of_child.Z;
                                    double FaceOutChildDistance = Math.Sqrt((FaceOutChildDx * FaceOutChildDx) + (FaceOutChildDy * FaceOutChildDy) + (FaceOutChildDz * FaceOutChildDz));
                                    faceCenter_list_parent2.Add(Math.Round(FaceOutChildDistance, 4));
                                }

                                var faces_out_child1_with_size1 = output_child1_sketchbody1.Faces;
                                foreach (Face face_out_child2_in in faces_out_child1_with_size1)
                                {
                                    PointUV BoxUVCenter = face_out_child2_in.BoxUV.Center;
                                    SurfaceEvaluation eval_result = face_out_child2_in.Geometry.Evaluate(BoxUVCenter);
                                    Point Position = eval_result.Point;
                                    double FaceOutChildDx = Position.X - mass_center_of_child.X;
                                    double FaceOutChildDy = Position.Y - mass_center_of_child.Y;
                                    double FaceOutChildDz = Position.Z - mass_center_of_child.Z;
                                    double FaceOutChildDistance = Math.Sqrt((FaceOutChildDx * FaceOutChildDx) + (FaceOutChildDy * FaceOutChildDy) + (FaceOutChildDz * FaceOutChildDz));
                                    faceCenter_list_this2.Add(Math.Round(FaceOutChildDistance, 4));
                                }
                                HashSet<double> ChildBodyFaceDistances2 = new HashSet<double>(faceCenter_list_parent2);
                                compare2 = ChildBodyFaceDistances2.SetEquals(faceCenter_list_this2);

                                if (!compare2)
                                {
                                    // Third attempt: X3 is flipped while Y3 stays flipped from the
                                    // second attempt.
                                    newX3 = -newX3;
                                    faceCenter_list_parent2 = new List<double>();
                                    faceCenter_list_this2 = new List<double>();
                                    childframe1 = Frame.Create(mass_center_of_parent, newX2, newY2);
                                    transMatrix1 = Matrix.CreateMapping(childframe1).Inverse;
                                    child1_sketchbody = body.Master.Shape.Copy();
                                    childframe2 = Frame.Create(mass_center_of_child, newX3, newY3);
                                    transMatrix2 = Matrix.CreateMapping(childframe2).Inverse;
                                    output_child1_sketchbody1 = designbody.Master.Shape.Copy();

                                    if (l_component_mat == GTensorMatrix000)
                                    {
                                        child1_sketchbody.Transform(transMatrix1);
                                    }
                                    if (l_component_mat != GTensorMatrix000)
                                    {
                                        child1_sketchbody.Transform(l_component_mat);
                                        child1_sketchbody.Transform(transMatrix1);
                                    }
                                    if (component_with_size_mat == GTensorMatrix000)
                                    {
                                        output_child1_sketchbody1.Transform(transMatrix2);
                                    }
                                    if (component_with_size_mat != GTensorMatrix000)
                                    {
                                        output_child1_sketchbody1.Transform(component_with_size_mat);
                                        output_child1_sketchbody1.Transform(transMatrix2);
                                    }
                                    var faces_out_child1_sketch2 = child1_sketchbody.Faces;
                                    foreach (Face face_out_child_in in faces_out_child1_sketch2)
                                    {
                                        PointUV BoxUVCenter = face_out_child_in.BoxUV.Center;
                                        SurfaceEvaluation eval_result = face_out_child_in.Geometry.Evaluate(BoxUVCenter);
                                        Point Position = eval_result.Point;
                                        double FaceOutChildDx = Position.X - mass_center_of_child.X;
                                        double FaceOutChildDy = Position.Y - mass_center_of_child.Y;
                                        double FaceOutChildDz = Position.Z - mass_center_of_child.Z;
                                        double FaceOutChildDistance = Math.Sqrt((FaceOutChildDx * FaceOutChildDx) + (FaceOutChildDy * FaceOutChildDy) + (FaceOutChildDz * FaceOutChildDz));
                                        faceCenter_list_parent2.Add(Math.Round(FaceOutChildDistance, 4));
                                    }

                                    var faces_out_child1_with_size2 = output_child1_sketchbody1.Faces;
                                    foreach (Face face_out_child2_in in faces_out_child1_with_size2)
                                    {
                                        PointUV BoxUVCenter = face_out_child2_in.BoxUV.Center;
                                        SurfaceEvaluation eval_result = face_out_child2_in.Geometry.Evaluate(BoxUVCenter);
                                        Point Position = eval_result.Point;
                                        double FaceOutChildDx = Position.X - mass_center_of_child.X;
                                        double FaceOutChildDy = Position.Y - mass_center_of_child.Y;
                                        double FaceOutChildDz = Position.Z - mass_center_of_child.Z;
                                        double FaceOutChildDistance = Math.Sqrt((FaceOutChildDx * FaceOutChildDx) + (FaceOutChildDy * FaceOutChildDy) + (FaceOutChildDz * FaceOutChildDz));
                                        faceCenter_list_this2.Add(Math.Round(FaceOutChildDistance, 4));
                                    }
                                    HashSet<double> ChildBodyFaceDistances3 = new HashSet<double>(faceCenter_list_parent2);
                                    compare2 = ChildBodyFaceDistances3.SetEquals(faceCenter_list_this2);
                                    if (compare2)
                                    {
                                        qty_name_flag = "ok";
                                    }
                                    if (!compare2)
                                    {
                                        // Fourth and last attempt: Y3 is flipped back, giving
                                        // (-X3, Y3). If this also fails, no attempt confirms the
                                        // candidate.
                                        newY3 = -newY3;
                                        faceCenter_list_parent2 = new List<double>();
                                        faceCenter_list_this2 = new List<double>();
                                        childframe1 = Frame.Create(mass_center_of_parent, newX2, newY2);
                                        transMatrix1 = Matrix.CreateMapping(childframe1).Inverse;
                                        child1_sketchbody = body.Master.Shape.Copy();
                                        childframe2 = Frame.Create(mass_center_of_child, newX3, newY3);
                                        transMatrix2 = Matrix.CreateMapping(childframe2).Inverse;
                                        output_child1_sketchbody1 = designbody.Master.Shape.Copy();

                                        if (l_component_mat == GTensorMatrix000)
                                        {
                                            child1_sketchbody.Transform(transMatrix1);
                                        }
                                        if (l_component_mat != GTensorMatrix000)
                                        {
                                            child1_sketchbody.Transform(l_component_mat);
                                            child1_sketchbody.Transform(transMatrix1);
                                        }
                                        if (component_with_size_mat == GTensorMatrix000)
                                        {
                                            output_child1_sketchbody1.Transform(transMatrix2);
                                        }
                                        if (component_with_size_mat != GTensorMatrix000)
                                        {
                                            output_child1_sketchbody1.Transform(component_with_size_mat);
                                            output_child1_sketchbody1.Transform(transMatrix2);
                                        }
                                        var faces_out_child1_sketch3 = child1_sketchbody.Faces;
                                        foreach (Face face_out_child_in in faces_out_child1_sketch3)
                                        {
                                            PointUV BoxUVCenter = face_out_child_in.BoxUV.Center;
                                            Point Position = face_out_child_in.Geometry.Evaluate(BoxUVCenter).Point;
                                            double FaceOutChildDx = Position.X - mass_center_of_child.X;
                                            double FaceOutChildDy = Position.Y - mass_center_of_child.Y;
                                            double FaceOutChildDz = Position.Z - mass_center_of_child.Z;
                                            double FaceOutChildDistance = Math.Sqrt((FaceOutChildDx * FaceOutChildDx) + (FaceOutChildDy * FaceOutChildDy) + (FaceOutChildDz * FaceOutChildDz));
                                            faceCenter_list_parent2.Add(Math.Round(FaceOutChildDistance, 4));
                                        }

                                        var faces_out_child1_with_size3 = output_child1_sketchbody1.Faces;
                                        foreach (Face face_out_child2_in in faces_out_child1_with_size3)
                                        {
                                            PointUV BoxUVCenter = face_out_child2_in.BoxUV.Center;
                                            Point Position = face_out_child2_in.Geometry.Evaluate(BoxUVCenter).Point;
                                            double FaceOutChildDx = Position.X - mass_center_of_child.X;
                                            double FaceOutChildDy = Position.Y - mass_center_of_child.Y;
                                            double FaceOutChildDz = Position.Z - mass_center_of_child.Z;
                                            double FaceOutChildDistance = Math.Sqrt((FaceOutChildDx * FaceOutChildDx) + (FaceOutChildDy * FaceOutChildDy) + (FaceOutChildDz * FaceOutChildDz));
                                            faceCenter_list_this2.Add(Math.Round(FaceOutChildDistance, 4));
                                        }
                                        HashSet<double> ChildBodyFaceDistances4 = new HashSet<double>(faceCenter_list_parent2);
                                        compare2 = ChildBodyFaceDistances4.SetEquals(faceCenter_list_this2);
                                        if (compare2)
                                        {
                                            qty_name_flag = "ok";
                                        }
                                    }
                                }
                                // Picks up a success from the second attempt. Success in the third
                                // or fourth attempt has already set the flag.
                                if (compare2)
                                {
                                    qty_name_flag = "ok";
                                }
                            }

                            if (compare1)//如果一致的話就直接算有做完這件事
                            {
                                qty_name_flag = "ok";
                            }

                            // For a confirmed match, the candidate's component is marked done so
                            // later reference bodies skip it, and it is flagged with Occ = True.
                            // With the qty-name option on, both it and the reference component
                            // are renamed "qty"+count.
                            if (qty_name_flag == "ok")
                            {
                                // component_list collects every confirmed twin of this reference
                                // body, so all of them get the final Qty below.
                                component_list.Add(component_with_size);
                                bodies_list_done.Add(body);
                                // Example: a reference with two twins goes from 1 to 2 to 3.
                                iOccID++;
                                // The candidate's part is marked done, so it is skipped both as a
                                // later reference and as a later candidate.
                                CustomPartProperty.Create(component_with_size.Content.Master, "done", "ok");
                                if (component_with_size.Content.Master.CustomProperties.ContainsKey("Occ"))
                                {

                                    component_with_size.Content.Master.CustomProperties["Occ"].Value = "True";
                                }
                                else
                                {

                                    CustomPartProperty.Create(component_with_size.Content.Master, "Occ", "True");
                                }

                                if (Settings.Default.CB_qty_nameText.Equals(true))
                                {
                                    component_with_size.Master.Name = "qty" + iOccID;
                                    component.Master.Name = "qty" + iOccID;
                                }

                            }
                        }
                        // Runs after each candidate with a matching volume, not once per reference
                        // body, so earlier twins are rewritten with the newer count. Example: with
                        // twins A and B, after A both A and the reference have Qty 2, and after B,
                        // A, B and the reference all have Qty 3.
                        foreach (IComponent icomponent3 in component_list)
                        {
                            if (icomponent3.Content.Master.CustomProperties.ContainsKey("Qty"))
                            {

                                icomponent3.Content.Master.CustomProperties["Qty"].Value = iOccID;
                                if (Settings.Default.CB_qty_nameText.Equals(true))
                                {
                                    icomponent3.Master.Name = "qty" + iOccID;
                                }
                            }
                            else
                            {
                                CustomPartProperty.Create(icomponent3.Content.Master, "Qty", iOccID);
                                if (Settings.Default.CB_qty_nameText.Equals(true))
                                {
                                    icomponent3.Master.Name = "qty" + iOccID;
                                }
                            }
                        }

                        // The reference component gets the same count as its twins. The count is
                        // stored on the part inside the component.
                        if (component.Content.Master.CustomProperties.ContainsKey("Qty"))
                        {

                            component.Content.Master.CustomProperties["Qty"].Value = iOccID;
                        }
                        else
                        {
                            CustomPartProperty.Create(component.Content.Master, "Qty", iOccID);
                        }
                    }
                }
                // No candidate had the same rounded volume, so the reference counts alone. iOccID
                // is still 1, which gives Qty 1 and, with the naming option on, the name "qty1".
                if (!(X_Match))
                {
                    if (component.Content.Master.CustomProperties.ContainsKey("Qty"))
                    {
                
                        component.Content.Master.CustomProperties["Qty"].Value = iOccID;
                        if (Settings.Default.CB_qty_nameText.Equals(true))
                        {
                            component.Master.Name = "qty" + iOccID;
                        }
                    }
                    else
                    {
                        CustomPartProperty.Create(component.Content.Master, "Qty", iOccID);
                        if (Settings.Default.CB_qty_nameText.Equals(true))
                        {
                            component.Master.Name = "qty" + iOccID;
                        }
                    }
                }
                var bodies_test = mainPart.Bodies;
            }

        }
    }
}
