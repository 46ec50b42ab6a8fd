/*
 * Exports a parts list of the sheet-metal parts in the active SpaceClaim document into a new,
 * visible Excel workbook. OnUpdate enables the command only when the Cryptlex license or trial
 * check passes. OnExecute uses WalkParts to visit the main part and all its descendants and counts
 * occurrences per sheet-metal master. It then drops the main part, sorts the remaining masters by
 * name and writes one row per master under a header in row 6. Quantity, bend count, format,
 * perimeter and cut values come from custom part properties, with fallbacks when a property is
 * missing. When the Radio4 setting is on, the document must already be saved, and the prompt
 * language is picked from the installed UI culture.
 */
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using System;
using System.Collections.Generic;
using System.Data.SqlClient;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.Cryptography;
using System.Windows.Forms;
using System.Data.OleDb;
using System.Threading;
using System.Runtime.ExceptionServices;

namespace SpaceClaim.Api.V22.Examples
{
    /// <summary>
    /// Processus : 
    /// Créer un fichier excel
    /// remplissage de toutes les infos des pièces de tôlerie
    /// </summary>
    class ExportExcelSimpleCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier under which the command is created; the constructor passes it to
        /// CommandCapsule together with the resource text, Excel image and hint.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.ExportExcelSimple";

        public ExportExcelSimpleCapsule()
            : base(CommandName,
                    Properties.Resources.ExportExcelSimpleText,
                    Properties.Resources.Excel,
                    Properties.Resources.ExportExcelSimpleHint)
        {
        }

        protected override void OnUpdate(Command command)
        {
            // Disabling first means that a LexActivatorException, which the empty catch swallows,
            // leaves the command greyed out; only a status of 0 from one of the two checks enables
            // it again.
            command.IsEnabled = false;

            try
            {
                // Product data and id are set on every update before the status queries, so both
                // checks run against this product; LA_USER selects per-user activation storage.
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA_1");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int genuineStatus = Cryptlex.LexActivator.IsLicenseGenuine();
                int TrialStatus = Cryptlex.LexActivator.IsTrialGenuine();

                // Either check is enough on its own, for example a non-zero license status with a
                // trial status of 0 still enables the command.
                if (genuineStatus == 0 || TrialStatus == 0) //licence ou période d'essai valide
                {
                    command.IsEnabled = true;
                }
                else
                {
                    command.IsEnabled = false;
                }

            }
            catch (Cryptlex.LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // Without an active window there is no document to export, so the command silently
            // does nothing.
            if (Window.ActiveWindow == null)
                return;
            Document doc = Window.ActiveWindow.Document;

            Part rootMaster = doc.MainPart;
            string path = Window.ActiveWindow.Document.Path;
            string pathNew = "";
            string stringMsg = "";

            // InstalledUICulture reflects the language of the Windows installation; French and
            // Italian get translated prompts, and any other three-letter code falls through to
            // English.
            System.Globalization.CultureInfo cultureInfo = System.Globalization.CultureInfo.InstalledUICulture;
            //Francais
            if (cultureInfo.ThreeLetterWindowsLanguageName == "FRA")
            {
                stringMsg = "Le fichier doit être sauvegardé afin de continuer.";
            }
            //Italian
            if (cultureInfo.ThreeLetterWindowsLanguageName == "ITA")
            {
                stringMsg = "Il file deve essere salvato per continuare.";
            }
            //English
            if ((cultureInfo.ThreeLetterWindowsLanguageName != "ITA") & (cultureInfo.ThreeLetterWindowsLanguageName != "FRA"))
            {
                stringMsg = "File must be saved to continue.";
            }

            // With Radio4 set, the output folder is taken from the document path, so an unsaved
            // document (empty Path) stops the command after the prompt.
            if (Properties.Settings.Default.Radio4.Equals(true))
            {
                if (path == "")
                {
                    MessageBox.Show(stringMsg);
                    return;
                }
                pathNew = Path.GetDirectoryName(path);
            }

            // Maps each sheet-metal master to the number of times WalkParts met it; a master used
            // by three occurrences ends with 3.
            Dictionary<Part, int> trackedPart = new Dictionary<Part, int>();


            foreach (IPart subPart in WalkParts(rootMaster))
            {
                // Occurrences are collapsed onto their master, so repeated instances of one part
                // share a single entry.
                Part subPartMaster = subPart.Master;

                if (subPartMaster.Type == PartType.SheetMetal)
                {
                    int c;
                    if (!trackedPart.TryGetValue(subPartMaster, out c))
                        c = 0;

                    trackedPart[subPartMaster] = ++c;
                }
            }
            // WalkParts also yields the main part itself, so it is removed here to keep the
            // assembly from listing itself when it is sheet metal.
            trackedPart.Remove(rootMaster);

            // An assembly without any sheet-metal subpart only gets a French prompt, and no Excel
            // instance is started.
            if (trackedPart.Count == 0)
            {
                MessageBox.Show("Veuillez charger un assemblage avec des pièces de tôlerie");
            }
            else
            {
                string StrFilename = "test";
                string filename = pathNew + "\\" + StrFilename + ".xlsx";

                object misValue = System.Reflection.Missing.Value;

                // Starts a new Excel process through COM interop and makes it visible, so the user
                // watches the sheet fill and keeps the workbook open afterwards.
                var excelApp = new Microsoft.Office.Interop.Excel.Application();

                excelApp.Visible = true;


                Microsoft.Office.Interop.Excel.Workbook workbooks = excelApp.Workbooks.Add(misValue);
                // Worksheets is 1-based in Excel, so index 1 is the first sheet of the workbook
                // just added.
                Microsoft.Office.Interop.Excel.Worksheet excelSheets = excelApp.Worksheets[1];
                          
                    // Clears A6:T40 before writing; the header goes into row 6 and the parts start
                    // in row 7.
                    Microsoft.Office.Interop.Excel.Range Range = excelSheets.Range[excelSheets.Cells[6, 1], excelSheets.Cells[40, 20]];
                    Range.ClearContents();
                    int row = 6;

                    // ct feeds the Rep column and is incremented before the Occ test, so a skipped
                    // part still uses up a number: parts A, B (Occ) and C are numbered 1 and 3.
                    int ct = 0;
                    excelSheets.Cells[row, 2] = "Rep";
                    excelSheets.Cells[row, 3] = "Designation";
                    excelSheets.Cells[row, 4] = "Qté";
                    excelSheets.Cells[row, 5] = "Epaisseur";
                    excelSheets.Cells[row, 6] = "Nb plis";
                    excelSheets.Cells[row, 7] = "Format";
                    excelSheets.Cells[row, 8] = "Perimètre";
                    excelSheets.Cells[row, 9] = "Decoupe";

                    // Sorts the counted masters by part name, so the rows come out in ascending
                    // name order.
                    var SortedList = trackedPart.OrderBy(d => d.Key.Name)
                                     .ToDictionary(k => k.Key, v => v.Value);

                    //On boucle pour récupérer les propriétés custom

                    string strQte;
                    string strPlis;
                    string strFormat;
                    string strPerimeter;
                    string strDecoupe;

                    foreach (KeyValuePair<Part, int> oPart in SortedList)
                    {
                        //On compte pour la liste du BOM
                        ct++;

                        string strMaterial = oPart.Key.Name;

                        //On ne prend pas en compte les "occ", utilisé pour compter les trous
                        if (oPart.Key.CustomProperties.ContainsKey("Occ"))
                        {
                            // A boolean true property prints as "True" and matches here; the
                            // comparison is case-sensitive.
                            if (oPart.Key.CustomProperties["Occ"].Value.ToString() == "True")
                                continue;
                        }

                        //On complete avec des valeurs par défaut si il n'y en a pas
                        if (oPart.Key.CustomProperties.ContainsKey("Qty"))
                            strQte = oPart.Key.CustomProperties["Qty"].Value.ToString();
                        else
                            strQte = "?";


                        // Without an nbplis property, the bend count is read from the sheet-metal
                        // data, so this column is always filled; the other properties fall back to
                        // "?".
                        if (oPart.Key.CustomProperties.ContainsKey("nbplis"))
                            strPlis = oPart.Key.CustomProperties["nbplis"].Value.ToString();
                        else
                            strPlis = oPart.Key.SheetMetal.Bends.Count.ToString();

                        if (oPart.Key.CustomProperties.ContainsKey("sheet"))
                            strFormat = oPart.Key.CustomProperties["sheet"].Value.ToString();
                        else
                            strFormat = "?";

                        if (oPart.Key.CustomProperties.ContainsKey("perimeter"))
                            strPerimeter = oPart.Key.CustomProperties["perimeter"].Value.ToString();
                        else
                            strPerimeter = "?";

                        if (oPart.Key.CustomProperties.ContainsKey("decoupe"))
                            strDecoupe = oPart.Key.CustomProperties["decoupe"].Value.ToString();
                        else
                            strDecoupe = "?";

                        if (oPart.Key.CustomProperties.ContainsKey("decoupe"))
                            strDecoupe = oPart.Key.CustomProperties["decoupe"].Value.ToString();
                        else
                            strDecoupe = "?";


                        //operation pour obtenir l'epaisseur
                        string str_working_tolerance = (oPart.Key.SheetMetal.Thickness * 1000).ToString();

                        //Start to fill
                        row = row + 1;
                        excelSheets.Cells[row, 2] = ct;
                        excelSheets.Cells[row, 3] = strMaterial;
                        excelSheets.Cells[row, 4] = strQte;
                        // Thickness times 1000 turns the API's metre value into millimetres, e.g.
                        // 0.002 is written as 2; ToString uses the current culture, so any decimal
                        // shows that culture's separator.
                        excelSheets.Cells[row, 5] = str_working_tolerance;
                        excelSheets.Cells[row, 6] = strPlis;
                        excelSheets.Cells[row, 7] = strFormat;
                        excelSheets.Cells[row, 8] = strPerimeter;
                        excelSheets.Cells[row, 9] = strDecoupe;
                    }

                    // Setting these to null only drops the managed references; Excel stays open
                    // with the filled workbook for the user.
                    excelSheets = null;
                    workbooks = null;
                    excelApp = null;
            }
        }



        /// <summary>
        /// Work the hierarchical structure of parts
        /// </summary>

        private static IEnumerable<IPart> WalkParts(Part part)
        {
            // Lazy iterator: it yields the given part first, then every IPart returned by
            // GetDescendants, and nothing runs until the caller enumerates; the assert only fires
            // in debug builds.
            Debug.Assert(part != null);

            yield return part;

            foreach (IPart descendant in part.GetDescendants<IPart>())
                yield return descendant;
        }

        /// <summary>
        /// Gets the name of a Part on disk.
        /// </summary>
        /// <param name="partMaster"></param>
        /// <returns></returns>
        private static string GetPartName(Part partMaster)
        {
            // For the main part of a saved document, the file name without extension is returned,
            // e.g. Frame.scdoc gives Frame; otherwise, or when Path is empty, the part's Name is
            // returned.
            Document doc = partMaster.Document;
            if (partMaster == doc.MainPart)
            {
                string path = doc.Path;
                if (!string.IsNullOrEmpty(path))
                    return Path.GetFileNameWithoutExtension(path);
            }

            return partMaster.Name;
        }
    }
}
