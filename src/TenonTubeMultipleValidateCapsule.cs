/*
 * Adds the validate button that cuts a ring of matching tenons and mortises between a cylindrical
 * face's body and a planar face's body. OnUpdate enables it only for two selected design faces,
 * and OnExecute runs the whole build in one write block. The build reads length, quantity, gap and
 * gap height from the tool-guide controls, checks the face types, finds the cylinder edge nearest
 * the click and the distance through the plate. It then draws a tenon outline and a slightly wider
 * mortise outline on the end face plane, extrudes both, and places rotated copies around the
 * circle's axis, uniting tenons into the first body and subtracting mortises from the second.
 */
using System.Drawing;
using System.Windows.Forms;

using SpaceClaim.AddInLibrary;

using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Display;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using System.Collections.Generic;
using System.Linq;
using System.Diagnostics;
using System.Windows;

namespace SpaceClaim.Api.V22.Examples
{
    #region Button Capsule Class

    /// <summary>
    /// Binds the command name to its resource text, image and hint; the tool's guide layout fetches
    /// it by CommandName to show it as a button.
    /// </summary>
    class TenonTubeMultipleValidateCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.TenonTubeMultipleValidate";

        public TenonTubeMultipleValidateCapsule()
            : base(CommandName, Resources.TenonTubeValidateText, Resources.validate, Resources.TenonTubeValidateHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            // Enabled only when a window is open with exactly two design faces selected: the tube
            // face and the plate face.
            command.IsEnabled = Window.ActiveWindow != null && Window.ActiveWindow.GetAllSelectedIDesignFaces().Count() == 2;
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            TenonTubeMultipleValidate();

        }


        /// <summary>
        /// All inputs are read at click time, so control changes take effect on the next click; a
        /// failed face check shows a message and returns before any datum or body is created.
        /// </summary>
        private static void TenonTubeMultipleValidate()
        {
            Window window = Window.ActiveWindow;
            // The window is captured before the task, and every document change happens inside one
            // write block named after the command.
            WriteBlock.ExecuteTask(CommandName, () =>
            {
                if (window == null) return;
                {
                    Part part = window.Document.MainPart;

                    Debug.Assert(part != null, "part != null");

                    // Spin box values are divided by 1000 to get metres, so the default 30 becomes
                    // 0.03.
                    double TenonTubeMultipleLength = TenonTubeMultipleLengthSpinBox.Value / 1000;

                    // Quantity is the number of tenon and mortise pairs placed around the axis;
                    // the spin box is created with range 1 to 20.
                    int TenonTubeMultipleQty = TenonTubeMultipleQtySpinBox.Value;

                    // A dot or a comma is read as the decimal separator, whatever the culture.
                    double GapHeight = GapHeightTextBox.Command.Number() / 1000 ;

                    // The default gap text "0.2" becomes 0.0002; only half of it is added to the
                    // arc length used for the mortise.
                    double TenonTubeMultipleGap = TenonTubeMultipleGapTextBox.Command.Number() / 1000;

                    // Initial point Mouse selection :
                    Window _presenter = Window.ActiveWindow;

                    // Get all the items currently selected
                    System.Collections.Generic.ICollection<IDocObject> _preselection = _presenter.ActiveContext.Selection;
                    // The copy allows indexing: element 0 must be the cylindrical face and element
                    // 1 the planar face, as the checks below require.
                    List<IDocObject> selection = new List<IDocObject>();
               

                    // Add all these items to a list
                    foreach (IDocObject item in _preselection)
                    {
                        selection.Add(item);
                    }

                    //Get the first face
                    IDesignFace face1 = selection[0] as IDesignFace;
                    IDesignFace face2 = selection[1] as IDesignFace;

                    IDesignBody body1 = face1.Parent;
                    IDesignBody body2 = face2.Parent;

                    // Tenons are united into the first face's master shape and mortises subtracted
                    // from the second's, so these shapes are the ones edited.
                    var _plateShape = body1.Master.Shape;
                    var _holesShape = body2.Master.Shape;

                    // Parts owning the master bodies; the datum plane, the mortise axis and the
                    // new tenon and mortise design bodies are created in them.
                    Part part1 = body1.Master.Parent; // part is body's parent
                    Part part2 = body2.Master.Parent;

                    // Selection order matters: picking the plane first stops here with a message.
                    if ((face1.Shape.Geometry is SpaceClaim.Api.V22.Geometry.Cylinder) == false)
                    {
                        System.Windows.Forms.MessageBox.Show("La sélection 1 doit être une face cylindrique");
                        return;
                    }

                    if ((face2.Shape.Geometry is Plane) == false)
                    {
                        System.Windows.Forms.MessageBox.Show("La sélection 2 doit être une face plane");
                        return;
                    }

                    // Get mouse position :
                    var selectionPoint = Window.ActiveWindow.ActiveContext.GetSelectionPoint(face1).Value;

                    // Distance automatique :
                    IDesignEdge tenonEdge = null;
                    // Picks the edge of the cylindrical face nearest the click; for a cylinder
                    // bounded by two end circles this chooses which end gets the slots.
                    double minDistance = double.PositiveInfinity;
                    var tenonEdges = face1.Edges;

                    double distance = double.PositiveInfinity;

                    double closestDistance = 0;
                    foreach (var edge in tenonEdges)
                    {
                        // ProjectPoint gives the nearest point on the edge, and its distance to
                        // the click point is what gets compared.
                        var closestPoint = edge.Shape.ProjectPoint(selectionPoint);
                        var dist = (closestPoint.Point.Vector - selectionPoint.Vector).Magnitude;
                        // Find the minimum distance
                        if (dist < minDistance)
                        {
                            minDistance = dist;
                            tenonEdge = edge;
                        }
                    }

                    // Kept for its circle, whose axis later becomes the rotation axis.
                    IDesignEdge outerTenonEdge = tenonEdge;


                    // Get Face Edges enable to filter outer edge (external circle) 
                    var faces = tenonEdge.Faces;
                    List<double> tenonEdgesRadiuses = new List<double>();
                    IDesignFace FaceTenonCercle = null;
                    // Of the faces meeting that edge, the one with the smallest area is taken as
                    // the end face whose plane and edges the outlines use.
                    double FaceTenonCercleMini = double.PositiveInfinity;

                    foreach (var faceTenon in faces)
                    {

                        var FaceTenonCercleMax = faceTenon.Shape.Area;
                        if (FaceTenonCercleMax < FaceTenonCercleMini)
                        {
                            FaceTenonCercleMini = FaceTenonCercleMax;
                            FaceTenonCercle = faceTenon;
                        }
                    }

                    ICollection<IDesignEdge> outerTenonEdges = FaceTenonCercle.Edges;
                    // The first two edges of that face are expected to be its two circles; the
                    // arcs of both outlines are cut from them.
                    IDesignEdge[] outerTenonEdgesArray = outerTenonEdges.ToArray();

                    // Segments 1 to 4 make the tenon outline and 5 to 8 the wider mortise outline:
                    // one arc on each circle, joined by two straight sides.
                    CurveSegment GapTenonSegment1 = null;
                    CurveSegment GapTenonSegment2 = null;
                    CurveSegment GapTenonSegment3 = null;
                    CurveSegment GapTenonSegment4 = null;
                    CurveSegment GapTenonSegment5 = null;
                    CurveSegment GapTenonSegment6 = null;
                    CurveSegment GapTenonSegment7 = null;
                    CurveSegment GapTenonSegment8 = null;

                    double outerTenonEdgeLength = outerTenonEdgesArray[0].Shape.Length;
                    // Cylinderdia holds the cylinder's radius, so an arc length divided by it
                    // gives an angle in radians.
                    double Cylinderdia = face1.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Cylinder>().Radius;
                    // With length 0.03, gap 0.0002 and radius 0.02, TenonTubeGapZoom is 1.5, so
                    // tenon arcs span -0.75 to 0.75; TenonTubeGapZoomd is (0.03 + 0.0001) / 0.02 =
                    // 1.505, so mortise arcs span -0.7525 to 0.7525. Both are centred on circle
                    // parameter 0, and the same angles are used on both circles.
                    double TenonTubeGapZoom = TenonTubeMultipleLength / Cylinderdia;
                    double TenonTubeGapZoomd = (TenonTubeMultipleLength + TenonTubeMultipleGap / 2) / Cylinderdia;
                    double TenonTubeGapZoomdh = -0.5 * TenonTubeGapZoomd;
                    double TenonTubeGapZoomh = 0.5 * TenonTubeGapZoomd;
                    double TenonTubeGapZoomg = -0.5 * TenonTubeGapZoom;
                    double TenonTubeGapZoomd2 = 0.5 * TenonTubeGapZoom;


                    // The edge type is tested by class name; a non-circle edge leaves its segment
                    // null. The arc is built on the master geometry over the tenon interval.
                    if (outerTenonEdgesArray[0].Shape.Geometry.GetType().Name == "Circle")
                    {
                        var _outerTenonEdgesArray0 = outerTenonEdgesArray[0].Master.Shape.Geometry;
                        GapTenonSegment1 = CurveSegment.Create(_outerTenonEdgesArray0, Interval.Create(TenonTubeGapZoomg, TenonTubeGapZoomd2));


                    }
                    if (outerTenonEdgesArray[1].Shape.Geometry.GetType().Name == "Circle")
                    {
                        var _outerTenonEdgesArray1 = outerTenonEdgesArray[1].Master.Shape.Geometry;
                        GapTenonSegment2 = CurveSegment.Create(_outerTenonEdgesArray1, Interval.Create(TenonTubeGapZoomg, TenonTubeGapZoomd2));
                    }

                    // Pairs arc ends for the straight sides: if arc 1's start lies farther from
                    // arc 2's start than from its end, the arcs run opposite ways, so arc 1 is
                    // reversed before joining start to start and end to end.
                    if ((GapTenonSegment1.StartPoint - GapTenonSegment2.StartPoint).Magnitude > (GapTenonSegment1.StartPoint - GapTenonSegment2.EndPoint).Magnitude)
                    {
                        var _GapTenonSegment1 = GapTenonSegment1.CreateReversedCopy();
                        GapTenonSegment3 = CurveSegment.Create(_GapTenonSegment1.StartPoint, GapTenonSegment2.StartPoint);
                        GapTenonSegment4 = CurveSegment.Create(_GapTenonSegment1.EndPoint, GapTenonSegment2.EndPoint);
                    }
                    // Here the arcs already run the same way, so the sides join matching ends
                    // directly.
                    if ((GapTenonSegment1.StartPoint - GapTenonSegment2.StartPoint).Magnitude < (GapTenonSegment1.StartPoint - GapTenonSegment2.EndPoint).Magnitude)
                    {
                        GapTenonSegment3 = CurveSegment.Create(GapTenonSegment1.StartPoint, GapTenonSegment2.StartPoint);
                        GapTenonSegment4 = CurveSegment.Create(GapTenonSegment1.EndPoint, GapTenonSegment2.EndPoint);
                    }

                    if (outerTenonEdgesArray[0].Shape.Geometry.GetType().Name == "Circle")
                    {
                        var _outerTenonEdgesArray0 = outerTenonEdgesArray[0].Master.Shape.Geometry;
                        // Built like segments 1 and 2 but over the wider mortise interval.
                        GapTenonSegment5 = CurveSegment.Create(_outerTenonEdgesArray0, Interval.Create(TenonTubeGapZoomdh, TenonTubeGapZoomh), true);
                    }
                    if (outerTenonEdgesArray[1].Shape.Geometry.GetType().Name == "Circle")
                    {
                        var _outerTenonEdgesArray1 = outerTenonEdgesArray[1].Master.Shape.Geometry;
                        GapTenonSegment6 = CurveSegment.Create(_outerTenonEdgesArray1, Interval.Create(TenonTubeGapZoomdh, TenonTubeGapZoomh), true);
                    }


                    // Same end pairing as above, for the mortise outline.
                    if ((GapTenonSegment5.StartPoint - GapTenonSegment6.StartPoint).Magnitude > (GapTenonSegment5.StartPoint - GapTenonSegment6.EndPoint).Magnitude)
                    {
                        var _GapTenonSegment5 = GapTenonSegment5.CreateReversedCopy();
                        GapTenonSegment7 = CurveSegment.Create(_GapTenonSegment5.StartPoint, GapTenonSegment6.StartPoint);
                        GapTenonSegment8 = CurveSegment.Create(_GapTenonSegment5.EndPoint, GapTenonSegment6.EndPoint);
                    }
                    if ((GapTenonSegment5.StartPoint - GapTenonSegment6.StartPoint).Magnitude < (GapTenonSegment5.StartPoint - GapTenonSegment6.EndPoint).Magnitude)
                    {
                        GapTenonSegment7 = CurveSegment.Create(GapTenonSegment5.StartPoint, GapTenonSegment6.StartPoint);
                        GapTenonSegment8 = CurveSegment.Create(GapTenonSegment5.EndPoint, GapTenonSegment6.EndPoint);
                    }


                    // Select top face to compute extrusion length :
                    var faces2 = face2.Parent.Faces;
                    // Measures the plate: among the second body's planar faces parallel to the
                    // selected plane, the nearest one at a positive distance. A 5 mm plate gives
                    // 0.005; the selected face itself is at distance 0 and skipped.
                    var minDistance2 = double.PositiveInfinity;
                    List<double> Faces2Distance = new List<double>();
                    // A plane's normal is the same everywhere, so evaluating at parameter (0, 0)
                    // is enough to get its direction.
                    var closestPoint2 = face2.Shape.Geometry.Evaluate(PointUV.Create(0, 0));
                    var direction2 = closestPoint2.Normal.UnitVector.Direction;
                    foreach (var face in faces2)
                    {
                        if ((face.Shape.Geometry is SpaceClaim.Api.V22.Geometry.Plane) == false) continue;

                        var closestPointFaces = face.Shape.Geometry.Evaluate(PointUV.Create(0, 0));

                        if (!closestPointFaces.Normal.UnitVector.Direction.IsParallel(direction2)) continue;

                        var dist2 = face.Shape.GetClosestSeparation(face2.Shape).Distance;

                        if (dist2 <= 0) continue;

                        if (dist2 >= minDistance2) continue;

                        minDistance2 = dist2;
                        // Only distances that beat the current minimum are added, so after
                        // sorting, element 0 is the smallest.
                        Faces2Distance.Add(dist2);

                    }


                    Faces2Distance.Sort();
                    double distance2 = Faces2Distance[0];

                    var _tenonSurface = FaceTenonCercle.Shape;
                    var _closestSurface = face2.Shape;

                    bool tenonSurfaceIsReversed = _tenonSurface.IsReversed;
                    bool closestSurfaceIsReversed = _closestSurface.IsReversed;

                    double TenonTubeGapHeight = 0;
                    double TenonTubeGapHeight2 = 0;

                    // The tenon and mortise height signs follow the end face orientation so the
                    // extrusions point into the plate.
                    if (tenonSurfaceIsReversed == false) TenonTubeGapHeight = distance2;
                    if (tenonSurfaceIsReversed == false) TenonTubeGapHeight2 = distance2;

                    if (tenonSurfaceIsReversed == true) TenonTubeGapHeight = -distance2;
                    if (tenonSurfaceIsReversed == true) TenonTubeGapHeight2 = -distance2;

                    // The tenon and mortise loops stay in separate lists so each becomes its own
                    // profile.
                    var tenonCurves = new List<ITrimmedCurve>();
                    var tenonCurves2 = new List<ITrimmedCurve>();
                    tenonCurves.Add(GapTenonSegment1);
                    tenonCurves.Add(GapTenonSegment2);
                    tenonCurves.Add(GapTenonSegment3);
                    tenonCurves.Add(GapTenonSegment4);
                    tenonCurves2.Add(GapTenonSegment5);
                    tenonCurves2.Add(GapTenonSegment6);
                    tenonCurves2.Add(GapTenonSegment7);
                    tenonCurves2.Add(GapTenonSegment8);

                    // The component owning each selected face supplies the coordinate systems and
                    // placement used in the transforms below.
                    IComponent component1 = selection[0].GetAncestor<Component>();
                    IComponent component2 = selection[1].GetAncestor<Component>();
                    ICollection<ICoordinateSystem> CoordinatesSystems1 = component1.Content.CoordinateSystems;
                    ICollection<ICoordinateSystem> CoordinatesSystems2 = component2.Content.CoordinateSystems;

                    // Frames of both components go into one list, so component 2's first frame
                    // sits at index CoordinatesSystems1.Count, for example index 2 when component
                    // 1 has two coordinate systems.
                    List<Frame> framesList = new List<Frame>();

                    CoordinateSystem syscord_base = null;

                    foreach (ICoordinateSystem item in CoordinatesSystems1)
                    {
                        framesList.Add(item.Frame);
                    }

                    foreach (ICoordinateSystem item in CoordinatesSystems2)
                    {
                        framesList.Add(item.Frame);
                    }


                    // Each component is mapped by its own first coordinate system; one with none,
                    // by its placement (the frame of a system at its part's origin).
                    Matrix mapping1 = CoordinatesSystems1.Count > 0 ? Matrix.CreateMapping(framesList[0]) : component1.Master.Placement;
                    Matrix mapping2 = CoordinatesSystems2.Count > 0 ? Matrix.CreateMapping(framesList[CoordinatesSystems1.Count]) : component2.Master.Placement;

                    // Get Matrix & inverted Matrix for Extrude:
                    Matrix _componentMatrix = ((IDocObject)component1).TransformToMaster;

                    Matrix _component1MasterMatrix = component1.Master.Placement;
                    Matrix _component2MasterMatrix = component2.Master.Placement;


                    // The end face's plane carries the sketch: a datum plane named "monplan" is
                    // made from it in part1 and moved by the inverse of component 1's placement,
                    // and both profiles use its plane.
                    var planeFaceShape = FaceTenonCercle.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Plane>();

                    var DatumPlane1 = DatumPlane.Create(part1, "monplan", planeFaceShape);

                    DatumPlane1.Transform(_component1MasterMatrix.Inverse);

                    var EXTRUDETenonProfile1 = new Profile(DatumPlane1.Shape.Geometry, tenonCurves);
                    var EXTRUDETenonProfile2 = new Profile(DatumPlane1.Shape.Geometry, tenonCurves2);

                    // Extrude in local space for local origin
                    var EXTRUDETenonBody1 = Body.ExtrudeProfile(EXTRUDETenonProfile1, TenonTubeGapHeight + GapHeight);
                    // The tenon rises by the plate distance plus GapHeight, the mortise by the
                    // plate distance alone; with the default text "0" both are 0.005 for a 5 mm
                    // plate.
                    var EXTRUDETenonBody2 = Body.ExtrudeProfile(EXTRUDETenonProfile2, TenonTubeGapHeight2);

                    // The mortise template is moved by mapping1, then by the inverse of component
                    // 2's placement, before any copies are made, so every mortise copy starts from
                    // this pose.
                    EXTRUDETenonBody2.Transform(mapping1);
                    EXTRUDETenonBody2.Transform(_component2MasterMatrix.Inverse);

                    // Create Axis to rotate the cercle for each new hole :
                    var tenonFaceCercle = outerTenonEdge.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Circle>();

                    var axis_tenon = tenonFaceCercle.Axis;

                    // The circle's axis is kept as two datum lines: one in the main part moved by
                    // the inverse of mapping1, one in part2 moved by the inverse of component 2's
                    // placement. Tenon and mortise rotations each use their own line.
                    var axisTenonLine = DatumLine.Create(part, "AxeTenon", axis_tenon);
                    axisTenonLine.Transform(mapping1.Inverse);

                    var axisMortaiseLine = DatumLine.Create(part2, "AxeMortaise", axis_tenon);
                    axisMortaiseLine.Transform(_component2MasterMatrix.Inverse);

                    // One full turn of about 2π split into equal steps: 3 pairs give about 2.0944
                    // radians, 120 degrees apart.
                    var rotation = (6.28319) / TenonTubeMultipleQty;

                    Body newTenonBody = null;
                    Body newtenonBody1 = null;

                    // Each pass stores a copy of the current template as a new design body, then
                    // rotates the template one step so the next copy lands one position further
                    // round; the first copies sit at the unrotated position.
                    foreach (var i in Enumerable.Range(1, TenonTubeMultipleQty))
                    {
                        // The datum lines never move, so these matrices are the same on every
                        // pass.
                        var matrix = Matrix.CreateRotation(axisTenonLine.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>(), rotation);
                        var matrix2 = Matrix.CreateRotation(axisMortaiseLine.Shape.GetGeometry<SpaceClaim.Api.V22.Geometry.Line>(), rotation);

                        // Create first Tenon
                        newTenonBody = EXTRUDETenonBody1.Copy();

                        DesignBody newTenonDesignBody1 = DesignBody.Create(part1, "tenon", newTenonBody);

                        EXTRUDETenonBody1.Transform(matrix);

                        // Mortaise :
                        newtenonBody1 = EXTRUDETenonBody2.Copy();

                        DesignBody newTenonDesignBody = DesignBody.Create(part2, "mortaise", newtenonBody1);

                        EXTRUDETenonBody2.Transform(matrix2);

                        // Each tenon copy is also united into the first selected body's master
                        // shape, and each mortise copy is subtracted from the second's.
                        _plateShape.Unite(new Body[]
                        {
                             newTenonBody
                         });

                        _holesShape.Subtract(new Body[] {
                             newtenonBody1
                         });
                      }
                    // The helper datums are removed once all copies are placed; the extruded
                    // templates were never added to the document as design bodies.
                    axisTenonLine.Delete(); // Delete the datum line
                    axisMortaiseLine.Delete(); // Delete the datum line
                    DatumPlane1.Delete();
                }
            });
        }
      }
    #endregion
}
