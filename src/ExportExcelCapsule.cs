/*
 * Adds a command that, while a genuine license or trial is found, lists the sheet-metal parts of
 * the active document in a new, visible Excel workbook. OnUpdate turns the command on or off from
 * the Cryptlex status codes. OnExecute walks the part tree through WalkParts, counts occurrences
 * per master part, drops the root part, sorts by name and keeps at most 34 entries. It then writes
 * a header on row 6 and one row per part below it. Each row takes its values from the part's
 * sheet-metal data and from the custom properties Qty, sheet, perimeter and decoupe, which must
 * already be set on the part.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System.Collections.Generic;
    using System.Drawing;
    using System.IO;
    using System.Globalization;
    using System.Linq;
    using System.Windows.Forms;
    using System.Windows;
    using Diagnostics = System.Diagnostics;
    using SpaceClaim.Api.V22.Extensibility;
    using Lexactivator = Cryptlex.LexActivator;

    class ExportExcelCapsule : CommandCapsule
    {
        /// <summary>
        /// Identifier passed to the base constructor to register the command.
        /// </summary>
        public const string CommandName = "SheetWorks_v25r1.ExportExcel";
        /// <summary>
        /// Defines the command created by this capsule.
        /// </summary>
        public ExportExcelCapsule() : base(CommandName, Properties.Resources.ExportExcelText, Properties.Resources.Excel, Properties.Resources.ExportExcelHint)
        { }

        protected override void OnUpdate(Command command)
        {
            // Starts disabled so that if a licensing call throws, the empty catch below leaves the
            // command disabled.
            command.IsEnabled = false;
            //Licensing mechanism added
            try
            {
                Lexactivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Lexactivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Lexactivator.PermissionFlags.LA_USER);
                int isLicensed = Lexactivator.IsLicenseGenuine();
                int isTrial = Lexactivator.IsTrialGenuine();
                // Either a genuine license or a genuine trial is enough; both checks run on every
                // update.
                if (isLicensed == (int)Cryptlex.LexStatusCodes.LA_OK || isTrial == (int)Cryptlex.LexStatusCodes.LA_OK)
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

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            // There is nothing to export without an open window.
            if (Window.ActiveWindow == null)
                return;

            #region Préparation du fichier Excel

            Document doc = Window.ActiveWindow.Document;
            Part partMaster = doc.MainPart;
            string dossier = Window.ActiveWindow.Document.Path;
            string chemindossier = "";
            string messageBox = "";
            // The installed UI language picks the save prompt: French, Italian, or English for any
            // other language.
            CultureInfo culture = System.Globalization.CultureInfo.InstalledUICulture;
    
            //Assignation du message en fonction de la langue
            if (culture.ThreeLetterWindowsLanguageName == "FRA") { messageBox = "Le fichier doit être sauvegardé afin de continuer."; }
            if (culture.ThreeLetterWindowsLanguageName == "ITA") { messageBox = "Il file deve essere salvato per continuare."; }
            if (culture.ThreeLetterWindowsLanguageName != "ITA" & culture.ThreeLetterWindowsLanguageName != "FRA") { messageBox = "File must be saved to continue."; }

            // Only when the Radio4 setting is on must the document be saved, and its folder is
            // used; otherwise chemindossier stays empty.
            if (Properties.Settings.Default.Radio4.Equals(true))
            {
                if (dossier == "")
                {
                    MessageBox.Show(messageBox);
                    return;
                }
                // Document.Path holds a full file path, so only its folder is kept.
                chemindossier = Path.GetDirectoryName(dossier);
            }
    
            //Obtenir le nom de l'assemblage
            string affaire = Window.ActiveWindow.Document.MainPart.Name;
            string nom_assemblage = "test";

            //Feuille 1 du classeur
            string nomfichier = chemindossier + "\\" + nom_assemblage + ".xlsx";
            Microsoft.Office.Interop.Excel.Application excel;
            Microsoft.Office.Interop.Excel._Workbook classeur;

            object misValue = System.Reflection.Missing.Value;

            //Ouverture d'excel
            excel = new Microsoft.Office.Interop.Excel.Application();
            excel.Visible = true;
            object misValue1 = System.Reflection.Missing.Value;

            //Ajouter un classeur
            classeur = excel.Workbooks.Add(misValue1);
            // Excel interop indexes sheets from 1, so this is the first sheet of the new workbook.
            Microsoft.Office.Interop.Excel.Worksheet feuille = excel.Worksheets[1];

            //Supprimer le contenu du tableau
            Microsoft.Office.Interop.Excel.Range tableau = feuille.Range[feuille.Cells[6, 1], feuille.Cells[40, 20]];
            tableau.ClearContents();

            #endregion
            #region Remplissage des données

            // Row 6 holds the header; ligne is incremented before each part is written, so data
            // starts on row 7.
            int ligne = 6;
            int colonne = 5;
            int c1 = 5;
            int numero = 0;

            // Maps each master part to the number of its occurrences.
            Dictionary<Part, int> qty = new Dictionary<Part, int>();

            #endregion
            #region Traitement Part

            // WalkParts yields the root and then every descendant occurrence, so a master used
            // three times gets a count of 3.
            foreach (IPart part in WalkParts(partMaster))
            {
                Part m = part.Master;
                if (m.Type == PartType.SheetMetal)
                {
                    int q;
                    if (!qty.TryGetValue(m, out q))
                        q = 0;
                    // On the first occurrence TryGetValue fails, q is set to 0, and the stored
                    // count becomes 1.
                    qty[m] = ++q;
                }
            }
            // Removes the root in case it is itself sheet metal, so a document made of a single
            // part gives no rows.
            qty.Remove(partMaster);

            #endregion
            #region Filtre

            feuille.Cells[ligne, 2] = "Rep";
            feuille.Cells[ligne, 3] = "Designation";
            feuille.Cells[ligne, 4] = "Qté";
            feuille.Cells[ligne, 5] = "Epaisseur";
            feuille.Cells[ligne, 6] = "Nb plis";
            feuille.Cells[ligne, 7] = "Format";
            feuille.Cells[ligne, 8] = "Perimètre";
            feuille.Cells[ligne, 9] = "Decoupe";

            // Sorting by name and taking 34 entries fills rows 7 to 40 at most. The counted value
            // is kept, but the quantity written later comes from the Qty custom property.
            var qty1 = qty
                .OrderBy(d => d.Key.Name)
                .Skip(0)
                .Take(34)
                .ToDictionary(k => k.Key, v => v.Value);

            #endregion
            #region Remplissage du tableau et pop-up erreur
            foreach (var partQty in qty1)
            {
                
                // The checks run part by part, so rows already written for earlier parts stay in
                // the sheet when a later part fails.
                if (!partQty.Key.CustomProperties.ContainsKey("Qty"))
                {
                    MessageBox.Show("Veuillez au préalable calculer la quantité");
                    return;
                }

                if (!partQty.Key.CustomProperties.ContainsKey("sheet") || !partQty.Key.CustomProperties.ContainsKey("perimeter") || !partQty.Key.CustomProperties.ContainsKey("decoupe"))
                {
                    MessageBox.Show("Veuillez au préalable ajouter les infos");
                    return;
                }

                numero++;
                string designation = partQty.Key.Name;
                string qte = partQty.Key.CustomProperties["Qty"].Value.ToString();
                // Thickness is in metres, so multiplying by 1000 gives millimetres, for example
                // 0.002 becomes 2.
                string ep = (partQty.Key.SheetMetal.Thickness * 1000).ToString();
                string nbplis = partQty.Key.SheetMetal.Bends.Count.ToString();
                string suite = partQty.Key.CustomProperties["sheet"].Value.ToString();
                string perim = partQty.Key.CustomProperties["perimeter"].Value.ToString();
                string decoupe = partQty.Key.CustomProperties["decoupe"].Value.ToString();
                ligne++;
                feuille.Cells[ligne, 2] = numero;
                feuille.Cells[ligne, 3] = designation;
                feuille.Cells[ligne, 4] = qte;
                feuille.Cells[ligne, 5] = ep;
                feuille.Cells[ligne, 6] = nbplis;
                feuille.Cells[ligne, 7] = suite;
                feuille.Cells[ligne, 8] = perim;
                feuille.Cells[ligne, 9] = decoupe;
            }

            #endregion

            #region Finalisation fin de fichier

            // Only the local references are dropped; Excel and the new workbook stay open for the
            // user.
            feuille = null;
            classeur = null;
            excel = null;

            #endregion
        }
        /// <summary>
        /// Yields the given part first and then each descendant from GetDescendants. The null check
        /// is an assertion, so it applies in debug builds only.
        /// </summary>
        static IEnumerable<IPart> WalkParts(Part part)
        {
            Diagnostics.Debug.Assert(part != null);
            yield return part;
            foreach (IPart descendant in part.GetDescendants<IPart>()) yield return descendant;
          }

        /// <summary>
        /// For the main part of a saved document, returns the file name without its extension; in
        /// every other case it returns the part's Name.
        /// </summary>
        static string GetPartName(Part partMaster)
        {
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
