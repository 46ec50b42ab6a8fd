/*
 * Xunit tests that build small documents of plates, rectangular tubes, blocks and bent plates in
 * code and run one add-in command each through Run. They then assert on layers, custom properties,
 * part types, component trees and world positions. Geometry comes from Tube and RoundedRectangle
 * here, plus Box, SharpBracket and BentPlate from the base class. Property, Listed, OnLayer and
 * WorldCentres read or set the state the assertions check. Commands that show dialogs run inside
 * Answering, which supplies the replies and returns the messages shown.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Xunit;

namespace Tests
{
    /// <summary>Classification, sheet-metal conversion and structure commands.</summary>
    public class ClassificationTests : AddInTest
    {
        /// <summary>A rectangular tube along Z: outer section w x h with corner radius r, wall t
        /// (inner corners concentric), length l; sizes in metres.</summary>
        static Body Tube(double w, double h, double t, double r, double l)
        {
            // The outer rounded rectangle and an inner one inset by t on every side form two
            // loops, so the extrusion is hollow. The inner corner radius r - t keeps the corners
            // concentric, so r must exceed t. Example: Tube(0.08, 0.04, 0.003, 0.006, 1.0) gives
            // an outer 80x40 loop with r6 and an inner 74x34 loop with r3.
            var curves = RoundedRectangle(w, h, r).Concat(RoundedRectangle(w - 2 * t, h - 2 * t, r - t)).ToList();
            // The profile lies in the XY plane, so extruding it by l gives a tube of length l
            // along Z.
            return Body.ExtrudeProfile(new Profile(Plane.PlaneXY, curves), l);
        }

        /// <summary>
        /// Yields one closed loop centred on the origin, as four quarter arcs alternating with four
        /// straight sides.
        /// </summary>
        static IEnumerable<ITrimmedCurve> RoundedRectangle(double w, double h, double r)
        {
            // x and y are the corner-arc centres: half the size minus the radius. For w = 0.08 and
            // r = 0.006, x = 0.034.
            double x = w / 2 - r, y = h / 2 - r;
            // The centres run counter-clockwise from the +X+Y corner, so corner i's arc covers the
            // angles from i·90° to (i+1)·90°.
            var centres = new[] { Point.Create(x, y, 0), Point.Create(-x, y, 0), Point.Create(-x, -y, 0), Point.Create(x, -y, 0) };
            for (int i = 0; i < 4; i++)
            {
                // a is the start angle of quarter i: 0, π/2, π, 3π/2.
                double a = i * Math.PI / 2;
                Point c = centres[i], next = centres[(i + 1) % 4];
                // d is the radius vector at the arc's end angle a + π/2. Added to c it gives this
                // arc's end; added to next it gives the next arc's start. For i = 0, d = (0, r),
                // so the side runs from (x, y + r) to (-x, y + r), which is the top edge at h/2.
                Vector d = Vector.Create(Math.Cos(a + Math.PI / 2), Math.Sin(a + Math.PI / 2), 0) * r;
                // The circle's frame has X along DirX, so the interval is an angle measured from
                // +X.
                yield return CurveSegment.Create(Circle.Create(Frame.Create(c, Direction.DirX, Direction.DirY), r), Interval.Create(a, a + Math.PI / 2));
                // Each side ends where the next arc begins, so the loop is closed after the fourth
                // pass.
                yield return CurveSegment.Create(c + d, next + d);
            }
        }

        /// <summary>
        /// Returns null for an absent key rather than throwing, so tests can assert with
        /// Assert.Null that a property was never written.
        /// </summary>
        static string Property(Part part, string key) => part.CustomProperties.ContainsKey(key) ? part.CustomProperties[key].Value.ToString() : null;

        /// <summary>
        /// The document mixes a 5 mm plate, an 80x40x3 tube placed 0.5 m along X, a 10 mm cube and
        /// a loose 4 mm body in the main part. The loose body's classification is stored on the
        /// main part itself.
        /// </summary>
        [Fact]
        public void ClassifyScriptSheetSortsPlateTubeAndSmallPart()
        {
            Document doc = NewDocument();
            Component plate = AddPart(doc.MainPart, "plate", Box(0.3, 0.2, 0.005));
            Component tube = AddPart(doc.MainPart, "tube", Tube(0.08, 0.04, 0.003, 0.006, 1.0), Matrix.CreateTranslation(Vector.Create(0.5, 0, 0)));
            Component small = AddPart(doc.MainPart, "small", Box(0.01, 0.01, 0.01));
            DesignBody loose = DesignBody.Create(doc.MainPart, "loose", Box(0.2, 0.1, 0.004, Vector.Create(0, 0.5, 0)));

            // Runs with nothing selected, over everything in the document.
            Run("SheetWorks_v25r1.ClassifyScriptSheet");

            Assert.Equal("sheet", loose.Layer.Name);
            Assert.Equal("sheet", Property(doc.MainPart, "classification"));
            Assert.Equal("sheet", plate.Template.Bodies.First().Layer.Name);
            Assert.Equal("sheet", Property(plate.Template, "classification"));
            Assert.Equal("tube", tube.Template.Bodies.First().Layer.Name);
            Assert.Equal("tube", Property(tube.Template, "classification"));
            // The profile name spells the section in millimetres as width x height x wall: 0.08,
            // 0.04, 0.003 gives 80x40x3.
            Assert.Equal("Tube rectangle 80x40x3", Property(tube.Template, "ProfilName"));
            Assert.Equal("divers", small.Template.Bodies.First().Layer.Name);
            // No part here has more than one body, and no "multi" layer is expected to be created.
            Assert.Null(doc.GetLayer("multi"));
        }

        [Fact]
        public void ClassifySheetMetalPartClassifiesTheBodyOfAOneBodyImport()
        {
            Document doc = NewDocument();
            // The only body sits directly in the main part, as after a one-body import.
            DesignBody plate = DesignBody.Create(doc.MainPart, "plate", Box(0.3, 0.2, 0.004));

            Run("SheetWorks_v25r1.ClassifySheetMetalPart");

            Assert.Equal("sheet", plate.Layer.Name);
            Assert.Equal("sheet", Property(doc.MainPart, "classification"));
            // Only the sheet layer appears. Nothing was put on "divers".
            Assert.Null(doc.GetLayer("divers"));
        }

        [Fact]
        public void ImportedMultiBodyClassifySheetMetalPartSortsThePartsOfASubAssembly()
        {
            Document doc = NewDocument();
            // The parts sit one level down, inside a sub-assembly component rather than directly
            // under the main part.
            Part assembly = Part.Create(doc, "assembly");
            Component.Create(doc.MainPart, assembly);
            Component plate = AddPart(assembly, "plate", Box(0.3, 0.2, 0.004));
            Component block = AddPart(assembly, "block", Box(0.1, 0.1, 0.1));
            // The bent plate is placed 0.5 m along Y, apart from the other two parts. It is
            // expected to be classified "CouldBeSheetMetal", not "sheet".
            Component bent = AddPart(assembly, "bent", BentPlate(chamfer: 0.005), Matrix.CreateTranslation(Vector.Create(0, 0.5, 0)));

            Run("SheetWorks_v25r1.ImportedMultiBodyClassifySheetMetalPart");
            // a second run keeps the layer (and what the user set on it)
            Layer couldBe = bent.Template.Bodies.First().Layer;
            Run("SheetWorks_v25r1.ImportedMultiBodyClassifySheetMetalPart");

            Assert.Equal("CouldBeSheetMetal", Property(bent.Template, "classification"));
            // Assert.Same compares the Layer object, not just its name, so a layer deleted and
            // recreated by the second run would fail here.
            Assert.Same(couldBe, bent.Template.Bodies.First().Layer);
            Assert.Equal("sheet", plate.Template.Bodies.First().Layer.Name);
            Assert.Equal("sheet", Property(plate.Template, "classification"));
            Assert.Equal("divers", block.Template.Bodies.First().Layer.Name);
            Assert.Equal("divers", Property(block.Template, "classification"));
        }

        /// <summary>The part names a command listed in the check form.</summary>
        static List<string> Listed()
        {
            // Returns an empty list when the command opened no check form, so a test can expect
            // nothing listed.
            FormCheck form = OpenForm<FormCheck>();
            if (form == null)
                return new List<string>();
            // The grid is found by control name, searching nested controls. The cast of DataSource
            // to List<CompToCheck> depends on how the form binds its rows.
            var grid = (DataGridView)form.Controls.Find("dataGridView1", true)[0];
            return ((List<CompToCheck>)grid.DataSource).Select(c => c.Name).ToList();
        }

        /// <summary>
        /// Only the first body of the template is moved to the layer. The component is returned so
        /// the call can wrap AddPart inline.
        /// </summary>
        static Component OnLayer(Component c, Layer layer)
        {
            c.Template.Bodies.First().Layer = layer;
            return c;
        }

        [Fact]
        public void ConvertirCompPartTogglesTheSelectedPartsSheetMetal()
        {
            Document doc = NewDocument();
            Component plate = AddPart(doc.MainPart, "plate", Box(0.3, 0.2, 0.004));
            Component folded = AddPart(doc.MainPart, "folded", Box(0.3, 0.2, 0.004));
            folded.Template.ConvertToSheetMetal();
            Select(plate, folded);

            Run("SheetWorks_v25r1.convertirCompPart");

            Assert.Equal(PartType.SheetMetal, plate.Template.Type);
            // The thickness is compared in metres to 9 decimal places.
            Assert.Equal(0.004, plate.Template.SheetMetal.Thickness, 9);
            Assert.Equal(PartType.Normal, folded.Template.Type);
            Assert.Null(folded.Template.SheetMetal);
        }

        [Fact]
        public void ConvertirLayerConvertsSheetLayerBodiesAndListsPartsWithCreases()
        {
            Document doc = NewDocument();
            Layer sheet = Layer.Create(doc, "sheet", System.Drawing.Color.Blue);
            Component plate = OnLayer(AddPart(doc.MainPart, "plate", Box(0.3, 0.2, 0.004)), sheet);
            Component bracket = OnLayer(AddPart(doc.MainPart, "bracket", SharpBracket(0.1, 0.05, 0.003, 0.2)), sheet);
            Component block = AddPart(doc.MainPart, "block", Box(0.1, 0.1, 0.1));
            // The loose body is expected to leave the main part and become its own component named
            // "loose", with its 2 mm thickness.
            DesignBody.Create(doc.MainPart, "loose", Box(0.2, 0.2, 0.002)).Layer = sheet;

            Run("SheetWorks_v25r1.convertirLayer");

            Assert.Equal(PartType.SheetMetal, plate.Template.Type);
            Assert.Equal(PartType.SheetMetal, bracket.Template.Type);
            Assert.Equal(PartType.Normal, block.Template.Type);
            Assert.Empty(doc.MainPart.Bodies);
            Component loose = doc.MainPart.Components.Single(c => c.Name == "loose");
            Assert.Equal(0.002, loose.Template.SheetMetal.Thickness, 9);
            // Only the bracket has a crease, so only it is listed for checking. The flat plate is
            // not.
            Assert.Equal(new[] { "bracket" }, Listed());
        }

        [Fact]
        public void ConvertAllConvertsEveryPartAfterTheMultiBodyWarning()
        {
            Document doc = NewDocument();
            Component plate = AddPart(doc.MainPart, "plate", Box(0.3, 0.2, 0.004));
            Component pair = AddPart(doc.MainPart, "pair", Box(0.2, 0.1, 0.003));
            // The second body is offset 0.1 m in Z inside the same template, making "pair" a
            // multi-body part.
            DesignBody.Create(pair.Template, "second", Box(0.2, 0.1, 0.003, Vector.Create(0, 0, 0.1)));
            DesignBody.Create(doc.MainPart, "loose", SharpBracket(0.1, 0.05, 0.003, 0.2));

            var shown = Answering(() => Run("SheetWorks_v25r1.convertAll"), DialogResult.Yes);

            // Exactly one message box was shown: the multi-body warning.
            Assert.Single(shown);
            Assert.Equal(PartType.SheetMetal, plate.Template.Type);
            Assert.Equal(PartType.SheetMetal, pair.Template.Type);
            Assert.Empty(doc.MainPart.Bodies);
            Assert.Equal(PartType.SheetMetal, doc.MainPart.Components.Single(c => c.Name == "loose").Template.Type);
        }

        [Fact]
        public void ImportedMultiBodyConvertConvertsSheetPartsOnceAndListsPartsWithCreases()
        {
            Document doc = NewDocument();
            Layer sheet = Layer.Create(doc, "sheet", System.Drawing.Color.Blue);
            Part assembly = Part.Create(doc, "assembly");
            Component.Create(doc.MainPart, assembly);
            Component plate = OnLayer(AddPart(assembly, "plate", Box(0.3, 0.2, 0.004)), sheet);
            Component bracket = OnLayer(AddPart(assembly, "bracket", SharpBracket(0.1, 0.05, 0.003, 0.2)), sheet);
            Component done = OnLayer(AddPart(assembly, "done", SharpBracket(0.1, 0.05, 0.003, 0.2)), sheet);
            done.Template.ConvertToSheetMetal();
            // The aspect object is kept so Assert.Same can prove the command did not convert the
            // already-converted part again.
            SheetMetalAspect before = done.Template.SheetMetal;

            Run("SheetWorks_v25r1.ImportedMultiBodyConvertCapsule");

            Assert.Equal(PartType.SheetMetal, plate.Template.Type);
            Assert.Equal(PartType.SheetMetal, bracket.Template.Type);
            Assert.Same(before, done.Template.SheetMetal);
            Assert.Equal(new[] { "bracket" }, Listed());
        }

        /// <summary>
        /// Shorthand for a translation placement.
        /// </summary>
        static Matrix Move(double x, double y, double z) => Matrix.CreateTranslation(Vector.Create(x, y, z));

        /// <summary>Where the bodies of the document lie: their world bounding-box centres.</summary>
        static List<string> WorldCentres(Document doc) => doc.MainPart.GetDescendants<IDesignBody>()
            .Select(b => b.Shape.GetBoundingBox(Matrix.Identity).Center)
            .Select(c => $"{c.X:0.####} {c.Y:0.####} {c.Z:0.####}").OrderBy(s => s).ToList();

        [Fact]
        public void BreakStructureGivesEachBodyItsOwnPartAndComponentInPlace()
        {
            Document doc = NewDocument();
            Part frame = Part.Create(doc, "frame");
            Component sub = Component.Create(doc.MainPart, frame);
            sub.Placement = Move(1, 0, 0);
            AddPart(frame, "plate", Box(0.3, 0.2, 0.004), Move(0, 0.5, 0));
            Component pair = AddPart(doc.MainPart, "pair", Box(0.2, 0.1, 0.003), Move(0, 0, 2));
            DesignBody.Create(pair.Template, "second", Box(0.2, 0.1, 0.003, Vector.Create(0, 0, 0.1)));
            Layer multi = Layer.Create(doc, "multi", System.Drawing.Color.Green);
            pair.Template.Bodies.ToList().ForEach(b => b.Layer = multi);
            DesignBody.Create(doc.MainPart, "loose", Box(0.1, 0.1, 0.1));
            // The centres are rounded to four decimals and sorted, so the comparison ignores order
            // and tiny floating-point differences. Equal lists mean each body kept its world
            // position after the placements were rebuilt.
            List<string> before = WorldCentres(doc);

            var shown = Answering(() => Run("SheetWorks_v25r1.BreakStructure"), DialogResult.Yes);

            Assert.Single(shown);
            // The flag is stored and compared as the string "true".
            Assert.Equal("true", doc.CustomProperties["break"].Value);
            Assert.Empty(doc.MainPart.Bodies);
            var comps = doc.MainPart.Components;
            // Four components: the plate lifted out of the emptied sub-assembly, one per body of
            // "pair", and the loose body.
            Assert.Equal(4, comps.Count);
            Assert.All(comps, c => Assert.True(c.Template.Bodies.Count == 1 && c.Template.Components.Count == 0));
            Assert.Equal(new[] { "loose", "pair", "pair", "plate" }, comps.Select(c => c.Template.Name).OrderBy(n => n));
            Assert.Equal(before, WorldCentres(doc));
            // The "multi" layer is expected to be gone, leaving only the default layer.
            Assert.Equal(new[] { "Layer0" }, doc.Layers.Select(l => l.Name));
        }

        [Fact]
        public void BreakStructureSelectionSplitsTheSelectedComponentInPlace()
        {
            Document doc = NewDocument();
            Component pair = AddPart(doc.MainPart, "pair", Box(0.2, 0.1, 0.003), Move(0, 0, 2));
            DesignBody second = DesignBody.Create(pair.Template, "second", Box(0.2, 0.1, 0.003, Vector.Create(0, 0, 0.1)));
            // The red colour is expected to follow the "second" body into its new part.
            second.SetColor(null, System.Drawing.Color.Red);
            Component other = AddPart(doc.MainPart, "other", Box(0.1, 0.1, 0.1));
            List<string> before = WorldCentres(doc);
            Select(pair);

            Run("SheetWorks_v25r1.BreakStructureSelection");

            Assert.True(pair.IsDeleted);
            // "other" was not selected and is excluded before the new components are checked.
            var comps = doc.MainPart.Components.Where(c => c != other).ToList();
            Assert.Equal(new[] { "pair1", "second2" }, comps.Select(c => c.Template.Name).OrderBy(n => n));
            Assert.Equal(System.Drawing.Color.Red, comps.Single(c => c.Template.Name == "second2").Template.Bodies.Single().GetColor(null));
            Assert.Equal(before, WorldCentres(doc));
        }

        [Fact]
        public void ClassifyScriptWeldmentNamesAProfilePartAfterItsSectionAndLength()
        {
            Document doc = NewDocument();
            Layer tube = Layer.Create(doc, "tube", System.Drawing.Color.Red);
            Component profile = OnLayer(AddPart(doc.MainPart, "part1", Tube(0.08, 0.04, 0.003, 0.006, 1.25), Move(0, 1, 0)), tube);
            CustomPartProperty.Create(profile.Template, "ProfilName", "Tube rectangle 80x40x3");
            Component plate = AddPart(doc.MainPart, "plate", Box(0.3, 0.2, 0.004));

            Run("SheetWorks_v25r1.ClassifyScriptWeldment");

            // The name joins a resource text with the section and the length in millimetres: 1.25
            // m becomes L1250.
            Assert.Equal(SpaceClaim.Api.V22.Examples.Properties.Resources.RenameTubeRectangleText + "_80x40x3-L1250", profile.Template.Name);
            Assert.Equal("1250", Property(profile.Template, "Longueur"));
            // Both end angles are 90, matching the tube's square-cut ends.
            Assert.Equal("90", Property(profile.Template, "Angle1"));
            Assert.Equal("90", Property(profile.Template, "Angle2"));
            // The plate is not on the tube layer and keeps its name.
            Assert.Equal("plate", plate.Template.Name);
        }

        [Fact]
        public void OpenStepOpensTheChosenFileAndRecordsWhereItCameFrom()
        {
            string file = Path.Combine(Folder, "bracket.stp");
            // The file holds only the STEP header and end lines.
            File.WriteAllText(file, "ISO-10303-21;\nEND-ISO-10303-21;\n");

            // Answering feeds the file path to the command's open dialog.
            Answering(() => Run("EvleNia.OpenSTEP"), file);

            Document doc = Window.ActiveWindow.Document;
            Assert.Equal("bracket", doc.MainPart.Name);
            // The full file path and its folder are stored as document properties.
            Assert.Equal(file, doc.CustomProperties["path"].Value);
            Assert.Equal(Folder, doc.CustomProperties["folder"].Value);
        }
    }
}
