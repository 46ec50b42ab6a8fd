/*
 * Runs each DXF export command of the add-in on a small saved assembly and checks the files it
 * writes. Each test builds parts with SheetPart, AddPart or Tube and saves the document into
 * Folder, where every expected output path begins. It then sets the Settings.Default options
 * before Run and compares DxfFiles with the expected names. DxfFiles lists every .dxf under
 * Folder, relative to it, with slashes, sorted. ReadDxf parses one written file's entity section
 * so the flat outline's size can be checked against the plate it came from.
 */
using System;
using System.Collections.Generic;
using System.Data.SQLite;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Xunit;
using Point = SpaceClaim.Api.V22.Geometry.Point;

namespace Tests
{
    public class BatchDxfTests : AddInTest
    {
        /// <summary>The entities of a DXF file (kind, layer), and the larger and smaller extent of
        /// its lines.</summary>
        class Dxf
        {
            /// <summary>
            /// Each entry is a two-element array, the entity kind at index 0 and its layer at index
            /// 1; the layer stays empty when no group code 8 follows the entity.
            /// </summary>
            public List<string[]> Entities = new List<string[]>();
            /// <summary>
            /// Length is the larger of the X and Y spans of the LINE end points and Width the
            /// smaller, so a plate reads the same whichever axis it lies along; both stay 0 when
            /// the file has no LINE.
            /// </summary>
            public double Length, Width;
        }

        /// <summary>
        /// Reads the text as pairs of lines, a DXF group code then its value, and keeps only what
        /// follows the ENTITIES section name.
        /// </summary>
        static Dxf ReadDxf(string path)
        {
            string[] lines = File.ReadAllLines(path);
            var dxf = new Dxf();
            var xs = new List<double>();
            var ys = new List<double>();
            bool inEntities = false;
            // i steps by two so it always lands on a code line; the i + 1 bound drops a trailing
            // line that has no value.
            for (int i = 0; i + 1 < lines.Length; i += 2)
            {
                string code = lines[i].Trim(), value = lines[i + 1].Trim();
                // Group code 2 holds a section name; once ENTITIES is seen, every later pair is
                // examined.
                if (code == "2" && value == "ENTITIES")
                    inEntities = true;
                if (!inEntities)
                    continue;
                // Code 0 opens a new entity named by its value, except the markers ending the
                // section or file. Code 8 sets the layer of the entity just opened. Codes 10/20
                // and 11/21 are a LINE's start and end X and Y.
                if (code == "0" && value != "ENDSEC" && value != "EOF")
                    dxf.Entities.Add(new[] { value, "" });
                else if (code == "8")
                    dxf.Entities.Last()[1] = value;
                else if ((code == "10" || code == "11") && dxf.Entities.Last()[0] == "LINE")
                    xs.Add(double.Parse(value, CultureInfo.InvariantCulture));
                else if ((code == "20" || code == "21") && dxf.Entities.Last()[0] == "LINE")
                    ys.Add(double.Parse(value, CultureInfo.InvariantCulture));
            }
            // Spans are taken only when some LINE gave coordinates; e.g. a 0.1 by 0.05 rectangle
            // gives X values spanning 0.1 and Y values spanning 0.05, hence Length 0.1 and Width
            // 0.05.
            if (xs.Count > 0)
            {
                double dx = xs.Max() - xs.Min(), dy = ys.Max() - ys.Min();
                dxf.Length = Math.Max(dx, dy);
                dxf.Width = Math.Min(dx, dy);
            }
            return dxf;
        }

        /// <summary>The .dxf files written under the folder, by name relative to it.</summary>
        List<string> DxfFiles() =>
            Directory.GetFiles(Folder, "*.dxf", SearchOption.AllDirectories)
                .Select(f => f.Substring(Folder.Length + 1).Replace('\\', '/')).OrderBy(f => f).ToList();

        /// <summary>A plate of the given size in a component, made sheet metal.</summary>
        static Component SheetPart(Document doc, string name, double x, double y, double t, Vector offset = default(Vector))
        {
            // The box is moved by a translation of offset; the tests pass offsets such as 0.3 m
            // along X or Y to parts that would otherwise all start at the origin.
            Component c = AddPart(doc.MainPart, name, Box(x, y, t), Matrix.CreateTranslation(offset));
            // The template is converted, so every occurrence placed from it is sheet metal too.
            c.Template.ConvertToSheetMetal();
            return c;
        }

        /// <summary>A square tube along Z: outer side w, wall t, length l.</summary>
        static Body Tube(double w, double t, double l)
        {
            var curves = new List<ITrimmedCurve>();
            // Two square loops, outer half-side w/2 and inner w/2 − t; e.g. w 0.04 and t 0.002
            // give 0.02 and 0.018.
            foreach (double h in new[] { w / 2, w / 2 - t })
            {
                var p = new[] { Point.Create(-h, -h, 0), Point.Create(h, -h, 0), Point.Create(h, h, 0), Point.Create(-h, h, 0) };
                // (i + 1) % 4 joins the fourth corner back to the first, closing each square.
                for (int i = 0; i < 4; i++)
                    curves.Add(CurveSegment.Create(p[i], p[(i + 1) % 4]));
            }
            // Both loops go into one profile on the XY plane, extruded by l along its normal, Z.
            return Body.ExtrudeProfile(new Profile(Plane.PlaneXY, curves), l);
        }

        /// <summary>
        /// Rounds both values to six decimals before comparing, because sizes read back from DXF
        /// text need not equal the model's doubles exactly.
        /// </summary>
        static void Near(double expected, double actual) => Assert.Equal(expected, actual, 6);

        [Fact]
        public void DXFLayerWritesOneFilePerSheetMetalPartAndReopensIt()
        {
            Document doc = NewDocument();
            Component plate = SheetPart(doc, "plate", 0.1, 0.05, 0.002);
            // A second occurrence of the plate's template; the expected output still holds one
            // plate file, so repeated occurrences of a part give one file.
            Component.Create(doc.MainPart, plate.Template);
            SheetPart(doc, "cover", 0.2, 0.1, 0.0015);
            // A plain block that is never made sheet metal and must give no file.
            AddPart(doc.MainPart, "block", Box(0.02, 0.02, 0.02));
            doc.SaveAs(Path.Combine(Folder, "asm.scdoc"));
            Settings.Default.SousDossierDXF = true;
            Settings.Default.OuvertureAutoDXF = true;
            Settings.Default.notesUnfold = true;

            Run("SheetWorks_v25r1.DXFLayer");

            // The names end with the thickness in millimetres using a comma decimal: 0.002 m gives
            // 2 and 0.0015 m gives 1,5.
            Assert.Equal(new[] { "DXF/cover_Ep1,5.dxf", "DXF/plate_Ep2.dxf" }, DxfFiles());
            Dxf dxf = ReadDxf(Path.Combine(Folder, "DXF", "plate_Ep2.dxf"));
            Near(0.1, dxf.Length);
            Near(0.05, dxf.Width);
            // Single fails unless exactly one open document has the cover file's path; its four
            // design curves are the outline of the 0.2 by 0.1 flat.
            Document reopened = Document.AllDocuments.Single(d => d.Path.EndsWith("cover_Ep1,5.dxf"));
            Assert.Equal(4, reopened.MainPart.GetDescendants<IDesignCurve>().Count);
            Assert.Contains(reopened.MainPart.DatumPlanes.Single().Notes, n => n.Text.EndsWith("cover"));
        }

        [Fact]
        public void DXFMultiBodyWritesOneFilePerGroupOfIdenticalBodiesWithItsQuantity()
        {
            Document doc = NewDocument();
            DocumentMaterial steel = DocumentMaterial.Create(doc, "S235", 7850);
            Component a = SheetPart(doc, "a", 0.1, 0.05, 0.002);
            // a2 matches a in size and thickness and is only moved 0.3 m along X, so the two are
            // expected as one group of quantity 2.
            Component same = SheetPart(doc, "a2", 0.1, 0.05, 0.002, Vector.Create(0.3, 0, 0));
            Component other = SheetPart(doc, "b", 0.2, 0.1, 0.0015, Vector.Create(0, 0.3, 0));
            // All three parts share one material, so the first name slot reads S235 in every file.
            a.Template.Material = same.Template.Material = other.Template.Material = steel;
            AddPart(doc.MainPart, "block", Box(0.02, 0.02, 0.02));
            doc.SaveAs(Path.Combine(Folder, "asm.scdoc"));
            Settings.Default.radioPathSpaceClaim = false;
            Settings.Default.radioPathFolder = true;
            Settings.Default.TextBoxPathFolder = Path.Combine(Folder, "out");
            Settings.Default.folderNomAsmDXF = true;
            // The three name slots give material, thickness and quantity in that order, joined by
            // underscores in the expected names.
            Settings.Default.nameDXF_Combo1Text = Resources.FileNameMaterialText;
            Settings.Default.nameDXF_Combo2Text = Resources.FileNameThicknessText;
            Settings.Default.nameDXF_Combo3Text = Resources.FileNameQtyText;
            Settings.Default.notesUnfold = true;

            Run("SheetWorks_v25r1.DXFMultiBody");

            string t = Resources.ThicknessAbreviationText, asm = doc.MainPart.DisplayName;
            // b alone gives the 1,5 file with quantity 1, and a with a2 give the 2 file with
            // quantity 2; the block gives none.
            Assert.Equal(new[] { $"out/{asm}/S235_{t}1,5_{Resources.QtyText}1.dxf", $"out/{asm}/S235_{t}2_{Resources.QtyText}2.dxf" }, DxfFiles());
            Dxf dxf = ReadDxf(Path.Combine(Folder, "out", asm, $"S235_{t}1,5_{Resources.QtyText}1.dxf"));
            Near(0.2, dxf.Length);
            Near(0.1, dxf.Width);
            // Assert.Contains compares the arrays by content, so this checks that some TEXT entity
            // lies on the layer Notes.
            Assert.Contains(new[] { "TEXT", "Notes" }, dxf.Entities);
        }

        [Fact]
        public void DXFAutoConvertsEachPlainPartNotCountedAndWritesItsFile()
        {
            Document doc = NewDocument();
            Component a = AddPart(doc.MainPart, "a", Box(0.1, 0.05, 0.002));
            Component.Create(doc.MainPart, a.Template);
            Component b = AddPart(doc.MainPart, "b", Box(0.2, 0.1, 0.0015));
            // b2 has b's size but is marked Occ = True below, and only one b file is expected, so
            // the marked part is not written.
            Component counted = AddPart(doc.MainPart, "b2", Box(0.2, 0.1, 0.0015));
            // The cube gets no done property, unlike the other three.
            Component cube = AddPart(doc.MainPart, "cube", Box(0.02, 0.02, 0.02));
            // as a quantity command leaves them: every master done, the counted copy Occ
            foreach (Component c in new[] { a, b, counted })
                CustomPartProperty.Create(c.Template, "done", "ok");
            CustomPartProperty.Create(counted.Template, "Occ", "True");
            doc.SaveAs(Path.Combine(Folder, "asm.scdoc"));
            Settings.Default.OuvertureAutoDXF = true;

            Answering(() => Run("SheetWorks_v25r1.DXFAuto"));

            // The interpolation formats 1.5 with the current culture, so the expected name carries
            // that culture's decimal separator.
            string b15 = $"b_{1.5}.dxf";
            // the cube too is converted (20 mm thick) and written, its flat being itself
            Assert.Equal(new[] { "a_2.dxf", b15, "cube_20.dxf" }, DxfFiles());
            Assert.Equal(PartType.SheetMetal, a.Template.Type);
            Assert.Equal(PartType.SheetMetal, cube.Template.Type);
            // the master placed twice keeps its name
            Assert.Equal("a", a.Template.Name);
            Dxf dxf = ReadDxf(Path.Combine(Folder, b15));
            Near(0.2, dxf.Length);
            Near(0.1, dxf.Width);
            // Every written file must be open exactly once among the documents.
            Assert.All(DxfFiles(), f => Assert.Single(Document.AllDocuments, d => d.Path.EndsWith(f)));
        }

        [Fact]
        public void DXFGoodStructureAllCountsTheOccurrencesAndWritesOneNumberedFilePerSheetMetalPart()
        {
            Document doc = NewDocument();
            Component plate = SheetPart(doc, "plate", 0.1, 0.05, 0.002);
            // The second plate occurrence is placed 0.3 m along X, and the plate's file counts it
            // as quantity 2.
            Component.Create(doc.MainPart, plate.Template).Placement = Matrix.CreateTranslation(Vector.Create(0.3, 0, 0));
            SheetPart(doc, "cover", 0.2, 0.1, 0.0015, Vector.Create(0, 0.3, 0));
            AddPart(doc.MainPart, "block", Box(0.02, 0.02, 0.02));
            doc.SaveAs(Path.Combine(Folder, "asm.scdoc"));
            Settings.Default.nameDXF_Combo3Text = Resources.FileNameQtyText;
            // With the increment at the start, the names get the prefixes 1_ and 2_.
            Settings.Default.checkBoxAddIncrement = true;
            Settings.Default.comboBoxPositionIncrement = Resources.StartText;
            Settings.Default.OuvertureAutoDXF = true;

            Run("EvleNia.DXFGoodStructureAll");

            string q = Resources.QtyText;
            // Ordering by the first character checks the numbering itself: plate is 1 and cover is
            // 2.
            Assert.Equal(new[] { $"1_plate_Ep2_{q}2.dxf", $"2_cover_Ep1,5_{q}1.dxf" }, DxfFiles().OrderBy(f => f[0]));
            Dxf dxf = ReadDxf(Path.Combine(Folder, $"1_plate_Ep2_{q}2.dxf"));
            Near(0.1, dxf.Length);
            Near(0.05, dxf.Width);
            Assert.Single(Document.AllDocuments, d => d.Path.EndsWith($"2_cover_Ep1,5_{q}1.dxf"));
        }

        [Fact]
        public void DXFAllBodyWritesOneFilePerBodyOfTheSheetMetalParts()
        {
            Document doc = NewDocument();
            Component a = SheetPart(doc, "a", 0.1, 0.05, 0.002);
            // Qty 3 is stored on a, and a's file name carries it.
            CustomPartProperty.Create(a.Template, "Qty", 3);
            Component two = SheetPart(doc, "two", 0.2, 0.1, 0.0015, Vector.Create(0, 0.3, 0));
            // A second 0.0015 m body in the part two, 0.05 by 0.04, written to a file of its own.
            DesignBody.Create(two.Template, "second", Box(0.05, 0.04, 0.0015, Vector.Create(0, 0.3, 0)));
            // A loose body on the main part, which is not sheet metal; no file is expected for it.
            DesignBody.Create(doc.MainPart, "loose", Box(0.02, 0.02, 0.02, Vector.Create(0.5, 0, 0)));
            doc.SaveAs(Path.Combine(Folder, "asm.scdoc"));
            // The folder custom property gives the output root once radioPathStep is chosen; the
            // files land under step/DXF_ followed by the assembly name.
            CustomProperty.Create(doc, "folder", Path.Combine(Folder, "step"));
            Settings.Default.radioPathSpaceClaim = false;
            Settings.Default.radioPathStep = true;
            Settings.Default.SousDossierDXF = true;
            Settings.Default.add_name_assembly = true;
            Settings.Default.nameDXF_Combo3Text = Resources.FileNameQtyText;
            Settings.Default.checkBoxAddIncrement = true;
            Settings.Default.comboBoxPositionIncrement = Resources.EndText;

            Run("SheetWorks_v25r1.DXFAllBody");

            string t = Resources.ThicknessAbreviationText, dxf = $"step/DXF_{doc.MainPart.DisplayName}/";
            // The increment at the end numbers the three bodies 1 to 3 across the files; two has
            // no Qty property, and its names carry no quantity slot.
            Assert.Equal(new[] { $"{dxf}a_{t}2_{Resources.QtyText}3_1.dxf", $"{dxf}two_{t}1,5_2.dxf", $"{dxf}two_{t}1,5_3.dxf" }, DxfFiles());
            // The _3 file holds the second body, hence its 0.05 by 0.04 size.
            Dxf second = ReadDxf(Path.Combine(Folder, $"{dxf}two_{t}1,5_3.dxf"));
            Near(0.05, second.Length);
            Near(0.04, second.Width);
        }

        [Fact]
        public void ImportedMultiBodyDXFWritesTheFlatOutlineOfEachSheetMetalPartAndReopensIt()
        {
            Document doc = NewDocument();
            SheetPart(doc, "plate", 0.1, 0.05, 0.002);
            SheetPart(doc, "cover", 0.2, 0.1, 0.0015, Vector.Create(0, 0.3, 0));
            AddPart(doc.MainPart, "block", Box(0.02, 0.02, 0.02));
            doc.SaveAs(Path.Combine(Folder, "asm.scdoc"));
            Settings.Default.OuvertureAutoDXF = true;

            // the default name slots: the part's name, then its thickness
            Run("SheetWorks_v25r1.ImportedMultiBodyDXF");

            string t = Resources.ThicknessAbreviationText;
            Assert.Equal(new[] { $"cover_{t}1,5.dxf", $"plate_{t}2.dxf" }, DxfFiles());
            Dxf dxf = ReadDxf(Path.Combine(Folder, $"plate_{t}2.dxf"));
            // A flat rectangle is written as four LINE entities.
            Assert.Equal(4, dxf.Entities.Count(e => e[0] == "LINE"));
            Near(0.1, dxf.Length);
            Near(0.05, dxf.Width);
            Assert.Single(Document.AllDocuments, d => d.Path.EndsWith($"cover_{t}1,5.dxf"));
        }

        [Fact]
        public void AutoDXFImportedOneBodySortsConvertsAndExportsThePlatesOfAnUnsortedModel()
        {
            Document doc = NewDocument();
            // Loose bodies only, no components: a 3 mm plate, a tube and a small cube.
            DesignBody.Create(doc.MainPart, "plate", Box(0.3, 0.2, 0.003));
            // A 0.04 m square tube with a 0.002 m wall, 0.5 m long, moved 0.5 m along X.
            DesignBody.Create(doc.MainPart, "tube", Tube(0.04, 0.002, 0.5)).Transform(Matrix.CreateTranslation(Vector.Create(0.5, 0, 0)));
            DesignBody.Create(doc.MainPart, "small", Box(0.01, 0.01, 0.01, Vector.Create(0, 0.5, 0)));
            doc.SaveAs(Path.Combine(Folder, "asm.scdoc"));
            Settings.Default.SousDossierDXF = true;

            Answering(() => Run("SheetWorks_v25r1.AutoDXFImportedOneBody"));

            // Only the plate gives a file; neither the tube nor the 0.01 m cube is exported.
            Assert.Equal(new[] { "DXF/plate_Ep3.dxf" }, DxfFiles());
            Dxf dxf = ReadDxf(Path.Combine(Folder, "DXF", "plate_Ep3.dxf"));
            Near(0.3, dxf.Length);
            Near(0.2, dxf.Width);
        }

        [Fact]
        public void AutoDXFImportedMultibodyCountsSortsConvertsAndExportsOneFilePerGroupOfPlates()
        {
            Document doc = NewDocument();
            // All bodies sit in one part placed once in the assembly.
            Part import = Part.Create(doc, "import");
            DesignBody.Create(import, "plate", Box(0.3, 0.2, 0.003));
            // A second plate identical to the first, moved 0.5 m along Y, so the two form one
            // group of quantity 2.
            DesignBody.Create(import, "plate", Box(0.3, 0.2, 0.003, Vector.Create(0, 0.5, 0)));
            DesignBody.Create(import, "cover", Box(0.2, 0.1, 0.002, Vector.Create(0, 1, 0)));
            DesignBody.Create(import, "tube", Tube(0.04, 0.002, 0.5)).Transform(Matrix.CreateTranslation(Vector.Create(0.5, 0, 0)));
            DesignBody.Create(import, "small", Box(0.01, 0.01, 0.01, Vector.Create(1, 0, 0)));
            Component.Create(doc.MainPart, import);
            doc.SaveAs(Path.Combine(Folder, "asm.scdoc"));
            Settings.Default.nameDXF_Combo1Text = Resources.FileNameQtyText;
            Settings.Default.nameDXF_Combo2Text = Resources.FileNameThicknessText;

            Answering(() => Run("SheetWorks_v25r1.AutoDXFImportedMultibody"), DialogResult.Yes);

            string t = Resources.ThicknessAbreviationText, q = Resources.QtyText;
            // The first slot is the quantity and the second the thickness: the 0.002 cover alone
            // gives 1 and 2, the two 0.003 plates give 2 and 3, and the tube and cube give
            // nothing.
            Assert.Equal(new[] { $"{q}1_{t}2.dxf", $"{q}2_{t}3.dxf" }, DxfFiles());
            Dxf dxf = ReadDxf(Path.Combine(Folder, $"{q}2_{t}3.dxf"));
            Near(0.3, dxf.Length);
            Near(0.2, dxf.Width);
        }

        [Fact]
        public void ShortbendAssemblyListsThePartsWithAFlangeShorterThanTheDatabaseMinimum()
        {
            // database mode: the add-in registers this command only then
            LoadAddInWithDatabase(Database(("MiniBendLengthTable", "bendtableID, minibendlength", new object[] { "V8", 30.0 }),
                ("MiniBendLengthFactorK", "epaisseurID, minibendlength", new object[] { "2", 10.0 })));
            Document doc = NewDocument();
            // narrow is 20 mm wide and 3 mm thick; no thickness row matches 3, so its V8 table's
            // minimum of 30 applies.
            Component byTable = SheetPart(doc, "narrow", 0.1, 0.02, 0.003);
            byTable.Template.SheetMetal.BendTable = "V8";
            // strip is 8 mm wide and 2 mm thick, below the 10 given for thickness 2.
            SheetPart(doc, "strip", 0.1, 0.008, 0.002, Vector.Create(0, 0.3, 0));
            // wide is 50 mm wide, above 10, so it is not listed.
            SheetPart(doc, "wide", 0.1, 0.05, 0.002, Vector.Create(0, 0.6, 0));

            Answering(() => Run("SheetWorks_v25r1.shortbend_assembly"));

            var grid = (DataGridView)OpenForm<FormCheck>().Controls.Find("dataGridView1", true)[0];
            // The check form's grid is bound to the listed parts; only narrow and strip fall under
            // their minimum.
            Assert.Equal(new[] { "narrow", "strip" }, ((List<CompToCheck>)grid.DataSource).Select(c => c.Name));
        }
    }
}
