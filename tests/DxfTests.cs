/*
 * Tests for the unfolding and DXF export commands and the bend and marking commands they use. Each
 * test builds sheet-metal parts with SheetPart, may unfold one with OpenFlatPattern, and sets the
 * Settings.Default options that choose folder, file-name slots, notes and window handling. It then
 * runs the command. Written files are parsed back with Entities, and the box round their LINE
 * entities is compared in millimetres through Extent and AssertSize. Settings.Default is static,
 * so each test sets the options its expected file name depends on.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Xunit;

namespace Tests
{
    /// <summary>Unfolding and DXF export: from the selection, from an open flat pattern, and the
    /// bend and marking commands they rest on.</summary>
    public class DxfTests : AddInTest
    {
        /// <summary>
        /// Every shape and bend here uses this 2 mm wall, which shows up as "Ep2" in the expected
        /// file names and "Thickness: 2" in the notes.
        /// </summary>
        const double T = 0.002;

        /// <summary>An L-shaped bracket of wall T bent round a cylinder (legs a along X and b along Y, outer
        /// faces on the axes): inner radius r, outer radius r + T.</summary>
        static Body RoundBracket(double a, double b, double width, double r)
        {
            // R is the outer bend radius. With the arc centre at (R, R), the outer arc touches
            // both axes: at angle π it passes (0, R), and at 1.5π it passes (R, 0).
            double R = r + T;
            Point P(double x, double y) => Point.Create(x, y, 0);
            // The inner and outer arcs share a centre, so the wall stays T thick through the bend.
            Circle inner = Circle.Create(Frame.Create(P(R, R), Direction.DirX, Direction.DirY), r);
            Circle outer = Circle.Create(Frame.Create(P(R, R), Direction.DirX, Direction.DirY), R);
            // The segments meet end to end. The inner arc runs from (R - r, R) = (T, R) to (R, T),
            // and the outer arc from (0, R) to (R, 0), matching the straight legs.
            var curves = new List<ITrimmedCurve>
            {
                CurveSegment.Create(P(R, 0), P(a, 0)), CurveSegment.Create(P(a, 0), P(a, T)), CurveSegment.Create(P(a, T), P(R, T)),
                CurveSegment.Create(inner, Interval.Create(Math.PI, 1.5 * Math.PI)),
                CurveSegment.Create(P(T, R), P(T, b)), CurveSegment.Create(P(T, b), P(0, b)), CurveSegment.Create(P(0, b), P(0, R)),
                CurveSegment.Create(outer, Interval.Create(Math.PI, 1.5 * Math.PI)),
            };
            // Extruded along Z, so width is the bracket's size across the bend.
            return Body.ExtrudeProfile(new Profile(Plane.PlaneXY, curves), width);
        }

        /// <summary>A plate (corner at the origin) with a rectangular hole cut through it.</summary>
        static Body PlateWithHole(double x, double y, double holeX, double holeY)
        {
            // Closes the rectangle by joining the last corner back to the first through the
            // modulo.
            IEnumerable<ITrimmedCurve> Rect(double x0, double y0, double x1, double y1)
            {
                var p = new[] { Point.Create(x0, y0, 0), Point.Create(x1, y0, 0), Point.Create(x1, y1, 0), Point.Create(x0, y1, 0) };
                return p.Select((q, i) => (ITrimmedCurve)CurveSegment.Create(q, p[(i + 1) % 4]));
            }
            // The hole is centred: for x = 0.1 and holeX = 0.02, it spans 0.04 to 0.06.
            var curves = Rect(0, 0, x, y).Concat(Rect((x - holeX) / 2, (y - holeY) / 2, (x + holeX) / 2, (y + holeY) / 2)).ToList();
            return Body.ExtrudeProfile(new Profile(Plane.PlaneXY, curves), T);
        }

        /// <summary>A sheet-metal part placed as a component, its missing bends made.</summary>
        static Component SheetPart(Part parent, string name, Body shape)
        {
            Component c = AddPart(parent, name, shape);
            Part part = c.Template;
            // Conversion comes first, because SheetMetal is read on the next lines.
            part.ConvertToSheetMetal();
            foreach (DesignBody body in part.Bodies)
                part.SheetMetal.CreateMissingBends(part.SheetMetal.GetCreaseEdges(body), T);
            return c;
        }

        /// <summary>The outer bottom face (y = 0) of a bracket or plate: the fixed face.</summary>
        static IDesignFace Bottom(IDesignBody body) =>
            body.Faces.Where(f => f.Shape.Geometry is Plane && Math.Abs(f.Shape.Centroid.Y) < 1e-9).OrderByDescending(f => f.Area).First();

        /// <summary>A new document saved in the test folder.</summary>
        Document SavedDocument()
        {
            Document doc = NewDocument();
            // Saving gives the document a path in the test folder. Tests that expect output beside
            // the document or in a folder named after it start from this.
            doc.SaveAs(Folder + "/x.scdoc");
            return doc;
        }

        /// <summary>Unfolds a part on its bottom face and shows the flat pattern in the active window.</summary>
        static Part OpenFlatPattern(Component c)
        {
            // Unfold returns a face of the flat body. Its parent is the body, and that body's
            // parent is the flat-pattern part.
            DesignFace flatFace = c.Template.SheetMetal.Unfold(Bottom(c.Template.Bodies.First()));
            Part flat = flatFace.Parent.Parent;
            // The flat pattern's window becomes the active window that the DXFUnfold and SaveAs
            // commands work on.
            Window.Create(flat, true);
            return flat;
        }

        /// <summary>The entities of a DXF file: each its kind (group 0) and its group values.</summary>
        static List<Dictionary<int, string>> Entities(string path)
        {
            // A DXF file alternates group-code lines with value lines, so the loop reads pairs. A
            // trailing odd line is skipped by the i + 1 bound.
            string[] lines = File.ReadAllLines(path);
            var all = new List<Dictionary<int, string>>();
            bool inEntities = false;
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                // A code line that is not a number throws, so a misaligned file fails the test.
                int code = int.Parse(lines[i].Trim());
                string value = lines[i + 1];
                // Group 2 "ENTITIES" opens capture and 0 "ENDSEC" closes it. Inside, each group-0
                // line starts a new entity keyed [0] = kind. Later codes fill the newest entity,
                // and a repeated code keeps its last value.
                if (code == 2 && value == "ENTITIES")
                    inEntities = true;
                else if (code == 0 && value == "ENDSEC")
                    inEntities = false;
                else if (inEntities && code == 0)
                    all.Add(new Dictionary<int, string> { [0] = value });
                else if (inEntities && all.Count > 0)
                    all.Last()[code] = value;
            }
            return all;
        }

        /// <summary>
        /// DXF writes decimals with a point, so parsing uses the invariant culture.
        /// </summary>
        static double G(Dictionary<int, string> e, int code) => double.Parse(e[code], CultureInfo.InvariantCulture);

        /// <summary>Width and height (mm) of the box round the LINE entities on a layer.</summary>
        static (double, double) Extent(string path, string layer)
        {
            // Group 8 is the layer, 10/20 the start point and 11/21 the end point of a LINE.
            var lines = Entities(path).Where(e => e[0] == "LINE" && e[8] == layer).ToList();
            var xs = lines.SelectMany(e => new[] { G(e, 10), G(e, 11) }).ToList();
            var ys = lines.SelectMany(e => new[] { G(e, 20), G(e, 21) }).ToList();
            // The spans are scaled by 1000 and rounded to three places, so 0.15 becomes 150. Max
            // and Min throw when the layer has no lines.
            return (Math.Round((xs.Max() - xs.Min()) * 1000, 3), Math.Round((ys.Max() - ys.Min()) * 1000, 3));
        }

        static void AssertSize(double w, double h, (double, double) extent) =>
            Assert.Equal(new[] { w, h }.OrderBy(x => x), new[] { extent.Item1, extent.Item2 }.OrderBy(x => x));

        [Fact]
        public void DXFSelectionWritesTheDevelopedPartOfTheSelectedFaceWithItsNote()
        {
            Document doc = SavedDocument();
            Component c = SheetPart(doc.MainPart, "Bracket", SharpBracket(0.1, 0.05, T, 0.08));
            // The DXF subfolder option, the "-" separator and the notes option together give
            // DXF/Bracket-Ep2.dxf with TEXT entities on the "Notes" layer.
            Settings.Default.SousDossierDXF = true;
            Settings.Default.comboBoxSeparator = "-";
            Settings.Default.notesUnfold = true;
            // The face is taken from the component's Content, the occurrence in the assembly, not
            // from the template.
            Select(Bottom(c.Content.Bodies.First()));

            Run("SheetWorks_v25r1.DXFSelection");

            string dxf = Path.Combine(Folder, "DXF", "Bracket-Ep2.dxf");
            Assert.True(File.Exists(dxf));
            // outer lengths 100 + 50 laid flat, by the width 80
            AssertSize(150, 80, Extent(dxf, "Layer0"));
            var note = Entities(dxf).Where(e => e[0] == "TEXT" && e[8] == "Notes").ToList();
            Assert.Equal(new[] { "Name: Bracket", "Thickness: 2", "Material: Material not specifed" }, note.Select(e => e[1]));
        }

        [Fact]
        public void DXFSelectionNamesBodiesAndComponentsFromTheOptionsAndReopensEachDxf()
        {
            Document doc = SavedDocument();
            Component a = SheetPart(doc.MainPart, "Plate1", Box(0.1, 0.05, T));
            Component b = SheetPart(doc.MainPart, "Plate2", Box(0.2, 0.05, T));
            Settings.Default.comboBoxSeparator = "-";
            Settings.Default.OuvertureAutoDXF = true;
            // One body and one whole component are selected, so both naming branches run in one
            // pass.
            Select(a.Content.Bodies.First(), b);

            Run("SheetWorks_v25r1.DXFSelection");

            // the body's branch ends its names with "_"
            string dxfA = Path.Combine(Folder, "Plate1-Ep2_.dxf"), dxfB = Path.Combine(Folder, "Plate2-Ep2.dxf");
            AssertSize(100, 50, Extent(dxfA, "Layer0"));
            AssertSize(200, 50, Extent(dxfB, "Layer0"));
            foreach (string dxf in new[] { dxfA, dxfB })
            {
                Document opened = Document.AllDocuments.Single(d => d.Path == dxf);
                Assert.Equal(4, opened.MainPart.DatumPlanes.Single().Curves.Count);
            }
        }

        [Fact]
        public void DXFSelectionCountsTheFilesOfAMultiBodyPartAndNamesThemWithThicknessAndQty()
        {
            Document doc = SavedDocument();
            Component c = AddPart(doc.MainPart, "Twin", Box(0.1, 0.05, T));
            DesignBody.Create(c.Template, "second", Box(0.1, 0.05, T, Vector.Create(0, 0.1, 0)));
            // Both 100x50 bodies are in one part. It is converted without bends, because a flat
            // box has none.
            c.Template.ConvertToSheetMetal();
            CustomPartProperty.Create(c.Template, "Qty", "2");
            // Selecting the main part exports everything under it. The file names carry a body
            // index, 1 and 2.
            Select(doc.MainPart);

            Run("SheetWorks_v25r1.DXFSelection");

            // the prefix before "_Ep" is never set: the names start with "_"
            foreach (int n in new[] { 1, 2 })
                AssertSize(100, 50, Extent(Path.Combine(Folder, "_Ep2_Qty2_Twin_" + n + ".dxf"), "Layer0"));
        }

        [Fact]
        public void DXFUnfoldWritesTheOpenFlatPatternIntoTheAssemblyDxfFolderAndClosesIt()
        {
            Document doc = SavedDocument();
            Component c = SheetPart(doc.MainPart, "Bracket", SharpBracket(0.1, 0.05, T, 0.08));
            Part flat = OpenFlatPattern(c);
            Settings.Default.SousDossierDXF = true;
            Settings.Default.add_name_assembly = true;
            Settings.Default.close_deplie = true;

            Run("SheetWorks_v25r1.DXFUnfold");

            string dxf = Path.Combine(Folder, "DXF_" + doc.MainPart.DisplayName, "Bracket_Ep2.dxf");
            AssertSize(150, 80, Extent(dxf, "Layer0"));
            // The recorded path is checked with a forward slash.
            Assert.EndsWith("DXF_" + doc.MainPart.DisplayName + "/Bracket_Ep2.dxf", flat.CustomProperties["pathDXF"].Value.ToString());
            Assert.NotEqual(flat, Window.ActiveWindow.Scene);
        }

        [Fact]
        public void DXFUnfoldWithoutCloseForOpenWritesIntoTheChosenFolderWithTheChosenSlotsAndKeepsTheWindow()
        {
            Document doc = NewDocument();
            Component c = SheetPart(doc.MainPart, "Bracket", SharpBracket(0.1, 0.05, T, 0.08));
            CustomPartProperty.Create(c.Template, "Qty", "3");
            Part flat = OpenFlatPattern(c);
            Settings.Default.radioPathSpaceClaim = false;
            Settings.Default.radioPathFolder = true;
            Settings.Default.TextBoxPathFolder = Folder;
            Settings.Default.nameDXF_Combo1Text = Resources.FileNameThicknessText;
            Settings.Default.nameDXF_Combo2Text = Resources.FileNameNameText;
            Settings.Default.nameDXF_Combo3Text = Resources.FileNameQtyText;
            Settings.Default.comboBoxSeparator = "-";

            Run("SheetWorks_v25r1.DXFUnfoldWithoutCloseForOpen");

            // The slots joined by "-" give Ep2-Bracket-Qty3. The quantity comes from the Qty
            // property.
            AssertSize(150, 80, Extent(Path.Combine(Folder, "Ep2-Bracket-Qty3.dxf"), "Layer0"));
            // This variant leaves the flat pattern's window active.
            Assert.Equal(flat, Window.ActiveWindow.Scene);
        }

        [Fact]
        public void DXFUnfoldOpenOpensTheDxfItWroteAsADocument()
        {
            Document doc = SavedDocument();
            Component c = SheetPart(doc.MainPart, "Bracket", SharpBracket(0.1, 0.05, T, 0.08));
            OpenFlatPattern(c);
            // With this option, the folder is named after the assembly's display name alone,
            // without a "DXF_" prefix.
            Settings.Default.folderNomAsmDXF = true;

            Run("SheetWorks_v25r1.DXFUnfoldOpen");

            Document opened = Window.ActiveWindow.Document;
            string dxf = Path.Combine(Folder, doc.MainPart.DisplayName, "Bracket_Ep2.dxf");
            // The opened path is normalised to forward slashes and a full path before comparing,
            // since the command's separators may differ.
            Assert.Equal(dxf, Path.GetFullPath(opened.Path.Replace('\\', '/')));
            // The opened DXF document records its own path as "pathDXF".
            Assert.Equal(opened.Path, opened.CustomProperties["pathDXF"].Value);
            Assert.Equal(4, opened.MainPart.DatumPlanes.Single().Curves.Count);
        }

        [Fact]
        public void UnfoldComponentsReplacesTheFlatPatternOfTheSelectedFaceAndShowsItWithItsNote()
        {
            // Uses the round bracket: inner radius 3 mm, outer radius 5 mm.
            Document doc = NewDocument();
            Component c = SheetPart(doc.MainPart, "Bracket", RoundBracket(0.1, 0.05, 0.08, 0.003));
            CustomPartProperty.Create(c.Template, "Qty", "2");
            Settings.Default.notesUnfold = true;
            IDesignFace face = Bottom(c.Content.Bodies.First());

            foreach (int run in new[] { 1, 2 })
            {
                // The first run leaves the flat pattern's window active, so the document's window
                // is brought back before selecting the face again.
                Window.ActiveWindow = Window.GetWindows(doc).First();
                Select(face);
                Run("SheetWorks_v25r1.UnfoldComponents");
            }

            // After two runs the part still has a single child component, so the second run
            // replaced the flat pattern rather than adding one.
            Part flat = c.Template.Components.Single().Template;
            Assert.Equal(flat, Window.ActiveWindow.Scene);
            Assert.Contains("Quantity: 2", flat.DatumPlanes.Single().Notes.Single(n => n.Layer.Name == "Notes").Text);
            // straight outer lengths 95 and 45, and the outer arc (radius 5, a quarter turn) laid flat
            Vector size = flat.Bodies.Single().Shape.GetBoundingBox(Matrix.Identity).Size;
            // With R = 0.003 + 0.002 = 0.005, the legs of 100 and 50 lose 5 each to the arc. 95 +
            // 45 + 2.5π ≈ 147.85 mm, checked to within 0.1 mm.
            Assert.Equal(95 + 45 + 2.5 * Math.PI, Math.Max(size.X, size.Y) * 1000, 0.1);
            Assert.Equal(80, Math.Min(size.X, size.Y) * 1000, 6);
        }

        [Fact]
        public void SaveAsDXFWritesTheActiveWindowToTheFileChosen()
        {
            Document doc = NewDocument();
            OpenFlatPattern(SheetPart(doc.MainPart, "Bracket", SharpBracket(0.1, 0.05, T, 0.08)));
            string dxf = Path.Combine(Folder, "saved.dxf");

            // Answering supplies the path to the save dialog.
            Answering(() => Run("SheetWorks_v25r1.SaveAsDXF"), dxf);

            AssertSize(150, 80, Extent(dxf, "Layer0"));
        }

        [Fact]
        public void SaveAsDXFWritesNothingWhenItsDialogIsCancelled()
        {
            Document doc = NewDocument();
            OpenFlatPattern(SheetPart(doc.MainPart, "Bracket", SharpBracket(0.1, 0.05, T, 0.08)));

            Assert.Single(Answering(() => Run("SheetWorks_v25r1.SaveAsDXF"), DialogResult.Cancel));

            // The whole test folder, subfolders included, must stay empty.
            Assert.Empty(Directory.GetFiles(Folder, "*", SearchOption.AllDirectories));
        }

        [Fact]
        public void PerimeterUnfoldWritesTheFlatPatternsCutLengthSheetSizeAndBends()
        {
            Document doc = NewDocument();
            Part flat = OpenFlatPattern(SheetPart(doc.MainPart, "Bracket", SharpBracket(0.1, 0.05, T, 0.08)));

            Run("SheetWorks_v25r1.perimeter_unfold");

            // The outline of the 150x80 flat pattern gives 2 × 230 = 460 mm. The value is read as
            // a double.
            Assert.Equal(2 * (150 + 80.0), (double)flat.CustomProperties["perimeter"].Value, 6);
            // One closed contour to cut, stored as a string, while bend_qty is stored as a number.
            Assert.Equal("1", flat.CustomProperties["decoupe"].Value);
            Assert.Equal("150x80", flat.CustomProperties["sheet"].Value);
            Assert.Equal(1.0, flat.CustomProperties["bend_qty"].Value);
        }

        [Fact]
        public void PerimeterAssemblyWritesEachSheetPartsCutOutsAndReplacesItsOldFlatPattern()
        {
            Document doc = NewDocument();
            Component c = SheetPart(doc.MainPart, "Plate", PlateWithHole(0.1, 0.05, 0.02, 0.01));

            Run("SheetWorks_v25r1.perimeter_assembly");
            // The second run must replace the flat pattern the first run added, as the single
            // child component shows.
            Run("SheetWorks_v25r1.perimeter_assembly");

            Assert.Single(c.Template.Components);
            var properties = c.Template.CustomProperties;
            // the outline and the hole
            Assert.Equal(2 * (100 + 50) + 2 * (20 + 10.0), (double)properties["perimeter"].Value, 6);
            // Two contours: the outline and the hole.
            Assert.Equal("2", properties["decoupe"].Value);
            Assert.Equal("100x50", properties["sheet"].Value);
            // A flat plate has no bends, so the count is zero.
            Assert.Equal(0.0, properties["bend_qty"].Value);
        }

        [Fact]
        public void ApplyBendMakesOneBendPerSharpFoldOfEachSheetPart()
        {
            Document doc = NewDocument();
            Component c = AddPart(doc.MainPart, "Bracket", SharpBracket(0.1, 0.05, T, 0.08));
            // Converted without bends, so the sharp fold has no bend until the command adds one.
            c.Template.ConvertToSheetMetal();

            Run("SheetWorks_v25r1.ApplyBend");

            // The single fold gets one bend, with an inner radius equal to the 2 mm thickness.
            Assert.Equal(T, c.Template.SheetMetal.Bends.Single().InnerRadius, 9);
        }

        [Fact]
        public void CheckBendRadiusSelectsTheBendsWhoseRadiusIsNotTheThicknessAndSetsItOnYes()
        {
            Document doc = NewDocument();
            // The 3 mm inner radius differs from T, so this is the one bend the check reports.
            Component c = SheetPart(doc.MainPart, "Bracket", RoundBracket(0.1, 0.05, 0.08, 0.003));

            // Answering Yes to the report asks the command to set the radius to the thickness.
            List<string> shown = Answering(() => Run("SheetWorks_v25r1.CheckBendRadius"), DialogResult.Yes);

            Assert.Contains("1 rayon(s)", shown.Single());
            Assert.Equal(T, c.Template.SheetMetal.Bends.Single().InnerRadius, 9);
        }

        [Fact]
        public void FeatureMakesTheMissingBendsOfTheSelectedFacesBodyAndShowsWhatThePartHolds()
        {
            Document doc = NewDocument();
            DesignBody body = DesignBody.Create(doc.MainPart, "Bracket", SharpBracket(0.1, 0.05, T, 0.08));
            // The main part itself becomes sheet metal, because the body lies directly in it.
            doc.MainPart.ConvertToSheetMetal();
            Select(Bottom(body));

            List<string> shown = Answering(() => Run("SheetWorks_v25r1.Feature"));

            // Four messages in order: three counts, then the type of the part's feature, a
            // cylindrical bend.
            Assert.Equal(new[] { "1", "0", "0", "feature : " + typeof(CylindricalBend).FullName }, shown);
        }

        [Fact]
        public void MarquageCopiesTheEdgesOfTheOtherFacesInTheSelectedFacesPlaneOntoTheMarkingLayer()
        {
            Document doc = NewDocument();
            // a channel: base 60 x 2, walls 2 thick and 20 high, their tops in one plane
            var p = new[] { (0.0, 0.0), (0.06, 0.0), (0.06, 0.02), (0.058, 0.02), (0.058, T), (T, T), (T, 0.02), (0.0, 0.02) }.Select(q => Point.Create(q.Item1, q.Item2, 0)).ToList();
            var profile = new Profile(Plane.PlaneXY, p.Select((q, i) => (ITrimmedCurve)CurveSegment.Create(q, p[(i + 1) % p.Count])).ToList());
            DesignBody body = DesignBody.Create(doc.MainPart, "Channel", Body.ExtrudeProfile(profile, 0.1));
            // The two wall tops are the planar faces with centroid at y = 0.02. One is selected,
            // and the other one's edges are expected as marks.
            var tops = body.Faces.Where(f => f.Shape.Geometry is Plane && Math.Abs(f.Shape.Centroid.Y - 0.02) < 1e-9).ToList();
            Select(tops[0]);

            Run("SheetWorks_v25r1.Marquage");

            // the other wall top: 2 x 100
            var marks = doc.MainPart.Curves.Where(curve => curve.Layer.Name == "marquage").ToList();
            // The other top is 2 mm across and 100 mm long along the extrusion, so its four edges
            // measure 2, 2, 100 and 100.
            Assert.Equal(new[] { 2.0, 2, 100, 100 }, marks.Select(curve => Math.Round(curve.Shape.Length * 1000, 6)).OrderBy(x => x));
            // No face is expected to be coloured by the marking.
            Assert.All(body.Faces, f => Assert.Null(f.GetColor(null)));
        }

        [Fact]
        public void TheOptionsPageKeepsTheDxfNameSlotsItLoaded()
        {
            // The page is loaded, hosted in a shown form, then saved. The two slots must come back
            // as name first and thickness second.
            var page = new SpaceClaim.Api.V22.Examples.ExportOptionsPage();
            Control control = page.CreateControl();
            page.OnLoad(control);
            using (var form = new Form())
            {
                form.Controls.Add(control);
                form.Show();
                page.OnSave(control);
            }

            Assert.Equal(Resources.FileNameNameText, Settings.Default.nameDXF_Combo1Text);
            Assert.Equal(Resources.FileNameThicknessText, Settings.Default.nameDXF_Combo2Text);
        }

        [Fact]
        public void SaveAsDXF2DWritesTheActiveWindowIntoTheExport2DFolderUnderThePartsName()
        {
            Document doc = NewDocument();
            OpenFlatPattern(SheetPart(doc.MainPart, "Bracket", SharpBracket(0.1, 0.05, T, 0.08)));
            // Radio4 with a folder in Test sends the file there under the part's name alone.
            Settings.Default.Radio5 = false;
            Settings.Default.Radio4 = true;
            Settings.Default.Test = Folder;

            Run("SheetWorks_v25r1.SaveAsDXF2D");

            AssertSize(150, 80, Extent(Path.Combine(Folder, "Bracket.dxf"), "Layer0"));
        }

        [Fact]
        public void DxfPlatineMakesThePartsOfTheSelectedStructureSheetMetalAndLeavesThoseThatAre()
        {
            Document doc = NewDocument();
            Part structure = Part.Create(doc, "Structure");
            Component selected = Component.Create(doc.MainPart, structure);
            Component plain = AddPart(structure, "Plate", Box(0.1, 0.05, T));
            // One part is a plain box and one is already sheet metal with its bend. The Structure
            // part that holds them is the one selected.
            Component sheet = SheetPart(structure, "Bracket", SharpBracket(0.1, 0.05, T, 0.08));
            Select(selected);

            Run("SheetWorks_v25r1.dxfPlatine");

            Assert.Equal(PartType.SheetMetal, plain.Template.Type);
            // The plain plate is converted, with its thickness taken from the 2 mm box.
            Assert.Equal(T, plain.Template.SheetMetal.Thickness, 9);
            Assert.Equal(PartType.SheetMetal, sheet.Template.Type);
            // Only the children are converted, not the selected structure's own part.
            Assert.NotEqual(PartType.SheetMetal, structure.Type);
        }
    }
}
