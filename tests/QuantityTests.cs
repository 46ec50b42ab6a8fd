/*
 * These tests cover the quantity commands and the Excel exports that read their results. Plates
 * builds four parts on a shared layer: three equal plates placed differently, and one longer
 * plate. AssertQuantities holds the expected outcome of a count: Qty 3, 3, 3, 1, an Occ flag on
 * the second and third plates, and the component names. SheetParts writes those same results and
 * the sheet-metal properties by hand, so the export tests do not depend on a count command. Row
 * reads one report line from the worksheet that the export leaves open.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using Xunit;
using Excel = Microsoft.Office.Interop.Excel;

namespace Tests
{
    public class QuantityTests : AddInTest
    {
        /// <summary>Three identical plates (one moved, one turned and moved), then a longer one,
        /// each its own part, on layer "sheet".</summary>
        static List<Component> Plates()
        {
            Document doc = NewDocument();
            // Each template's first body goes on this layer; CalculQtyBody fetches the same layer
            // again by its name.
            Layer sheet = Layer.Create(doc, "sheet", System.Drawing.Color.Blue);
            // A translation followed by two turns, so c keeps a's shape but lies turned in space.
            Matrix turned = Matrix.CreateTranslation(Vector.Create(0, 0.4, 0.1))
                * Matrix.CreateRotation(Line.Create(Point.Origin, Direction.DirZ), Math.PI / 2)
                * Matrix.CreateRotation(Line.Create(Point.Origin, Direction.DirX), 0.7);
            var parts = new List<Component>
            {
                AddPart(doc.MainPart, "a", Box(0.1, 0.05, 0.002)),
                AddPart(doc.MainPart, "b", Box(0.1, 0.05, 0.002), Matrix.CreateTranslation(Vector.Create(0.3, 0, 0))),
                AddPart(doc.MainPart, "c", Box(0.1, 0.05, 0.002), turned),
                AddPart(doc.MainPart, "other", Box(0.2, 0.05, 0.002)),
            };
            foreach (Component c in parts)
                c.Template.Bodies.First().Layer = sheet;
            return parts;
        }

        /// <summary>
        /// Returns null when the template lacks the property, so assertions can compare an absent
        /// value with null instead of failing on the lookup.
        /// </summary>
        static string Prop(Component c, string name) =>
            c.Template.CustomProperties.ContainsKey(name) ? c.Template.CustomProperties[name].Value.ToString() : null;

        static void AssertQuantities(List<Component> parts, params string[] names)
        {
            // The order follows the list passed in: each of the three equal plates carries the
            // group count 3, and the longer one carries 1.
            Assert.Equal(new[] { "3", "3", "3", "1" }, parts.Select(c => Prop(c, "Qty")));
            // Occ stays absent on the first plate of the group and on the single part, and is True
            // on the two other plates.
            Assert.Equal(new[] { null, "True", "True", null }, parts.Select(c => Prop(c, "Occ")));
            // Names are checked in list order after the run; most commands keep them, and one
            // renames them.
            Assert.Equal(names, parts.Select(c => c.Name));
        }

        [Fact]
        public void SheetMetalQtyCountsPartsOfEqualVolume()
        {
            List<Component> parts = Plates();
            // A cube made directly in the main part, outside any component; the run must not
            // delete it.
            DesignBody loose = DesignBody.Create(Window.ActiveWindow.Document.MainPart, "loose", Box(0.05, 0.05, 0.05));
            Settings.Default.txtBoxVolume = "7";

            Run("SheetWorks_v25r1.SheetMetalQty");

            AssertQuantities(parts, "a", "b", "c", "other");
            Assert.False(loose.IsDeleted);
        }

        [Fact]
        public void SheetMetalQty5CountsIdenticalPartsAndKeepsNames()
        {
            List<Component> parts = Plates();

            Run("SheetWorks_v25r1.SheetMetalQty5");

            AssertQuantities(parts, "a", "b", "c", "other");
        }

        [Fact]
        public void SheetMetalQtyOkCountsIdenticalPartsWithTheMomentCheck()
        {
            List<Component> parts = Plates();
            DesignBody loose = DesignBody.Create(Window.ActiveWindow.Document.MainPart, "loose", Box(0.05, 0.05, 0.05));
            Settings.Default.CB_analyse_qtyText = true;

            Run("SheetWorks_v25r1.SheetMetalQtyOk");

            AssertQuantities(parts, "a", "b", "c", "other");
            Assert.False(loose.IsDeleted);
        }

        [Fact]
        public void CalculQtyBodyCountsIdenticalBodiesAndKeepsNames()
        {
            List<Component> parts = Plates();
            Part main = parts[0].Parent;
            // two blocks whose faces lie as far from their centres, of different volumes, and a
            // body lying in the main part
            var blocks = new[] { AddPart(main, "block", Box(0.1, 0.05, 0.05)), AddPart(main, "wide block", Box(0.1, 0.1, 0.05)) };
            foreach (Component c in blocks)
                c.Template.Bodies.First().Layer = main.Document.GetLayer("sheet");
            DesignBody.Create(main, "loose", Box(0.05, 0.05, 0.05));

            Run("SheetWorks_v25r1.CalculQtytBody");

            AssertQuantities(parts, "a", "b", "c", "other");
            // Neither block joins the other or a plate: each one gets Qty 1.
            Assert.Equal(new[] { "1", "1" }, blocks.Select(c => Prop(c, "Qty")));
        }

        [Fact]
        public void CalculBodyQtySymDuplicateVertexTestCountsAndRenamesAsAsked()
        {
            List<Component> parts = Plates();
            // With this option ticked, each component is renamed to qty followed by its count, as
            // AssertQuantities checks below.
            Settings.Default.CB_qty_nameText = true;

            Run("SheetWorks_v25r1.CalculBodyQtySymDuplicateVertexTEST");

            AssertQuantities(parts, "qty3", "qty3", "qty3", "qty1");
        }

        [Fact]
        public void ImportedMultiBodyCalculQtyGathersIdenticalBodiesIntoOnePart()
        {
            List<Component> parts = Plates();
            Part main = parts[0].Document.MainPart;
            // The world min corner of plate c's body, taken through its component before the run,
            // to check where that body ends up.
            Point corner = parts[2].Content.Bodies.First().Shape.GetBoundingBox(Matrix.Identity).MinCorner;

            Run("SheetWorks_v25r1.ImportedMultiBodyCalculQty");

            // The four components collapse to two, named after their counts: the gathered plates
            // first, then other.
            Assert.Equal(new[] { "qty3", "qty1" }, main.Components.Select(c => c.Name));
            Component group = main.Components.First();
            // The three equal plates become three bodies of one part.
            Assert.Equal(3, group.Template.Bodies.Count);
            Assert.Equal("3", group.Template.CustomProperties["Qty"].Value.ToString());
            Assert.Equal("1", main.Components.Last().Template.CustomProperties["Qty"].Value.ToString());
            // The last body of the gathered part has the same min corner that plate c had in the
            // assembly, so the gathered bodies keep their world positions.
            Assert.Equal(corner, group.Template.Bodies.Last().Shape.GetBoundingBox(Matrix.Identity).MinCorner);
        }

        /// <summary>The plates as sheet-metal parts carrying the quantities and the properties
        /// that the perimeter commands write.</summary>
        static List<Component> SheetParts()
        {
            List<Component> parts = Plates();
            string[] qty = { "3", "3", "3", "1" };
            // Each part is converted to sheet metal and given the values a count and the perimeter
            // commands would leave; the Qty values and the Occ rule mirror AssertQuantities.
            for (int i = 0; i < parts.Count; i++)
            {
                Part p = parts[i].Template;
                p.ConvertToSheetMetal();
                CustomPartProperty.Create(p, "Qty", qty[i]);
                if (i == 1 || i == 2)
                    CustomPartProperty.Create(p, "Occ", "True");
                CustomPartProperty.Create(p, "bend_qty", 0.0);
                // other gets a 500 mm perimeter and a 200x50 sheet, and the equal plates get 300
                // and 100x50, so the report rows can be told apart.
                CustomPartProperty.Create(p, "perimeter", i == 3 ? 500.0 : 300.0);
                CustomPartProperty.Create(p, "decoupe", "0");
                CustomPartProperty.Create(p, "sheet", i == 3 ? "200x50" : "100x50");
            }
            return parts;
        }

        /// <summary>
        /// Enumerable.Range(2, 8) yields the columns 2 to 9, the eight cells from Rep to Decoupe.
        /// </summary>
        static object[] Row(Excel.Worksheet sheet, int row) => Enumerable.Range(2, 8).Select(c => sheet.Value(row, c)).ToArray();

        [Fact]
        public void ExportExcelListsEverySheetPart()
        {
            SheetParts();

            Run("SheetWorks_v25r1.ExportExcel");

            // The export's workbook is taken from the last Excel instance and must be left
            // visible.
            Excel.Application excel = Excel.Application.Instances.Last();
            Assert.True(excel.Visible);
            Excel.Worksheet sheet = excel.Worksheets[1];
            // Row 6 holds the headers, and the data starts at row 7.
            Assert.Equal(new object[] { "Rep", "Designation", "Qté", "Epaisseur", "Nb plis", "Format", "Perimètre", "Decoupe" }, Row(sheet, 6));
            // Rep comes back as a number and the other cells as text; the 0.002 m thickness
            // appears as 2.
            Assert.Equal(new object[] { 1, "a", "3", "2", "0", "100x50", "300", "0" }, Row(sheet, 7));
            // other is on row 10 with Rep 4, so each of the four parts gets its own row, the equal
            // plates included; row 11 is empty.
            Assert.Equal(new object[] { 4, "other", "1", "2", "0", "200x50", "500", "0" }, Row(sheet, 10));
            Assert.Null(sheet.Value(11, 2));
        }

        [Fact]
        public void ExportExcelStopsAtAPartWithoutItsData()
        {
            List<Component> parts = SheetParts();
            // Part a loses its perimeter and other loses its Qty, so each export run stops at a
            // different missing value.
            parts[0].Template.CustomProperties["perimeter"].Delete();
            parts[3].Template.CustomProperties["Qty"].Delete();

            // The first run stops at part a with the missing-info message and writes no data row.
            Assert.Equal(new[] { "Veuillez au préalable ajouter les infos" }, Answering(() => Run("SheetWorks_v25r1.ExportExcel")));
            Assert.Null(Excel.Application.Instances.Last().Worksheets[1].Value(7, 2));

            // Restoring a's perimeter lets the next run get past it, up to other, whose Qty is
            // missing.
            CustomPartProperty.Create(parts[0].Template, "perimeter", 300.0);
            Assert.Equal(new[] { "Veuillez au préalable calculer la quantité" }, Answering(() => Run("SheetWorks_v25r1.ExportExcel")));
            Excel.Worksheet sheet = Excel.Application.Instances.Last().Worksheets[1];
            // Column 3 of row 9 holds the Designation of c, the third part, so rows for a, b and c
            // were written; other's row 10 stays empty.
            Assert.Equal("c", sheet.Value(9, 3));
            Assert.Null(sheet.Value(10, 2));
        }

        [Fact]
        public void ExportExcelSimpleListsOnePartPerGroupWithGapsMarked()
        {
            List<Component> parts = SheetParts();
            // Only other loses its sheet format; the export must still write its row.
            parts[3].Template.CustomProperties["sheet"].Delete();

            Run("SheetWorks_v25r1.ExportExcelSimple");

            Excel.Worksheet sheet = Excel.Application.Instances.Last().Worksheets[1];
            Assert.Equal("Designation", sheet.Value(6, 3));
            // Row 7 stands for a's whole group of three; b and c get no row of their own.
            Assert.Equal(new object[] { 1, "a", "3", "2", "0", "100x50", "300", "0" }, Row(sheet, 7));
            // other follows directly on row 8, with ? in the Format column where its sheet
            // property is missing. Row 9 is empty, so there are two rows in all.
            Assert.Equal(new object[] { 4, "other", "1", "2", "0", "?", "500", "0" }, Row(sheet, 8));
            Assert.Null(sheet.Value(9, 2));
        }
    }
}
