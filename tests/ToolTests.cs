/*
 * These tests drive the add-in's tools as a user would: run the tool command, set its option
 * controls, pick faces or edges with the active tool, then run the validate command or the tool
 * guide's single button. The expected volumes are worked out from the geometry, so added tenons,
 * cut mortises and holes, and rounded corners are checked to twelve decimal places. Curved results
 * are compared with the areas of the polygons that draw them, as SectorArea and the inline
 * formulas give. Several validations run under the fr-FR culture to check number reading there.
 */
using System;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Xunit;

namespace Tests
{
    /// <summary>The tools with option panels: each sets its options, makes the selection its tool
    /// asks for and runs its validate command.</summary>
    public class ToolTests : AddInTest
    {
        /// <summary>
        /// The prefix of every command id used below; each call joins it with the command name.
        /// </summary>
        const string Id = "SheetWorks_v25r1.";

        /// <summary>
        /// The tool the active window is running; it is null once a tool has finished, as the
        /// material test checks.
        /// </summary>
        static Tool ActiveTool => Window.ActiveWindow.ActiveTool;

        /// <summary>The area of a ring sector whose arcs are drawn as n chords.</summary>
        static double SectorArea(double outer, double inner, double angle, int n) => n / 2.0 * (outer * outer - inner * inner) * Math.Sin(angle / n);

        /// <summary>With a coordinate system at each part's origin, or none (the placements map
        /// the parts).</summary>
        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TenonTubeMultipleUnitesQtyTenonsIntoTheTubeAndCutsTheirMortisesFromThePlate(bool systems)
        {
            Document doc = NewDocument();
            // a tube (radius 20 mm, wall 2 mm) standing on a 10 mm plate, both placed away from the origin
            var rings = new ITrimmedCurve[] { CurveSegment.Create(Circle.Create(Frame.World, 0.02)), CurveSegment.Create(Circle.Create(Frame.World, 0.018)) };
            // Both parts get the same placement, so in part space the tube stands on the plate's
            // top face at z = 0.
            Matrix at = Matrix.CreateTranslation(Vector.Create(0.2, 0.1, 0));
            Component tube = AddPart(doc.MainPart, "tube", Body.ExtrudeProfile(new Profile(Plane.PlaneXY, rings), 0.1), at);
            Component plate = AddPart(doc.MainPart, "plate", Box(0.1, 0.1, 0.01, Vector.Create(-0.05, -0.05, -0.01)), at);
            if (systems)
            {
                CoordinateSystem.Create(tube.Template, "origin", Frame.World);
                CoordinateSystem.Create(plate.Template, "origin", Frame.World);
            }
            DesignBody tubeBody = tube.Template.Bodies.First(), plateBody = plate.Template.Bodies.First();
            // Volumes before the run, measured on the template bodies that the tool changes.
            double tubeVolume = tubeBody.Shape.Volume, plateVolume = plateBody.Shape.Volume;

            Run(Id + "TenonTubeMultiple");
            TenonTubeMultipleQtySpinBox.Value = 4;
            TenonTubeMultipleLengthSpinBox.Value = 20;
            // The outer cylinder: its radius of 0.02 passes the 0.019 test, while the 0.018 inner
            // wall does not.
            IDesignFace side = tube.Content.Bodies.First().Faces.First(f => f.Shape.Geometry is Cylinder c && c.Radius > 0.019);
            IDesignFace top = plate.Content.Bodies.First().Faces.First(f => f.Shape.Geometry is Plane p && p.Frame.DirZ == Direction.DirZ);
            // The pick point lies on the outer wall. The tube axis is at (0.2, 0.1), so x = 0.18
            // is 20 mm off it on the −X side, 5 mm up.
            ActiveTool.Pick(side, Point.Create(0.18, 0.1, 0.005));
            // The plate face with a +Z normal, the one the tube stands on.
            ActiveTool.Pick(top);
            // the default gap "0.2" read on a system that writes decimals with a comma
            InCulture("fr-FR", () => Run(Id + "TenonTubeMultipleValidate"));

            // tenons: 20 mm of arc on the 20 mm radius (1 rad), mortises 0.1 mm wider (the half gap), both 10 mm deep
            double tenon = SectorArea(0.02, 0.018, 1, 3) * 0.01, mortise = SectorArea(0.02, 0.018, 0.0201 / 0.02, 3) * 0.01;
            // With n = 3 chords over 1 rad, SectorArea gives 1.5 × (0.0004 − 0.000324) × sin(1/3)
            // ≈ 3.73e-5 m². Each tenon therefore adds about 3.73e-7 m³ at 10 mm deep.
            Assert.Equal(tubeVolume + 4 * tenon, tubeBody.Shape.Volume, 12);
            Assert.Equal(plateVolume - 4 * mortise, plateBody.Shape.Volume, 12);
            // Besides changing the main bodies, each part also holds four bodies named tenon or
            // mortaise.
            Assert.Equal(4, tube.Template.Bodies.Count(b => b.Name == "tenon"));
            Assert.Equal(4, plate.Template.Bodies.Count(b => b.Name == "mortaise"));
            // Both bodies must stay closed solids after the union and the cuts.
            Assert.True(tubeBody.Shape.IsClosed && plateBody.Shape.IsClosed);
        }

        [Fact]
        public void TenonTubeMultipleValidateIsDisabledWithNoWindowOpen()
        {
            NewDocument();
            // Closing the only window leaves no active window, which the command's update must
            // treat as disabled.
            Window.ActiveWindow.Close();
            Command validate = Command.GetCommand(Id + "TenonTubeMultipleValidate");

            // Update is called directly and the enabled flag is read afterwards.
            validate.Update();

            Assert.False(validate.IsEnabled);
        }

        [Fact]
        public void TenonMultipleMatrixSetsItsToolWithTheCornerHoleOptionAndTheValidateButton()
        {
            NewDocument();
            // Set before the run, because starting the tool reads it into the corner-hole check
            // box.
            Settings.Default.CBOptionPercageMortaise = true;

            Run(Id + "TenonMultipleMatrix");

            Assert.True(HoleDiameterCornerCheckBox.Command.IsChecked);
            // The tool guide shows exactly one button, the validate command.
            Assert.Equal(Id + "TenonMultipleMatrixValidate", ActiveTool.ToolGuideLayout.Buttons.Single().Name);
        }

        [Theory]
        [InlineData(true)]
        [InlineData(false)]
        public void TenonMultipleMatrixValidateMakesQtyTenonsAndMortisesWithCornerHoles(bool systems)
        {
            Document doc = NewDocument();
            // a 5 mm upright, 100 mm wide, standing on a 5 mm base plate
            Matrix at = Matrix.CreateTranslation(Vector.Create(0.3, -0.1, 0.02));
            Component upright = AddPart(doc.MainPart, "upright", Box(0.005, 0.1, 0.05), at);
            Component basePlate = AddPart(doc.MainPart, "base", Box(0.1, 0.2, 0.005, Vector.Create(-0.05, -0.05, -0.005)), at);
            if (systems)
            {
                CoordinateSystem.Create(upright.Template, "origin", Frame.World);
                // a second system on the tenon part: the mortise is placed by the base's own system
                CoordinateSystem.Create(upright.Template, "side", Frame.Create(Point.Create(0.1, 0, 0), Direction.DirY, Direction.DirZ));
                CoordinateSystem.Create(basePlate.Template, "origin", Frame.World);
            }
            DesignBody uprightBody = upright.Template.Bodies.First(), baseBody = basePlate.Template.Bodies.First();
            double uprightVolume = uprightBody.Shape.Volume, baseVolume = baseBody.Shape.Volume;
            Settings.Default.CBOptionPercageMortaise = true;

            Run(Id + "TenonMultipleMatrix");
            TenonMultipleQtySpinBox.Value = 3;
            IDesignFace bottom = upright.Content.Bodies.First().Faces.First(f => f.Shape.Geometry is Plane p && p.Frame.DirZ == -Direction.DirZ);
            IDesignFace top = basePlate.Content.Bodies.First().Faces.First(f => f.Shape.Geometry is Plane p && p.Frame.DirZ == Direction.DirZ);
            ActiveTool.Pick(bottom);
            ActiveTool.Pick(top);
            // The single tool-guide button runs the validation, under fr-FR.
            InCulture("fr-FR", () => ActiveTool.ToolGuideLayout.Buttons.Single().Execute());

            // tenons 5 x 30 mm, mortises 0.2 mm wider each side, both 5 mm deep (the Height option);
            // a 2 mm hole (16 sides) at each mortise corner, three quarters of it outside the mortise
            double hole = 0.75 * 8 * 0.001 * 0.001 * Math.Sin(Math.PI / 8) * 0.005;
            // Each tenon adds 0.005 × 0.03 × 0.005 = 7.5e-7 m³.
            Assert.Equal(uprightVolume + 3 * 0.005 * 0.03 * 0.005, uprightBody.Shape.Volume, 12);
            // Each mortise removes 0.0054 × 0.0304 × 0.005 ≈ 8.21e-7 m³ plus four holes. A
            // 16-sided hole of radius 1 mm has area 8 × 1e-6 × sin(π/8) ≈ 3.06e-6 m²; three
            // quarters of that, 5 mm deep, is ≈ 1.15e-8 m³.
            Assert.Equal(baseVolume - 3 * (0.0054 * 0.0304 * 0.005 + 4 * hole), baseBody.Shape.Volume, 12);
        }

        [Fact]
        public void CreateGravureValidateNotesThePartNameNumberedOnEachPickedPlanarFace()
        {
            Document doc = NewDocument();
            // The main part's name is the text each note carries, numbered by pick.
            doc.MainPart.Name = "Bracket";
            var rings = new ITrimmedCurve[] { CurveSegment.Create(Circle.Create(Frame.World, 0.02)) };
            DesignBody plate = DesignBody.Create(doc.MainPart, "plate", Box(0.1, 0.05, 0.005));
            DesignBody rod = DesignBody.Create(doc.MainPart, "rod", Body.ExtrudeProfile(new Profile(Plane.PlaneXY, rings), 0.1));

            Run(Id + "CreateGravureOption");
            // The height is typed as 8 and comes out on the notes as 0.008 m.
            HeightPoliceTextBox.Command.Text = "8";
            // Index 1 selects Arial from the two fonts offered.
            FontComboBox.Command.ControlState = ComboBoxState.CreateFixed(new[] { "Gunplay", "Arial" }, 1);
            DesignFace top = plate.Faces.First(f => f.Shape.Geometry is Plane p && p.Frame.DirZ == Direction.DirZ);
            DesignFace end = plate.Faces.First(f => f.Shape.Geometry is Plane p && p.Frame.DirZ == Direction.DirX);
            // Picking the rod's cylindrical face returns null: only planar faces are taken.
            Assert.Null(ActiveTool.Pick(rod.Faces.First(f => f.Shape.Geometry is Cylinder)));
            // The top face is picked first, then the end face; the numbers follow this order.
            ActiveTool.Pick(top);
            ActiveTool.Pick(end);
            Run(Id + "CreateGravureValidate");

            var planes = doc.MainPart.DatumPlanes.Where(d => d.Name == "Annotation Plane").ToList();
            Assert.Equal(new[] { "Bracket-1", "Bracket-2" }, planes.Select(d => d.Notes.Single().Text));
            Assert.All(planes.Select(d => d.Notes.Single()), n => Assert.True(n.Height == 0.008 && n.FontName == "Arial"));
            // Each note sits at the centre of its face: the top face of the 100 × 50 × 5 mm plate
            // at (0.05, 0.025, 0.005), and the +X end face at (0.1, 0.025, 0.0025).
            Assert.True(planes[0].Notes.Single().Position == Point.Create(0.05, 0.025, 0.005));
            Assert.True(planes[1].Notes.Single().Position == Point.Create(0.1, 0.025, 0.0025));
            // the imprint script is not there: nothing is run
            Assert.Empty(SpaceClaim.Api.V22.Unsupported.ScriptEnvironment.GetOrCreate(false).History);
        }

        [Fact]
        public void CreateGravureValidateNotesTheTypedTextWhenTheFileNameIsNotTicked()
        {
            Document doc = NewDocument();
            DesignBody plate = DesignBody.Create(doc.MainPart, "plate", Box(0.1, 0.05, 0.005));
            Run(Id + "CreateGravureOption");
            // With the file-name option unticked, the note text comes from the text box.
            FileNameCheckBox.Command.IsChecked = false;
            ActiveTool.Pick(plate.Faces.First(f => f.Shape.Geometry is Plane p && p.Frame.DirZ == Direction.DirZ));

            // With the text box still empty, the validation shows a message asking for a text and,
            // as the last line shows, leaves no note.
            Assert.Equal(new[] { "Veuillez saisi un texte" }, Answering(() => Run(Id + "CreateGravureValidate")));
            GravureTextBox.Command.Text = "LOT 42";
            Run(Id + "CreateGravureValidate");

            // Only the second validation left a note, carrying the typed text as is.
            Assert.Equal("LOT 42", doc.MainPart.DatumPlanes.SelectMany(d => d.Notes).Single().Text);
        }

        [Fact]
        public void CreateImprintAndCreateDecoupeRunNothingWithoutTheirScripts()
        {
            Document doc = NewDocument();
            DesignBody plate = DesignBody.Create(doc.MainPart, "plate", Box(0.1, 0.05, 0.005));

            Run(Id + "CreateImprint");
            // Both commands run with no selection: the script history stays empty, and the plate
            // keeps its six faces.
            Run(Id + "CreateDecoupe");

            Assert.Empty(SpaceClaim.Api.V22.Unsupported.ScriptEnvironment.GetOrCreate(false).History);
            Assert.Equal(6, plate.Faces.Count);
        }

        [Fact]
        public void GrugeageEdgeValidateCutsTheReliefAlongThePickedEdgeFromACopyOfTheSurface()
        {
            Document doc = NewDocument();
            Body sheet = Box(0.1, 0.05, 0.002);
            // Deleting every face except the one with a +Z normal leaves a single 100 × 50 mm
            // sheet face.
            sheet.DeleteFaces(sheet.Faces.Where(f => ((Plane)f.Geometry).Frame.DirZ != Direction.DirZ).ToList(), RepairAction.None);
            DesignBody surface = DesignBody.Create(doc.MainPart, "surface", sheet);

            Run(Id + "GrugeageEdge");
            // Validating before any edge is picked shows a message instead of cutting.
            Assert.Equal(new[] { "Veuillez sélectinner des arêtes" }, Answering(() => Run(Id + "GrugeageEdgeValidate")));
            // Picking the face returns null: this tool takes edges only.
            Assert.Null(ActiveTool.Pick(surface.Faces.Single()));
            // One of the two 100 mm edges, the one at y = 0.
            ActiveTool.Pick(surface.Edges.First(e => e.Shape.Length > 0.09 && e.Shape.StartPoint.Y == 0));
            InCulture("fr-FR", () => Run(Id + "GrugeageEdgeValidate"));

            // the 1 mm relief is centred on the edge: the 0.5 mm strip it covers is imprinted, then
            // dropped as a face under 200 mm2
            DesignBody result = doc.MainPart.Bodies.Single(b => b.Name == "new surface");
            // The new surface keeps 49.5 of the 50 mm: 0.1 × 0.0495 = 4.95e-3 m².
            Assert.Equal(0.1 * 0.0495, result.Shape.Faces.Single().Area, 12);
            // The original surface is hidden but keeps its full 0.1 × 0.05 area, so the cut is
            // made on a copy.
            Assert.False(surface.IsVisible(null));
            Assert.Equal(0.1 * 0.05, surface.Shape.Faces.Single().Area, 12);
        }

        [Fact]
        public void MaterialAllSheetValidateSetsTheChosenDatabaseMaterialOnTheSheetParts()
        {
            // Three rows of the Matiere table, in this order, each giving a name and a density.
            LoadAddInWithDatabase(Database(("Matiere", "matiere, density", new object[] { "Acier", 7850.0 }),
                ("Matiere", "matiere, density", new object[] { "Inox", 7900.0 }), ("Matiere", "matiere, density", new object[] { "Alu", 2700.0 })));
            Document doc = NewDocument();
            Component sheet = AddPart(doc.MainPart, "sheet", Box(0.1, 0.05, 0.002));
            Component other = AddPart(doc.MainPart, "block", Box(0.05, 0.05, 0.05));
            sheet.Template.ConvertToSheetMetal();

            Run(Id + "MaterialOptions");
            // The combo box is filled from the database when the options tool starts, in table
            // order.
            var materials = (ComboBoxState)MatiereComboBox.Command.ControlState;
            // Choosing Inox keeps the same list and selects Inox's index in it.
            MatiereComboBox.Command.ControlState = ComboBoxState.CreateFixed(materials.Items, materials.Items.IndexOf("Inox"));
            Run(Id + "MaterialAllSheetValidate");

            Assert.Equal(new[] { "Acier", "Inox", "Alu" }, materials.Items);
            // Only the sheet-metal part receives Inox with its 7900 density; the block keeps no
            // material.
            Assert.Equal(7900, sheet.Template.Material.Density);
            Assert.Equal("Inox", sheet.Template.Material.Name);
            Assert.Null(other.Template.Material);
            // Validating ends the tool.
            Assert.Null(Window.ActiveWindow.ActiveTool);
        }

        [Fact]
        public void FillCornerValidateRoundsThePickedCornerToTheDiameter()
        {
            Document doc = NewDocument();
            DesignBody plate = DesignBody.Create(doc.MainPart, "plate", Box(0.1, 0.05, 0.005));
            double volume = plate.Shape.Volume;

            Run(Id + "FillCorner");
            // A diameter of 20 gives the 10 mm radius used below.
            CircularCornerDiameterTextBox.Command.Text = "20";
            // The vertical edge at the corner x = 0.1, y = 0.05: both of its ends share these x
            // and y values.
            ActiveTool.Pick(plate.Edges.First(e => e.Shape.StartPoint.X == 0.1 && e.Shape.StartPoint.Y == 0.05 && e.Shape.EndPoint.X == 0.1 && e.Shape.EndPoint.Y == 0.05));
            // Four chords over a quarter turn give 2 r² sin(π/8) for the quarter disc. With r =
            // 0.01 the removed area is 1e-4 × (1 − 0.765) ≈ 2.35e-5 m², or ≈ 1.17e-7 m³ at 5 mm
            // thick.
            ActiveTool.ToolGuideLayout.Buttons.Single().Execute();

            // a 10 mm radius: the corner square less the quarter disc (drawn with 4 chords)
            Assert.Equal(volume - 0.01 * 0.01 * (1 - 2 * Math.Sin(Math.PI / 8)) * 0.005, plate.Shape.Volume, 12);
            // The rounded corner leaves exactly one cylindrical face.
            Assert.Equal(1, plate.Shape.Faces.Count(f => f.Geometry is Cylinder));
        }

        /// <summary>An L bracket 2 mm thick: an 80 mm flange, a bend (inner radius 2 mm) and a 50 mm flange.</summary>
        static Body Bracket()
        {
            Point P(double x, double z) => Point.Create(x, 0, z);
            // The centre of both bend arcs, 4 mm above the bottom face at x = 80 mm. The outer arc
            // (radius 4) and the inner arc (radius 2) each run from −π/2 to 0.
            Frame axis = Frame.Create(P(0.08, 0.004), Direction.DirX, Direction.DirZ);
            // The outline is drawn once round in the XZ plane: the bottom face, the outer bend,
            // the outer side of the upright flange up to z = 54 mm, its 2 mm top, the inner side,
            // the inner bend, and the top of the base flange back to x = 0 with its 2 mm end.
            var curves = new ITrimmedCurve[] {
                CurveSegment.Create(P(0, 0), P(0.08, 0)),
                CurveSegment.Create(Circle.Create(axis, 0.004), Interval.Create(-Math.PI / 2, 0)),
                CurveSegment.Create(P(0.084, 0.004), P(0.084, 0.054)), CurveSegment.Create(P(0.084, 0.054), P(0.082, 0.054)),
                CurveSegment.Create(P(0.082, 0.054), P(0.082, 0.004)),
                CurveSegment.Create(Circle.Create(axis, 0.002), Interval.Create(-Math.PI / 2, 0)),
                CurveSegment.Create(P(0.08, 0.002), P(0, 0.002)), CurveSegment.Create(P(0, 0.002), P(0, 0)) };
            // The sketch plane's normal is DirX × DirZ = −Y, so the 30 mm extrusion spans y from 0
            // to −0.03, which the link test relies on.
            return Body.ExtrudeProfile(new Profile(Plane.Create(Frame.Create(Point.Origin, Direction.DirX, Direction.DirZ)), curves), 0.03);
        }

        [Fact]
        public void LinkCenterFacePicksStructuresAndItsButtonLinksThem()
        {
            Document doc = NewDocument();
            Component bracket = AddPart(doc.MainPart, "bracket", Bracket());

            Run(Id + "LinkCenterFace");
            IDesignBody body = bracket.Content.Bodies.Single();
            // Picking any face of the bracket returns its whole body.
            Assert.Same(body, ActiveTool.Pick(body.Faces.First()));
            ActiveTool.ToolGuideLayout.Buttons.Single().Execute();

            // The button adds one curve to the bracket's part.
            Assert.Single(bracket.Template.Curves);
        }

        [Fact]
        public void LinkCenterFace1DrawsALineFromTheFaceCentreToTheBendLine()
        {
            Document doc = NewDocument();
            // The component is moved 0.5 m along X, but the curve is read from the template, in
            // part coordinates, so the move does not appear below.
            Component bracket = AddPart(doc.MainPart, "bracket", Bracket(), Matrix.CreateTranslation(Vector.Create(0.5, 0, 0)));
            IDesignFace bottom = bracket.Content.Bodies.Single().Faces.First(f => f.Shape.Geometry is Plane p && p.Frame.DirZ == -Direction.DirZ);
            Select(bottom);

            Run(Id + "LinkCenterFace1");

            ITrimmedCurve link = bracket.Template.Curves.Single().Shape;
            // The line starts at the bottom face's centre, where x = 0.04 is half the 80 mm flange
            // and y = −0.015 is half the 30 mm width. It ends at x = 0.08, where the bend begins,
            // at the same y.
            Assert.True(link.StartPoint == Point.Create(0.04, -0.015, 0));
            Assert.True(link.EndPoint == Point.Create(0.08, -0.015, 0));
        }
    }
}
