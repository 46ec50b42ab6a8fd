/*
 * Runs the add-in's table, drawing, note, engraving, material and bend-table commands on small
 * documents and checks what each leaves in the model. Plate, Set, Unfold, Template and
 * FlatPatternShown build what the commands read: sheet-metal parts, their custom properties, the
 * flat pattern and a saved drawing template. The tests then call Run, the table tests twice to
 * show a second run replaces rather than adds, and read back tables with Row, along with notes,
 * views, materials and bend tables. Commands that show messages run inside Answering, whose
 * returned texts are compared. The bend-table tests load database rows first through BendTables.
 */
using System;
using System.Data.SQLite;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Xunit;

namespace Tests
{
    /// <summary>Drawings, notes, quantity tables, materials and bend tables.</summary>
    public class DrawingTests : AddInTest
    {
        /// <summary>A sheet-metal part of one plate, placed as a component.</summary>
        static Component Plate(Part parent, string name, double x, double y, double t, Matrix placement = default(Matrix))
        {
            Component c = AddPart(parent, name, Box(x, y, t), placement);
            // Converting the template makes every occurrence of this part sheet metal.
            c.Template.ConvertToSheetMetal();
            return c;
        }

        /// <summary>
        /// Takes name and value pairs: ("Qty", 2, "perimeter", 600.0) creates Qty = 2 and perimeter
        /// = 600.0. Each name must be a string, and an odd count fails on the last index.
        /// </summary>
        static void Set(Part part, params object[] nameValues)
        {
            for (int i = 0; i < nameValues.Length; i += 2)
                CustomPartProperty.Create(part, (string)nameValues[i], nameValues[i + 1]);
        }

        /// <summary>Unfolds a sheet-metal part on its largest face: the flat-pattern part.</summary>
        static Part Unfold(Part folded)
        {
            // The folded part must hold exactly one body, or Single throws.
            DesignBody body = folded.Bodies.Single();
            // The largest face by area is the one unfolded on; e.g. the 0.4 by 0.2 face of a 2 mm
            // plate.
            folded.SheetMetal.Unfold(body.Faces.OrderByDescending(f => f.Area).First());
            // Single expects unfolding to have added one component, whose template is returned as
            // the flat-pattern part.
            return folded.Components.Single().Template;
        }

        /// <summary>A drawing template saved on disk (one sheet named "Frame"), named in the options.</summary>
        void Template()
        {
            Document template = Document.Create();
            // 0.42 by 0.297 m is the A3 size; the tests later find the name Frame as the format of
            // each sheet the commands make.
            DrawingSheet.Create(template, 0.42, 0.297).Name = "Frame";
            string path = Path.Combine(Folder, "template.scdoc");
            template.SaveAs(path);
            // The template is closed after saving, so only the path stored in the option links it
            // to the commands.
            template.Close();
            Settings.Default.txt_drawing_template = path;
        }

        /// <summary>
        /// Reads one row's cells across every column, e.g. Row(table, 0) gives the header.
        /// </summary>
        static string[] Row(Table table, int row) => Enumerable.Range(0, table.ColumnCount).Select(c => table.Cells[row, c]).ToArray();

        [Fact]
        public void CreateTableQtyListsEachSheetPartOnTheDrawing()
        {
            Document doc = NewDocument();
            Component plate = Plate(doc.MainPart, "plate", 0.2, 0.1, 0.002);
            // A second occurrence of the plate; the row still shows the Qty property's 2.
            Component.Create(doc.MainPart, plate.Template);
            Set(plate.Template, "Qty", 2, "perimeter", 600.0, "decoupe", 1, "sheet", "200x100");
            // The bracket has a Qty but is not sheet metal, and it gets no row.
            Set(AddPart(doc.MainPart, "bracket", Box(0.05, 0.05, 0.05)).Template, "Qty", 1);
            DrawingSheet sheet = DrawingSheet.Create(doc, 0.42, 0.297);
            // The drawing sheet's window is created active, so the table goes onto this sheet.
            Window.Create(sheet, true);

            Run("SheetWorks_v25r1.CreateTableQty");
            // The second run must replace the first table, as Single below shows.
            Run("SheetWorks_v25r1.CreateTableQty");

            Table table = sheet.Tables.Single();
            Assert.Equal(2, table.RowCount);
            Assert.Equal(new[] { "Rep", "Name", "Qty", "Th", "Bend number", "Perimeter", "Cut", "Format" }, Row(table, 0));
            // Thickness 0.002 m shows as 2 and perimeter 600.0 as 600.
            Assert.Equal(new[] { "1", "plate", "2", "2", "0", "600", "1", "200x100" }, Row(table, 1));
            // The command also stores the bend count, 0 for a flat plate, on the part.
            Assert.Equal(0.0, plate.Template.CustomProperties["bend_qty"].Value);
        }

        [Fact]
        public void CreateTableQtyOnTheModelReplacesItsAnnotationPlaneAndKeepsTheUserPlanes()
        {
            Document doc = NewDocument();
            // A user plane made before the command runs, which must survive both runs.
            DatumPlane.Create(doc.MainPart, "old", Plane.PlaneXY);
            Set(Plate(doc.MainPart, "plate", 0.2, 0.1, 0.002).Template, "Qty", 2, "perimeter", 600.0, "decoupe", 1, "sheet", "200x100");

            Run("SheetWorks_v25r1.CreateTableQty");
            Run("SheetWorks_v25r1.CreateTableQty");

            // The annotation plane comes after the user plane, and there is only one of it after
            // two runs.
            Assert.Equal(new[] { "old", "Annotation Plane" }, doc.MainPart.DatumPlanes.Select(p => p.Name));
            // On the model, the bend-number column shows ? where the drawing-sheet run showed 0.
            Assert.Equal(new[] { "1", "plate", "2", "2", "?", "600", "1", "200x100" }, Row(doc.MainPart.DatumPlanes.Last().Annotations.OfType<Table>().Single(), 1));
        }

        [Fact]
        public void CreateTableQtyAsksForTheSheetDataFirst()
        {
            Document doc = NewDocument();
            // The sheet property is left out, so the command only asks for it.
            Set(Plate(doc.MainPart, "plate", 0.2, 0.1, 0.002).Template, "Qty", 2, "perimeter", 600.0, "decoupe", 1);
            DrawingSheet sheet = DrawingSheet.Create(doc, 0.42, 0.297);
            Window.Create(sheet, true);

            var shown = Answering(() => Run("SheetWorks_v25r1.CreateTableQty"));

            Assert.Equal(new[] { "Add infos before" }, shown);
            Assert.Empty(sheet.Tables);
        }

        [Fact]
        public void CreateTableQtySimpleListsEachSheetPartOnAnAnnotationPlane()
        {
            Document doc = NewDocument();
            // A loose body on the main part, not in a component, gets no row.
            DesignBody.Create(doc.MainPart, "loose", Box(0.05, 0.05, 0.05));
            DatumPlane.Create(doc.MainPart, "old", Plane.PlaneXY);
            Component a = Plate(doc.MainPart, "a", 0.2, 0.1, 0.002);
            Set(a.Template, "Qty", 2);
            // b gets no Qty property, and its row shows ? there.
            Component b = Plate(doc.MainPart, "b", 0.3, 0.1, 0.003);

            Run("SheetWorks_v25r1.CreateTableQtySimple");
            Run("SheetWorks_v25r1.CreateTableQtySimple");

            // the user's plane stays, the first run's annotation plane is replaced
            Assert.Equal(new[] { "old", "Annotation Plane" }, doc.MainPart.DatumPlanes.Select(p => p.Name));
            DatumPlane plane = doc.MainPart.DatumPlanes.Last();
            Table table = plane.Annotations.OfType<Table>().Single();
            Assert.Equal(new[] { "Rep", "Name", "Qty", "Ep", "NB Plis" }, Row(table, 0));
            Assert.Equal(new[] { "1", "a", "2", "2", "0" }, Row(table, 1));
            // b's 0.003 m thickness shows as 3.
            Assert.Equal(new[] { "2", "b", "?", "3", "0" }, Row(table, 2));
            Assert.Equal(3, table.RowCount);
            Assert.Equal(0.0, b.Template.CustomProperties["bend_qty"].Value);
        }

        [Fact]
        public void CreateDrawingPartMakesAnA3SheetWithTheFlatPatternScaledToItsSize()
        {
            Document doc = NewDocument();
            DesignBody.Create(doc.MainPart, "plate", Box(0.6, 0.2, 0.002));
            // The main part itself becomes sheet metal; unfolding it adds the flat-pattern
            // component found below.
            doc.MainPart.ConvertToSheetMetal();
            // The template path must be set before Run.
            Template();

            Run("SheetWorks_v25r1.CreateDrawingPart");

            DrawingSheet sheet = doc.DrawingSheets.Single();
            Assert.Equal((0.42, 0.297), (sheet.Width, sheet.Height));
            Assert.Equal("Frame", sheet.Format.Name);
            Part flat = doc.MainPart.Components.Single().Template;
            Assert.Equal(PartType.FlatPattern, flat.Type);
            DrawingView[] views = sheet.Views.ToArray();
            Assert.Equal(new[] { doc.MainPart, flat }, views.Select(v => v.Part));
            Assert.Equal(ViewProjection.Isometric, views[0].Projection);
            // Both views use scale 0.5, which draws the 0.6 m plate 0.3 m long on the 0.42 m
            // sheet.
            Assert.Equal(new[] { 0.5, 0.5 }, views.Select(v => v.ViewScale.Value));
            // The note is placed 0.05 m across and 0.1 m up the sheet.
            Assert.Equal(PointUV.Create(0.05, 0.1), sheet.Notes.Single().Location);
            Assert.Contains(Window.AllWindows, w => w.Scene == sheet);
        }

        [Fact]
        public void CreateDrawingComponentMakesASummarySheetAndOneSheetPerSheetPart()
        {
            Document doc = NewDocument();
            Component plate = Plate(doc.MainPart, "plate", 0.6, 0.2, 0.002);
            // A second occurrence of the plate, with Qty 2 stored on the part.
            Component.Create(doc.MainPart, plate.Template);
            Set(plate.Template, "Qty", 2);
            // A part that is not sheet metal: it gets no sheet of its own but is still marked
            // drawing = yes.
            Component bracket = AddPart(doc.MainPart, "bracket", Box(0.05, 0.05, 0.05));
            Template();

            Run("SheetWorks_v25r1.CreateDrawingComponent");

            DrawingSheet[] sheets = doc.DrawingSheets.ToArray();
            // One summary sheet, then one sheet for the single sheet-metal part.
            Assert.Equal(2, sheets.Length);
            Assert.All(sheets, s => Assert.Equal("Frame", s.Format.Name));
            DrawingView summary = sheets[0].Views.Single();
            // The summary shows the whole assembly at scale 0.1.
            Assert.Equal((doc.MainPart, 0.1), (summary.Part, summary.ViewScale.Value));
            DrawingView flat = sheets[1].Views.Single();
            Assert.Equal(plate.Template.Components.Single().Template, flat.Part);
            // The plate's flat pattern is drawn at 0.25, so 0.6 m becomes 0.15 m on the sheet.
            Assert.Equal(0.25, flat.ViewScale.Value);
            Assert.Equal("yes", plate.Template.CustomProperties["drawing"].Value);
            Assert.Equal("yes", bracket.Template.CustomProperties["drawing"].Value);
        }

        [Fact]
        public void CreateDrawingComponentAsksForTheQuantityFirst()
        {
            Document doc = NewDocument();
            // No Qty property, so the command stops with a message and makes no sheet.
            Plate(doc.MainPart, "plate", 0.6, 0.2, 0.002);
            Template();

            var shown = Answering(() => Run("SheetWorks_v25r1.CreateDrawingComponent"));

            Assert.Equal(new[] { "Add the quantity beforehand" }, shown);
            Assert.Empty(doc.DrawingSheets);
        }

        [Fact]
        public void CreateDrawingDrawsAnAssemblyAsCreateDrawingComponentDoes()
        {
            Document doc = NewDocument();
            Component plate = Plate(doc.MainPart, "plate", 0.2, 0.1, 0.002);
            Set(plate.Template, "Qty", 1);
            Template();

            Run("SheetWorks_v25r1.CreateDrawing");

            Assert.Equal(2, doc.DrawingSheets.Count);
            // The 0.2 m plate's sheet uses full scale, 1.0.
            Assert.Equal(1.0, doc.DrawingSheets.Last().Views.Single().ViewScale.Value);
            Assert.Equal("yes", plate.Template.CustomProperties["drawing"].Value);
        }

        /// <summary>A steel plate, its Qty on the part and its flat pattern (with the data the
        /// perimeter commands write) shown in the active window.</summary>
        Part FlatPatternShown()
        {
            Document doc = NewDocument();
            Component plate = Plate(doc.MainPart, "plate", 0.4, 0.2, 0.002);
            // Steel at density 7850, named in the note's material line.
            plate.Template.Material = DocumentMaterial.Create(doc, "Steel", 7850);
            // Qty is stored on the folded part, while the flat part gets the perimeter data below;
            // the note shows both, so the command reads both parts.
            Set(plate.Template, "Qty", 2);
            Part flat = Unfold(plate.Template);
            Set(flat, "perimeter", 1200.0, "decoupe", 1, "sheet", "400x200");
            // The active window shows the flat part, which receives the note.
            Window.Create(flat, true);
            return flat;
        }

        /// <summary>
        /// Lines are joined by \r\n, and the numbers show no decimals: 1200.0 is written as 1200.
        /// </summary>
        const string FlatNote = "Nom: plate\r\nEpaisseur: 2\r\nMatière: Steel\r\nQuantité: 2\r\nV: non renseignée\r\nNombre de plis: 0\r\nPérimètre: 1200\r\nDécoupe: 1\r\nFormat: 400x200";

        [Fact]
        public void CreateNotesWritesThePartDataOnTheFlatPattern()
        {
            Part flat = FlatPatternShown();

            InCulture("fr-FR", () => Run("SheetWorks_v25r1.CreateNotes"));

            // The note is looked for on the flat part's last datum plane and on the layer Notes.
            Note note = flat.DatumPlanes.Last().Notes.Single(n => n.Layer.Name == "Notes");
            Assert.Equal(FlatNote, note.Text);
            Assert.Equal(PointUV.Origin, note.Location);
        }

        /// <summary>In English, or in a language with no note of its own; of a sheet-metal part,
        /// or of one that is not, which has no thickness.</summary>
        [Theory]
        [InlineData("en-US", true)]
        [InlineData("de-DE", false)]
        public void CreateNotesWritesThePartDataOnADrawingSheet(string culture, bool sheetMetal)
        {
            Document doc = NewDocument();
            DesignBody.Create(doc.MainPart, "plate", Box(0.4, 0.2, 0.003));
            // Left out of sheet metal in the de-DE case, so the thickness line stays empty.
            if (sheetMetal)
                doc.MainPart.ConvertToSheetMetal();
            // The data is stored on the main part, which the drawing sheet belongs to.
            Set(doc.MainPart, "Qty", 4, "perimeter", 1200.0, "decoupe", 2, "sheet", "400x200");
            DrawingSheet sheet = DrawingSheet.Create(doc, 0.42, 0.297);
            Window.Create(sheet, true);

            InCulture(culture, () => Run("SheetWorks_v25r1.CreateNotes"));

            Note note = sheet.Notes.Single();
            // Both cultures expect the same English wording. No material is assigned, so the
            // material line holds a fixed text.
            Assert.Equal("Name: " + doc.MainPart.Name + "\r\nThickness: " + (sheetMetal ? "3" : "") + "\r\nMaterial: Matière non renseignée\r\nQuantity: 4\r\nPerimeter: 1200\r\nCut: 2\r\nFormat: 400x200", note.Text);
            // Unlike the flat-pattern note at the origin, this one sits at 0.05, 0.05 on the
            // sheet.
            Assert.Equal(("Notes", PointUV.Create(0.05, 0.05)), (note.Layer.Name, note.Location));
        }

        [Fact]
        public void CreateNotesBystronicWritesTheNotesOfCreateNotes()
        {
            Part flat = FlatPatternShown();

            // The second note command run under fr-FR must give exactly the same text.
            InCulture("fr-FR", () => Run("SheetWorks_v25r1.CreateNotesBystronic"));

            Assert.Equal(FlatNote, flat.DatumPlanes.Last().Notes.Single(n => n.Layer.Name == "Notes").Text);
        }

        [Fact]
        public void CreateGravureEngravesThePartNameIntoAPlacedComponent()
        {
            Document doc = NewDocument();
            // A 4 mm plate named P1, moved 1 m along X, so its face is reached through the
            // occurrence.
            Component plate = Plate(doc.MainPart, "P1", 0.1, 0.05, 0.004, Matrix.CreateTranslation(Vector.Create(1, 0, 0)));
            // The template's volume before engraving, compared with after.
            double volume = plate.Template.Bodies.Single().Shape.Volume;
            // Of the faces whose normal at the UV origin points up +Z, the first in descending
            // area: the plate's top.
            IDesignFace top = plate.Content.Bodies.Single().Faces.OrderByDescending(f => f.Area).First(f => f.Shape.Geometry.Evaluate(PointUV.Origin).Normal.Z > 0);
            Select(top);

            Run("SheetWorks_v25r1.CreateGravure");

            // Checked before the test adds its own letters plane below.
            Assert.Empty(doc.MainPart.DatumPlanes);
            // the letters' outline (the part name, 3 mm high, 6 mm apart, as the command writes it) cut through the 4 mm plate
            Note letters = Note.Create(DatumPlane.Create(doc.MainPart, "letters", Plane.PlaneXY), PointUV.Origin, LocationPoint.Center, 0.003, "P1");
            letters.SetCharacterSpacing(0.006);
            // Half the magnitude of the summed cross products of each curve's end points gives the
            // area the outline encloses in the XY plane.
            double area = letters.TextOutline.Aggregate(Vector.Zero, (s, c) => s + Vector.Cross(c.StartPoint.Vector, c.EndPoint.Vector)).Magnitude / 2;
            // Cutting through 4 mm removes area × 0.004 of volume, compared to 12 decimals;
            // volumes are summed so any number of bodies left by the cut counts.
            Assert.Equal(area * 0.004, volume - plate.Template.Bodies.Sum(b => b.Shape.Volume), 12);
        }

        [Fact]
        public void CreateGravureEngravesABodyLyingInTheMainPartAndStopsAtAnObjectThatIsNotAFace()
        {
            Document doc = NewDocument();
            DesignBody plate = DesignBody.Create(doc.MainPart, "plate", Box(0.1, 0.05, 0.004));
            double volume = plate.Shape.Volume;
            // A face is selected first, then an edge, which is not a face.
            Select(plate.Faces.OrderByDescending(f => f.Area).First(), plate.Edges.First());

            Assert.Equal(new[] { "Sélectionner une face plane" }, Answering(() => Run("SheetWorks_v25r1.CreateGravure")));

            // The body was replaced and volume was removed, so the face was engraved before the
            // command stopped at the edge.
            Assert.True(plate.IsDeleted);
            Assert.True(doc.MainPart.Bodies.Sum(b => b.Shape.Volume) < volume);
        }

        [Fact]
        public void CreateStructureDoesNothingWhenItsScriptIsNotInstalled()
        {
            Document doc = NewDocument();
            DesignBody.Create(doc.MainPart, "b", Box(0.1, 0.1, 0.002));

            Run("SheetWorks_v25r1.CreateStructure");

            // Still one body and no component: the command changed nothing.
            Assert.Single(doc.MainPart.Bodies);
            Assert.Empty(doc.MainPart.Components);
        }

        [Fact]
        public void MaterialAcierSetsSteelOnThePartOfTheSelectedBody()
        {
            Document doc = NewDocument();
            Component a = Plate(doc.MainPart, "a", 0.2, 0.1, 0.002);
            Component b = Plate(doc.MainPart, "b", 0.2, 0.1, 0.002);
            // The body is picked through the occurrence of a, and the material lands on a's
            // template.
            Select(a.Content.Bodies.Single());

            Run("SheetWorks_v25r1.Material_Acier");

            Assert.Equal(("Steel", 7850.0), (a.Template.Material.Name, a.Template.Material.Density));
            // b, not selected, keeps no material.
            Assert.Null(b.Template.Material);
        }

        [Fact]
        public void MaterialAluSetsAluOnEveryComponentPartWhenNothingIsSelected()
        {
            Document doc = NewDocument();
            Component a = Plate(doc.MainPart, "a", 0.2, 0.1, 0.002);
            // b is not sheet metal but still gets the material when nothing is selected.
            Component b = AddPart(doc.MainPart, "b", Box(0.1, 0.1, 0.1));
            // The density option is text; 2650 is read back as the density 2650.0.
            Settings.Default.textBoxDensityMatAlu = "2650";

            Run("SheetWorks_v25r1.Material_Alu");

            Assert.Equal(("Alu", 2650.0), (a.Template.Material.Name, a.Template.Material.Density));
            // Both parts hold the very same material object.
            Assert.Same(a.Template.Material, b.Template.Material);
        }

        [Fact]
        public void MaterialInoxSetsInoxOnASelectedPart()
        {
            Document doc = NewDocument();
            DesignBody.Create(doc.MainPart, "plate", Box(0.2, 0.1, 0.002));
            // Selecting the part itself sets its material.
            Select(doc.MainPart);

            Run("SheetWorks_v25r1.Material_Inox");

            Assert.Equal(("Inox", 7900.0), (doc.MainPart.Material.Name, doc.MainPart.Material.Density));
        }

        [Fact]
        public void MaterialSettingsOpensTheDensityFormWhichSavesTheDensities()
        {
            NewDocument();
            // With no table path set, the command shows one message and opens no form.
            var shown = Answering(() => Run("SheetWorks_v25r1.BendSettings"));
            Assert.Single(shown);
            Assert.Null(OpenForm<FormMaterialSettings>());

            // Once a table path is set, the form opens.
            Settings.Default.textBoxCheminTable = Folder;
            Run("SheetWorks_v25r1.BendSettings");

            FormMaterialSettings form = OpenForm<FormMaterialSettings>();
            var acier = (TextBox)form.Controls.Find("textBoxDensityMatAcier", true).Single();
            // The steel box starts at 7850.
            Assert.Equal("7850", acier.Text);
            acier.Text = "7800";
            ((Button)form.Controls.Find("button1", true).Single()).PerformClick();
            Assert.Equal("7800", Settings.Default.textBoxDensityMatAcier);
            Assert.Null(OpenForm<FormMaterialSettings>());
        }

        /// <summary>The add-in in database mode, on a database made from src/Schema.sql with the
        /// given bend-table rows (material, thickness, table).</summary>
        void BendTables(params string[] rows)
        {
            // Every three strings make one row: 9 strings give 3 rows, and one or two extra
            // strings are dropped by the integer division.
            LoadAddInWithDatabase(Database(Enumerable.Range(0, rows.Length / 3)
                .Select(i => ("BendTableDefaut", "matiereID, epaisseurID, bendtable", new object[] { rows[3 * i], rows[3 * i + 1], rows[3 * i + 2] })).ToArray()));
        }

        [Fact]
        public void VautoSetsEachSheetPartsBendTableFromTheDatabase()
        {
            // Steel at 2 and 1.5 and Alu at 2, with thickness written in millimetres: 0.0015 m
            // matches 1.5.
            BendTables("Steel", "2", "V16-steel", "Steel", "1.5", "V10-steel", "Alu", "2", "V16-alu");
            Document doc = NewDocument();
            DocumentMaterial steel = DocumentMaterial.Create(doc, "Steel", 7850);
            Component a = Plate(doc.MainPart, "a", 0.2, 0.1, 0.002);
            Component b = Plate(doc.MainPart, "b", 0.2, 0.1, 0.002);
            Component c = Plate(doc.MainPart, "c", 0.2, 0.1, 0.0015);
            a.Template.Material = steel;
            b.Template.Material = DocumentMaterial.Create(doc, "Alu", 2700);
            c.Template.Material = steel;
            // A face of a and the body of b are selected; c is left out.
            Select(a.Content.Bodies.Single().Faces.First(), b.Content.Bodies.Single());

            var shown = Answering(() => Run("SheetWorks_v25r1.Vauto"));

            // A single message comes back although both a and b get a table.
            Assert.Equal(new[] { "V16-steel" }, shown);
            Assert.Equal(("V16-steel", "V16-alu"), (a.Template.SheetMetal.BendTable, b.Template.SheetMetal.BendTable));
            // c is not selected and keeps no table.
            Assert.Null(c.Template.SheetMetal.BendTable);

            // With nothing selected, the run covers every part, and c gets the 1.5 steel table.
            Select();
            Run("SheetWorks_v25r1.Vauto");

            Assert.Equal("V10-steel", c.Template.SheetMetal.BendTable);
        }

        [Fact]
        public void VautoAsksForAMaterialFirst()
        {
            BendTables("Steel", "2", "V16-steel");
            Document doc = NewDocument();
            // No material is assigned, so the command only shows its message and sets no table.
            Component a = Plate(doc.MainPart, "a", 0.2, 0.1, 0.002);

            var shown = Answering(() => Run("SheetWorks_v25r1.Vauto"));

            Assert.Equal(new[] { "Merci d'assigner un matériau pour les pièces de tôles" }, shown);
            Assert.Null(a.Template.SheetMetal.BendTable);
        }
    }
}
