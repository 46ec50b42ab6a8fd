/*
 * Adds a SpaceClaim command that builds a sheet-metal bill-of-materials table, either on the
 * active drawing sheet or on a new annotation datum plane in the main part. OnUpdate enables the
 * command only when a LexActivator license or trial checks as genuine and a window is open, so
 * OnExecute can read Window.ActiveWindow without a null check. OnExecute collects the main part
 * and its sheet-metal descendants into a dictionary keyed by master part. It clears earlier tables
 * or annotation planes and passes that dictionary to CreateNoteDrawing or CreateNotePlane. Both
 * builders flatten a localized header and one five-cell block per sheet part into a string list,
 * then fold it into a table grid.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.IO;
using System.Linq;
using Cryptlex;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using Point = SpaceClaim.Api.V22.Geometry.Point;



namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule whose identity comes from the constant below, with its text, image and hint
    /// taken from the resources.
    /// </summary>
    class CreateTableQtySimpleCapsule : SpaceClaim.Api.V22.Extensibility.CommandCapsule
    {
        /// <summary>
        /// Must stay equal to the name passed to the base constructor, since both identify the same
        /// command.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.CreateTableQtySimple";

        public CreateTableQtySimpleCapsule()
            : base("SheetWorks_v25r1.CreateTableQtySimple", Properties.Resources.CreateTableQtySimpleText, Properties.Resources.ShowBom, Properties.Resources.CreateTableQtySimpleHint)
        { }

        /// <summary>
        /// SpaceClaim calls this to refresh the button state; the command starts disabled so that a
        /// failed license check or an exception leaves it off.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            Window win = Window.ActiveWindow;
            command.IsEnabled = false;
            try
            {
                // Product data and id are set on every update before either genuine check, as the
                // checks read them.
                LexActivator.SetProductData("<LEXACTIVATOR_PRODUCT_DATA>");
                LexActivator.SetProductId("<LEXACTIVATOR_PRODUCT_ID>", LexActivator.PermissionFlags.LA_USER);
                int Is_License_Genunie = LexActivator.IsLicenseGenuine();
                int Is_Trial_Genunie = LexActivator.IsTrialGenuine();

                // Either a genuine license or a genuine trial is enough, and even then an open
                // window is still required.
                if(Is_License_Genunie == LexStatusCodes.LA_OK | Is_Trial_Genunie == LexStatusCodes.LA_OK)
                {
                    command.IsEnabled = win != null;

                }
            }
            catch (LexActivatorException ex)
            {
                // The exception code and message are shown to the user, and the command stays
                // disabled.
                String LexError  = "Error code: " + ex.Code + " Error message: " + ex.Message;
                System.Windows.Forms.MessageBox.Show(LexError);
            }

        }
        
        /// <summary>
        /// Relies on OnUpdate having confirmed an active window; the scene decides whether the
        /// table goes on a drawing sheet or on a datum plane.
        /// </summary>
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            DocObject object1 = Window.ActiveWindow.Scene;
            Window win = Window.ActiveWindow;
            Document activeDocument = win.Document;
            Part mainPart = activeDocument.MainPart;

            var allComponents = mainPart.GetDescendants<IComponent>();
            foreach (var component in allComponents)
            {
                string component_name = component.Content.Master.Name;

                if (component.Content.Master.CustomProperties.ContainsKey("classification"))
                {
                    if (component.Content.Master.CustomProperties["classification"].Value.ToString() != "tube")
                    {
                        continue;
                    }

                }


            }
            // Null when the scene is not a drawing sheet, which sends execution to the main-part
            // branch below.
            var note1 = object1 as DrawingSheet;

            //Create BOM
            var bom = new Dictionary<Part, int>();
            // Each occurrence adds one to its master's count, so a sheet part placed three times
            // ends with a count of 3; the first occurrence stores 1 through the pre-increment.
            foreach (var part in WalkParts(mainPart))
            {
                var parts = part.Master;
                // Masters without bodies never enter the dictionary, so they cannot reach either
                // table.
                if (parts.Bodies.Count == 0) continue;
                int quantity;
                if (!bom.TryGetValue(parts, out quantity)) quantity = 0;
                bom[parts] = ++quantity;
            }


            // Existing tables on the sheet are deleted first, so each run leaves one BOM table.
            if (note1 != null)
            {
                var tables = note1.Tables;
                foreach(var table in tables)
                {
                    table.Delete();
                }
                var center = note1.Shape.BoxUV.Center;

               // Create note
                CreateNoteDrawing(note1, center, bom);
            }
            else if (mainPart != null)
            {
                // Earlier annotation planes of the main part are deleted before a new one is
                // created; the user's own datum planes stay.
                var datum2 = mainPart.DatumPlanes;
                foreach (var datum in datum2)
                {
                    if (datum.Name == "Annotation Plane")
                        datum.Delete();
                }
                Plane plane = null;
                PointUV center = PointUV.Origin;
                // A selected planar face sets the annotation plane and the point used as center;
                // with any other selection, or none, the XY plane and the UV origin are used.
                var selection = Window.ActiveWindow.ActiveContext.SingleSelection as IDesignFace;
                if (selection != null)
                {
                    var shape = selection.Shape;
                    plane = shape.GetGeometry<Plane>();
                    if (plane != null)
                    {
                        center = shape.BoxUV.Center;
                        // For a reversed face the frame's Y axis is negated, which flips the plane
                        // normal; V is negated too so the box center keeps its place in the new
                        // frame.
                        if (shape.IsReversed)
                        {
                            var frame = plane.Frame;
                            plane = Plane.Create(Frame.Create(frame.Origin, frame.DirX, -frame.DirY));
                            center = PointUV.Create(center.U, -center.V);
                        }
                    }
                }
                if (plane == null) plane = Plane.PlaneXY;
                // The name given here is what the cleanup loop above matches on the next run.
                var workPlane = DatumPlane.Create(mainPart, "Annotation Plane", plane);
                CreateNotePlane(workPlane, center, bom);
            }
        }
        /// <summary>
        /// Yields the given part first, then each descendant whose type is SheetMetal, so the main
        /// part is included whatever its type.
        /// </summary>
        private static IEnumerable<IPart> WalkParts(Part part)
        {
            Debug.Assert(part != null);
            yield return part;
            foreach (var descendant in part.GetDescendants<IPart>())
                if (descendant.Type == PartType.SheetMetal)
                    yield return descendant;
        }
        /// <summary>
        /// For the main part of a saved document this returns the file name without extension, for
        /// example "Frame.scdoc" gives "Frame"; otherwise it returns the part's own name.
        /// </summary>
        private static string GetPartName(Part partMaster)
        {
            var document = partMaster.Document;
            if (partMaster == document.MainPart)
            {
                string path = document.Path;
                if (!string.IsNullOrEmpty(path)) return Path.GetFileNameWithoutExtension(path);
            }
            return partMaster.Name;
        }
        /// <summary>
        /// Builds the sheet version of the table; the grid is one header row plus one row per
        /// dictionary entry that is sheet metal and has no "Occ" property.
        /// </summary>
        private static void CreateNoteDrawing(DrawingSheet parent, PointUV center, Dictionary<Part, int> bom)
        {
            Debug.Assert(parent != null, "parent != null");
            Window win = Window.ActiveWindow;
            Document activeDocument = win.Document;
            var culture = CultureInfo.InstalledUICulture;


            string quantity = "";

            var list = new List<string>();

            // Exactly one of these three header blocks runs, so the list always starts with five
            // header cells: Italian labels for ITA, and the same labels for FRA and every other
            // culture.
            if (culture.ThreeLetterWindowsLanguageName == "FRA")
            {
                list.Add("Rep");
                list.Add("Name");
                list.Add("Qty");
                list.Add("Ep");
                list.Add("NB Plis");
            }
            if (culture.ThreeLetterWindowsLanguageName != "FRA" & culture.ThreeLetterWindowsLanguageName != "ITA") //default is english
            {
                list.Add("Rep");
                list.Add("Name");
                list.Add("Qty");
                list.Add("Ep");
                list.Add("NB Plis");
            }
            if (culture.ThreeLetterWindowsLanguageName == "ITA")
            {
                list.Add("Rep");
                list.Add("Nome");
                list.Add("Qty");
                list.Add("Spessore");
                list.Add("Numero di pieghe");
            }
            // list_index numbers the rows from 1 for the first column, and report counts the data
            // rows used to size the grid.
            int list_index = 0;
            int report = 0;






            foreach (var  part in bom)  //This is the part that populates the BOM text
            {


                // Parts carrying an "Occ" custom property are left out of the table, whatever
                // their count.
                if (part.Key.CustomProperties.ContainsKey("Occ"))
                {
                    continue;
                }






                if (part.Key.Type != PartType.SheetMetal)
                {
                    continue;
                }
                list_index++;
                report++;

                list.Add(list_index.ToString());
                list.Add(part.Key.Name.ToString());
                // The Qty column shows the part's "Qty" custom property, not the occurrence count
                // in the dictionary, and "?" when that property is absent.
                if (part.Key.CustomProperties.ContainsKey("Qty"))
                {

                    list.Add(part.Key.CustomProperties["Qty"].Value.ToString());

                }
                else
                {
                    list.Add("?");
                }

                if (part.Key.Type == PartType.SheetMetal)
                {
                    // Thickness is multiplied by 1000 and rounded to one decimal, so 0.0015 shows
                    // as 1.5; ToString uses the current culture's decimal separator.
                    list.Add(Math.Round(part.Key.SheetMetal.Thickness * 1000, 1).ToString());
                }
                else { list.Add("?"); }

                if (part.Key.CustomProperties.ContainsKey("bend_qty"))
                {


                    list.Add(part.Key.CustomProperties["bend_qty"].Value.ToString());

                }
                else
                {
                    
                    // With no stored bend_qty, the bend count is written as a custom property and
                    // read back, so later runs show the stored value rather than a fresh count.
                    double nbPlis = part.Key.SheetMetal.Bends.Count;

                    CustomPartProperty.Create(part.Key, "bend_qty", nbPlis);
                    list.Add(part.Key.CustomProperties["bend_qty"].Value.ToString());

                }




            }



            int columnCount = 5;
            var tableData = new string[0, 0];







            // Each included part adds exactly five cells, so with two parts the list holds 15
            // entries and the grid is 3 by 5.
            tableData = new string[report  + 1, columnCount];
            int listposition = 0;
            int rowcount = tableData.GetLength(0);
            // Reads the list in blocks of five, moving listposition to 0, 5, 10 and so on, one
            // block per row, the header first.
            foreach (int index in Enumerable.Range(0, rowcount))
            {
                tableData[index, 0] = list[listposition];
                tableData[index, 1] = list[listposition + 1];
                tableData[index, 2] = list[listposition + 2];
                tableData[index, 3] = list[listposition + 3];
                tableData[index, 4] = list[listposition + 4];


                listposition += columnCount;
            }



        // The table is placed at this fixed UV point, anchored by its top-left corner.
        var point = PointUV.Create(0.15, 0.04); 

            // The five column widths set below add up to 0.145.
            var note = Table.Create(parent, point, LocationPoint.TopLeft, 0.008, 0.08, 0.003, tableData);
            note.Columns[0].Width = 0.015;
            note.Columns[1].Width = 0.06;
            note.Columns[2].Width = 0.02;
            note.Columns[3].Width = 0.02;
            note.Columns[4].Width = 0.03;


        }
        /// <summary>
        /// Builds the same grid as CreateNoteDrawing and attaches the table to the datum plane;
        /// only the row count and the last column width are worked out differently.
        /// </summary>
        private static void CreateNotePlane(DatumPlane datum, PointUV center, Dictionary<Part, int> bom)
        {
            Debug.Assert(datum != null, "parent != null");
            Window win = Window.ActiveWindow;
            Document activeDocument = win.Document;
            var culture = CultureInfo.InstalledUICulture;

            var list = new List<string>();
            if (culture.ThreeLetterWindowsLanguageName == "FRA")
            {
                list.Add("Rep");
                list.Add("Name");
                list.Add("Qty");
                list.Add("Ep");
                list.Add("NB Plis");
            }
            if (culture.ThreeLetterWindowsLanguageName != "FRA" & culture.ThreeLetterWindowsLanguageName != "ITA") //default is english
            {
                list.Add("Rep");
                list.Add("Name");
                list.Add("Qty");
                list.Add("Ep");
                list.Add("NB Plis");
            }
            if (culture.ThreeLetterWindowsLanguageName == "ITA")
            {
                list.Add("Rep");
                list.Add("Nome");
                list.Add("Qty");
                list.Add("Spessore");
                list.Add("Numero di pieghe");
            }
            int list_index = 0;
            // Same filtering and five-cell layout as the drawing version: rows are numbered from
            // 1, "Occ" and non-sheet parts are skipped, and a missing bend_qty is created from the
            // bend count.
            foreach (var part in bom)  //This is the part that populates the BOM text
            {
                if (part.Key.CustomProperties.ContainsKey("Occ"))
                {
                    continue;
                }
                if (part.Key.Type != PartType.SheetMetal)
                {
                    continue;
                }

                list_index++;
                list.Add(list_index.ToString());
                list.Add(part.Key.Name.ToString());
                if (part.Key.CustomProperties.ContainsKey("Qty"))
                {

                    list.Add(part.Key.CustomProperties["Qty"].Value.ToString());

                }
                else
                {
                    list.Add("?");
                }

                if (part.Key.Type == PartType.SheetMetal)
                {
                    list.Add(Math.Round(part.Key.SheetMetal.Thickness * 1000, 1).ToString());
                }
                else { list.Add("?"); }

                if (part.Key.CustomProperties.ContainsKey("bend_qty"))
                {


                    list.Add(part.Key.CustomProperties["bend_qty"].Value.ToString());

                }
                else
                {
                    
                    double nbPlis = part.Key.SheetMetal.Bends.Count;

                    CustomPartProperty.Create(part.Key, "bend_qty", nbPlis);
                    list.Add(part.Key.CustomProperties["bend_qty"].Value.ToString());
                }
            }

            // Repeats the loop's filter to count data rows, so the grid height matches the number
            // of five-cell blocks added above.
            var rows_to_Total = 0;
            //Selector Table Contents
            foreach (var matches in bom)
            {
                if (matches.Key.CustomProperties.ContainsKey("Occ") == false)
                {
                    if (matches.Key.Type == PartType.SheetMetal)
                    {
                        rows_to_Total++;
                    }
                    


                }
               



            }
            int columnCount = 5;
            var tableData = new string[0, 0];








            // One row per sheet part not marked "Occ", as list gains one block for each.
            tableData = new string[rows_to_Total+1, columnCount];
            int listposition = 0;
            var rowcount = tableData.GetLength(0);
            foreach (var index in Enumerable.Range(0, rowcount))
            {
                tableData[index, 0] = list[listposition];
                tableData[index, 1] = list[listposition + 1];
                tableData[index, 2] = list[listposition + 2];
                tableData[index, 3] = list[listposition + 3];
                tableData[index, 4] = list[listposition + 4];


                listposition += columnCount;
            }




            var point = PointUV.Create(0.15, 0.04);
            // Same anchor and sizes as on the sheet, but here the last column is 0.02 wide, making
            // the widths add up to 0.135.
            var note = Table.Create(datum, point, LocationPoint.TopLeft, 0.008, 0.08, 0.003, tableData);
            note.Columns[0].Width = 0.015;
            note.Columns[1].Width = 0.06;
            note.Columns[2].Width = 0.02;
            note.Columns[3].Width = 0.02;
            note.Columns[4].Width = 0.02;


        }

        /// <summary>
        /// Returns the type of the active window's active part, or Normal when there is no active
        /// window.
        /// </summary>
        private static PartType partType
        {
            get
            {
                var win = Window.ActiveWindow;
                if (win != null) return win.ActiveContext.ActivePart.Type;
                return PartType.Normal;
            }
        }
    }
}
