/*
 * Adds a SpaceClaim command that builds an eight-column sheet-metal parts table from custom part
 * properties. The table goes on the active drawing sheet, or else on a new annotation datum plane
 * in the main part. OnUpdate enables the command when either LexActivator check returns 0 and a
 * window is open. OnExecute collects the main part and its descendant parts into a dictionary
 * keyed by master part. It then passes that dictionary to CreateNoteDrawing or CreateNotePlane,
 * depending on whether the active scene is a drawing sheet. Both builders put the header cells and
 * then the data cells into one flat list, eight per row, and copy it into the two-dimensional
 * array given to Table.Create.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.Globalization;
using System.Linq;
using System.Windows.Forms;
using SpaceClaim.Api.V22.Geometry;


namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Command capsule registered with SpaceClaim; the framework calls OnUpdate to refresh whether
    /// the command is enabled and OnExecute when the user runs it.
    /// </summary>
    internal class CreateTableQtyCapsule : Extensibility.CommandCapsule
    {
        /// <summary>
        /// Identifier handed to the base capsule; anything that looks up or places this command
        /// must use exactly this string.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.CreateTableQty";

        /// <summary>
        /// Resources follow the base constructor order: display text, command image, then tooltip
        /// hint.
        /// </summary>
        public CreateTableQtyCapsule()
            : base(CommandName,
            Properties.Resources.CreateTableQtyText,
            Properties.Resources.ShowBom,
            Properties.Resources.CreateTableQtyHint
                    ) 
        {
        }

        protected override void OnUpdate(Command command)
        {
            Window window = Window.ActiveWindow;
            // Starts disabled, so a failing license call caught below, or a missing window, leaves
            // the command unavailable.
            command.IsEnabled = false;

            //License---------------------------
            try
            {
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int isLicensegenuine = Cryptlex.LexActivator.IsLicenseGenuine();
                int isTrialgenuine = Cryptlex.LexActivator.IsTrialGenuine();
                // Either check returning 0 is enough, so a valid license or a valid trial both
                // enable the command, provided a window is open.
                if (isLicensegenuine == 0 || isTrialgenuine == 0)
                {
                    command.IsEnabled = (window != null);

                }
            }
            catch (Cryptlex.LexActivatorException exception)
            {
                // Shown on each update pass in which a LexActivator call throws; the command then
                // stays disabled.
                string exceptionMessage = "Error code: " + exception.Code + " Error message: " + exception.Message;
                System.Windows.Forms.MessageBox.Show(exceptionMessage);
            }
            //-----------------------------------






        }
        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {





            // in the active window in the Design workspace search for all parts in the document and 
            // get some data from them
            DocObject activeObj = Window.ActiveWindow.Scene;
            // OnExecute relies on an active window; OnUpdate keeps the command disabled when there
            // is none.
            Window window = Window.ActiveWindow;
            Document doc = window.Document;

            Part part = doc.MainPart;

            ICollection<IComponent> components = part.GetDescendants<IComponent>();
            foreach (IComponent component in components)
            {
                string tempName = component.Content.Master.Name;

                if (component.Content.Master.CustomProperties.ContainsKey("classification"))
                {

                    if (component.Content.Master.CustomProperties["classification"].Value.ToString() != "tube")
                    {
                        continue;
                    }
                    
                }
            }
    // A null result means the active scene is not a drawing sheet, which selects the datum-plane
    // branch below.
    DrawingSheet sheet = activeObj as DrawingSheet;

            // Keyed by master part, so each distinct master appears once however many occurrences
            // it has; the table builders read each key's type and custom properties. Example: the
            // main part plus two occurrences of one bracket gives bom[bracket] = 2.
            Dictionary<Part, int> bom = new Dictionary<Part, int>();
            foreach (IPart occ in WalkParts(part))
            {
                Part master = occ.Master;
                // Masters with no bodies of their own are left out, so they never reach either
                // table.
                if (master.Bodies.Count == 0)
                    continue;
                int qty;
                // First sighting of a master starts its count at 0 before the increment below.
                if (!bom.TryGetValue(master, out qty))
                    qty = 0;
                bom[master] = qty + 1;
            }

            if (sheet != null)
            {
                ICollection<Table> tables = sheet.Tables;
                // Every table already on the sheet is deleted first, so a rerun replaces the
                // previous table rather than adding another; this happens before CreateNoteDrawing
                // validates anything.
                foreach (Table table in tables)
                {
                    table.Delete();
                }
                //centre du drawing sheet
                PointUV center = sheet.Shape.BoxUV.Center;
                CreateNoteDrawing(sheet, center, bom);
            }
            else if (part != null)
            {
                ICollection<DatumPlane> datumPlanes = part.DatumPlanes;
                // Earlier annotation planes of the main part are deleted before a new one is
                // created for the note; the user's own datum planes stay.
                foreach (DatumPlane datumPlane in datumPlanes)
                {
                    if (datumPlane.Name == "Annotation Plane")
                        datumPlane.Delete();
                }
                Plane noteNormal = null;
                PointUV noteCenter = PointUV.Origin;
                // The note is placed on the single selected face when that face is planar; any
                // other selection, or none, falls back to the XY plane with the centre at the
                // origin.
                IDesignFace designFace = Window.ActiveWindow.ActiveContext.SingleSelection as IDesignFace;
                if (designFace != null)
                {
                    ITrimmedSurface surface = designFace.Shape;
                    noteNormal = surface.GetGeometry<Plane>();
                    if (noteNormal != null)
                    {
                        noteCenter = surface.BoxUV.Center;
                        // For a reversed face the plane's Y axis, and with it the normal, is
                        // flipped to match the face's outward side, and V is negated to stay in
                        // the same spot. Example: a centre of (0.02, 0.03) becomes (0.02, -0.03).
                        if (surface.IsReversed)
                        {
                            Frame frame = noteNormal.Frame;
                            noteNormal = Plane.Create(Frame.Create(frame.Origin, frame.DirX, -frame.DirY));
                            noteCenter = PointUV.Create(noteCenter.U, -noteCenter.V);
                        }
                    }
                }
                if (noteNormal == null)
                    noteNormal = Plane.PlaneXY;

                // The fixed name lets the deletion loop above find and remove this plane on the
                // next run.
                DatumPlane datum = DatumPlane.Create(part, "Annotation Plane", noteNormal);
                CreateNotePlane(datum, noteCenter, bom);
            }
        }







        /// <summary>
        /// Yields the given part first and then each descendant part occurrence, so OnExecute
        /// counts the main part once plus one for every occurrence below it.
        /// </summary>
        static IEnumerable<IPart> WalkParts(Part part)
        {
            Debug.Assert(part != null);
            yield return part;

            // now we'll use another way to get all descendants, all IParts
            foreach (IPart p in part.GetDescendants<IPart>())
                yield return p;
        }

        /// <summary>
        /// For the main part of a saved document the file name without extension is used (a path
        /// ending in Frame.scdoc gives Frame); an unsaved document or any other part falls back to
        /// the part name.
        /// </summary>
        static string GetPartName(Part partMaster)
        {
            Document doc = partMaster.Document;
            if (partMaster == doc.MainPart)
            {
                string path = doc.Path;
                if (!string.IsNullOrEmpty(path))
                    return System.IO.Path.GetFileNameWithoutExtension(path);
            }
            return partMaster.Name;
        }

        static void CreateNoteDrawing(DrawingSheet parent, PointUV center, Dictionary<Part, int> bom)
        {
            Debug.Assert(parent != null, "parent != null");

            Window window = Window.ActiveWindow;
            Document doc = window.Document;


            // Only one of the three blocks runs for a given culture, so the list always starts
            // with exactly eight header cells: French, Italian, or English for every other
            // language.
            CultureInfo langue = CultureInfo.InstalledUICulture;
            string message_err = "";
            string message_warning = "";
            List<string> list = new List<string>();
            if (langue.ThreeLetterWindowsLanguageName == "FRA")
            {
                list.Add("Rep");
                list.Add("Name");
                list.Add("Qty");
                list.Add("Ep");
                list.Add("NB Plis");
                list.Add("Perimetre");
                list.Add("Découpe");
                list.Add("Format");
                message_err = "Ajouter au préalable les informations de tôlerie.";
            }
            if (langue.ThreeLetterWindowsLanguageName != "FRA" & langue.ThreeLetterWindowsLanguageName != "ITA")
            {
                list.Add("Rep");
                list.Add("Name");
                list.Add("Qty");
                list.Add("Th");
                list.Add("Bend number");
                list.Add("Perimeter");
                list.Add("Cut");
                list.Add("Format");
                message_err = "Add infos before";
            }
            if (langue.ThreeLetterWindowsLanguageName == "ITA")
            {
                list.Add("Rep");
                list.Add("Nome");
                list.Add("Qty");
                list.Add("Spessore");
                list.Add("Numero di pieghe");
                list.Add("Perimetro");
                list.Add("Tagliare");
                list.Add("Formato");
                message_err = "Add infos before";
            }



            int pos = 0;
            foreach (KeyValuePair<Part, int> kv in bom)
            {
                // Only sheet-metal masters without an "Occ" property are listed. The first such
                // part missing "Qty", "perimeter", "decoupe" or "sheet" stops the method after the
                // message. No table is created then, and because OnExecute has already deleted the
                // old tables, the sheet is left without one.
                if (!(kv.Key.Type == PartType.SheetMetal)) continue;
                {
                    if (kv.Key.CustomProperties.ContainsKey("Occ"))
                    {
                        continue;
                    }
                    if (!kv.Key.CustomProperties.ContainsKey("Qty"))
                    {
                        System.Windows.Forms.MessageBox.Show(message_err);
                        return;
                    }
                    if (!kv.Key.CustomProperties.ContainsKey("perimeter"))
                    {
                        System.Windows.Forms.MessageBox.Show(message_err);
                        return;
                    }
                    if (!kv.Key.CustomProperties.ContainsKey("decoupe"))
                    {
                        System.Windows.Forms.MessageBox.Show(message_err);
                        return;
                    }
                    if (!kv.Key.CustomProperties.ContainsKey("sheet"))
                    {
                        System.Windows.Forms.MessageBox.Show(message_err);
                        return;
                    }
                    pos = pos + 1;
                    list.Add(pos.ToString());
                    list.Add(kv.Key.Name.ToString());
                    if (kv.Key.CustomProperties.ContainsKey("Qty"))
                    {
                        list.Add((kv.Key.CustomProperties["Qty"].Value).ToString());
                    }
                    else
                    {
                        list.Add("?");
                    }
                    if (kv.Key.Type == PartType.SheetMetal)
                    {
                        // Thickness is in metres and is shown in millimetres to one decimal;
                        // 0.0015 becomes 1.5.
                        list.Add(Math.Round(kv.Key.SheetMetal.Thickness * 1000, 1).ToString());
                    }
                    else
                    {
                        list.Add("?");
                    }
                    if (kv.Key.CustomProperties.ContainsKey("bend_qty"))
                    {
                        list.Add((kv.Key.CustomProperties["bend_qty"].Value).ToString());
                    }
                    else
                    {
                        // A missing bend count is computed from the sheet-metal bends and stored
                        // on the part as a "bend_qty" property, so later runs read the stored
                        // value instead.
                        double bend_qty_ = kv.Key.SheetMetal.Bends.Count;
                        CustomPartProperty.Create(kv.Key, "bend_qty", bend_qty_);
                        list.Add(bend_qty_.ToString());
                    }
                    if (kv.Key.CustomProperties.ContainsKey("perimeter"))
                    {
                        list.Add((kv.Key.CustomProperties["perimeter"].Value).ToString());
                    }
                    else
                    {
                        list.Add("?");
                    }
                    if (kv.Key.CustomProperties.ContainsKey("decoupe"))
                    {
                        list.Add((kv.Key.CustomProperties["decoupe"].Value).ToString());
                    }
                    else
                    {
                        list.Add("?");
                    }
                    if (kv.Key.CustomProperties.ContainsKey("sheet"))
                    {
                        list.Add((kv.Key.CustomProperties["sheet"].Value).ToString());
                    }
                    else
                    {
                        list.Add("?");
                    }
                }
            }


            // Counts rows with the same filter as the loop above, so the list holds exactly 8 ×
            // (line_ + 1) cells when all required properties were present.
            int line_ = 0;
            foreach (KeyValuePair<Part, int> kv in bom)
            {
                if (kv.Key.Type == PartType.SheetMetal & !kv.Key.CustomProperties.ContainsKey("Occ") & kv.Key.CustomProperties.ContainsKey("Qty"))
                {
                    line_ = line_ + 1;
                }
            }
            int column_ = 8;
            string[,] table = new string[0, 0];
            // One extra row holds the headers; the row count comes from the sheet parts that have
            // no "Occ" property and do have "Qty", the parts listed above.
            table = new string[line_ + 1, column_];
            int index_list_l = 0;
            // Copies the flat list into rows eight cells at a time, the header row first. Example:
            // two listed parts give a 3×8 array filled from list[0] to list[23].
            int index_list_h = table.GetLength(0);
            foreach (int v in Enumerable.Range(0, index_list_h))
            {
                table[v, 0] = list[index_list_l];
                table[v, 1] = list[index_list_l + 1];
                table[v, 2] = list[index_list_l + 2];
                table[v, 3] = list[index_list_l + 3];
                table[v, 4] = list[index_list_l + 4];
                table[v, 5] = list[index_list_l + 5];
                table[v, 6] = list[index_list_l + 6];
                table[v, 7] = list[index_list_l + 7];
                index_list_l = index_list_l + 8;
            }



            // create our note containing a table
            PointUV pos_table = PointUV.Create(0.15, 0.04);
            // The table is anchored by its bottom-left corner at fixed sheet coordinates. The
            // column widths below add up to 0.255, the widest being the name column.
            Table tabl = Table.Create(parent, pos_table, LocationPoint.BottomLeft, 0.008, 0.08, 0.004, table);
            tabl.Columns[0].Width = 0.015;
            tabl.Columns[1].Width = 0.060;
            tabl.Columns[2].Width = 0.020;
            tabl.Columns[3].Width = 0.020;
            tabl.Columns[4].Width = 0.030;
            tabl.Columns[5].Width = 0.030;
            tabl.Columns[6].Width = 0.030;
            tabl.Columns[7].Width = 0.050;
        }

        /// <summary>
        /// Builds the same eight-column table on the datum plane, with different rules. Every part
        /// type is listed. Parts lacking "Occ" exclusion or "Qty" are skipped instead of stopping
        /// the method. Missing values show "?", and nothing is written back to the parts. Languages
        /// other than French and Italian get the French headers here.
        /// </summary>
        static void CreateNotePlane(DatumPlane datum, PointUV center, Dictionary<Part, int> bom)
        {
            Debug.Assert(datum != null, "parent != null");

            Window window = Window.ActiveWindow;
            Document doc = window.Document;

            CultureInfo langue = CultureInfo.InstalledUICulture;
            List<string> list = new List<string>();
            if (langue.ThreeLetterWindowsLanguageName == "FRA")
            {
                list.Add("Rep");
                list.Add("Name");
                list.Add("Qty");
                list.Add("Ep");
                list.Add("NB Plis");
                list.Add("Perimetre");
                list.Add("Découpe");
                list.Add("Format");
            }
            if (langue.ThreeLetterWindowsLanguageName != "FRA" & langue.ThreeLetterWindowsLanguageName != "ITA")
            {
                list.Add("Rep");
                list.Add("Name");
                list.Add("Qty");
                list.Add("Ep");
                list.Add("NB Plis");
                list.Add("Perimetre");
                list.Add("Découpe");
                list.Add("Format");
            }
            if (langue.ThreeLetterWindowsLanguageName == "ITA")
            {
                list.Add("Rep");
                list.Add("Nome");
                list.Add("Qty");
                list.Add("Spessore");
                list.Add("Numero di pieghe");
                list.Add("Perimetro");
                list.Add("Tagliare");
                list.Add("Formato");
            }
            int pos = 0;
            foreach (KeyValuePair<Part, int> kv in bom)
            {
                // A part with an "Occ" property, or one without "Qty", is skipped silently; the
                // row-count loop below applies the same two tests.
                if (kv.Key.CustomProperties.ContainsKey("Occ"))
                {
                    continue;
                }
                if (!kv.Key.CustomProperties.ContainsKey("Qty"))
                {
                    continue;
                }
                pos = pos + 1;
                list.Add(pos.ToString());
                list.Add(kv.Key.Name.ToString());
                if (kv.Key.CustomProperties.ContainsKey("Qty"))
                {
                    list.Add((kv.Key.CustomProperties["Qty"].Value).ToString());
                }
                else
                {
                    list.Add("?");
                }
                if (kv.Key.Type == PartType.SheetMetal)
                {
                    // Only sheet-metal parts have a thickness; other parts show "?" in this
                    // column.
                    list.Add(Math.Round(kv.Key.SheetMetal.Thickness * 1000, 1).ToString());
                }
                else
                {
                    list.Add("?");
                }
                if (kv.Key.CustomProperties.ContainsKey("bend_qty"))
                {
                    list.Add((kv.Key.CustomProperties["bend_qty"].Value).ToString());
                }
                else
                {
                    list.Add("?");
                }
                if (kv.Key.CustomProperties.ContainsKey("perimeter"))
                {
                    list.Add((kv.Key.CustomProperties["perimeter"].Value).ToString());
                }
                else
                {
                    list.Add("?");
                }
                if (kv.Key.CustomProperties.ContainsKey("decoupe"))
                {
                    list.Add((kv.Key.CustomProperties["decoupe"].Value).ToString());
                }
                else
                {
                    list.Add("?");
                }
                if (kv.Key.CustomProperties.ContainsKey("sheet"))
                {
                    list.Add((kv.Key.CustomProperties["sheet"].Value).ToString());
                }
                else
                {
                    list.Add("?");
                }
            }


            // Uses the same conditions as the listing loop, so the array rows match the listed
            // parts plus the header row.
            int line_ = 0;
            foreach (KeyValuePair<Part, int> kv in bom)
            {
                if (!kv.Key.CustomProperties.ContainsKey("Occ") & kv.Key.CustomProperties.ContainsKey("Qty"))
                {
                    line_ = line_ + 1;
                }
            }
            int column_ = 8;
            string[,] table = new string[0, 0];
            table = new string[line_ + 1, column_];
            int index_list_l = 0;
            int index_list_h = table.GetLength(0);
            foreach (int v in Enumerable.Range(0, index_list_h))
            {
                table[v, 0] = list[index_list_l];
                table[v, 1] = list[index_list_l + 1];
                table[v, 2] = list[index_list_l + 2];
                table[v, 3] = list[index_list_l + 3];
                table[v, 4] = list[index_list_l + 4];
                table[v, 5] = list[index_list_l + 5];
                table[v, 6] = list[index_list_l + 6];
                table[v, 7] = list[index_list_l + 7];
                index_list_l = index_list_l + 8;
            }



            // create our note containing a table
            PointUV pos_table = PointUV.Create(0.15, 0.04);
            // Same placement as on the drawing sheet, but in the datum plane's UV coordinates;
            // these column widths add up to 0.25.
            Table tabl = Table.Create(datum, pos_table, LocationPoint.BottomLeft, 0.008, 0.08, 0.004, table);
            tabl.Columns[0].Width = 0.015;
            tabl.Columns[1].Width = 0.06;
            tabl.Columns[2].Width = 0.02;
            tabl.Columns[3].Width = 0.02;
            tabl.Columns[4].Width = 0.02;
            tabl.Columns[5].Width = 0.03;
            tabl.Columns[6].Width = 0.02;
            tabl.Columns[7].Width = 0.065;
        }

        /// <summary>
        /// Type of the part active in the current window, or PartType.Group when no window is open.
        /// </summary>
        static PartType partType
        {
            get
            {
                Window window = Window.ActiveWindow;
                return (window != null) ? window.ActiveContext.ActivePart.Type : PartType.Group;
            }
        }











    }
}
