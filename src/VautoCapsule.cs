/*
 * Assigns a bend table to sheet-metal components by looking up each component's material and
 * thickness in the SQLite table BendTableDefaut. The database path comes from the textBoxDataBase
 * setting. When nothing is selected, it gathers the bodies of all descendant components. For each
 * selected face or body occurrence in a sheet-metal component, it builds a row filter from the
 * material name and the thickness times 1000, rounded to two decimals. The third column of the
 * last matching row becomes the component's BendTable, or "" when no row matches. A component
 * without a material stops the whole command with a message.
 */
using System;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Display;
using Point = SpaceClaim.Api.V22.Geometry.Point;
using Color = System.Drawing.Color;
using Cryptlex;
using Dapper;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;
using System.Data;
using System.Data.SQLite;

namespace SpaceClaim.Api.V22.Examples
{
    class VautoCapsule : CommandCapsule
    {
        public VautoCapsule()
            : base("SheetWorks_v25r1.Vauto",
            Properties.Resources.VautoText,
            Properties.Resources.Vauto,
            Properties.Resources.VautoHint)
        {

        }

        public const string CommandName = "SheetWorks_v25r1.Vauto";

        protected override void OnInitialize(Command command)
        {
            // Stays disabled until OnUpdate's license check runs.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset first, so only an LA_OK result from the license or trial check enables the
            // command.
            command.IsEnabled = false;

            try
            {
                Cryptlex.LexActivator.SetProductData("PRODUCT_DATA_PLACEHOLDER");
                Cryptlex.LexActivator.SetProductId("PRODUCT_ID_PLACEHOLDER", Cryptlex.LexActivator.PermissionFlags.LA_USER);
                int LicenceCheck = Cryptlex.LexActivator.IsLicenseGenuine();
                int TrialCheck = Cryptlex.LexActivator.IsTrialGenuine();
                if (LicenceCheck == LexActivator.LA_OK | TrialCheck == LexActivator.LA_OK)
                {
                    command.IsEnabled = true;
                }
            }
            catch (LexActivatorException ex)
            {
                // An exception from the license library leaves the command disabled.
                command.IsEnabled = false;
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, System.Drawing.Rectangle buttonRect)
        {
            // Document, window and main part all come from the active window, so running the
            // command with no open window returns here before anything is changed.
            if (Window.ActiveWindow == null)
                return;
            Document doc = Window.ActiveWindow.Document;
            Window window = Window.ActiveWindow;
            Part part = doc.MainPart;

            DocumentMaterial Material = null;
            DocumentMaterialDictionary materialdico = doc.Materials;

            string BendTable = "";

            var selection = window.ActiveContext.Selection;
            List<IDocObject> bodies = new List<IDocObject>();

            // GetDescendants includes nested components, so with an empty selection every body at
            // any depth is visited as a "DesignBodyGeneral".
            if (selection.Count == 0)
            {
                ICollection<IComponent> components = part.GetDescendants<IComponent>();
                foreach (IComponent component in components)
                {
                    ICollection<IDesignBody> docbodies = component.Content.Bodies;

                    foreach (IDesignBody body in docbodies)
                    {
                        bodies.Add(body);
                    }
                }

                // The gathered bodies replace the selection, so the loop below handles both cases
                // the same way.
                selection = bodies.ToArray();
            }

            foreach (IDocObject docobj in selection)
            {
                // The branches below match on the runtime class name; other names fall through
                // without any change.
                string docobjType = docobj.GetType().Name;

                if (docobjType == "DesignFaceGeneral")
                {
                    IComponent component1 = docobj.GetAncestor<IComponent>();
                    // Faces outside a component, or in a component that isn't sheet metal, are
                    // skipped without a message.
                    if (component1 == null || !(component1.Content.Master.Type == PartType.SheetMetal))
                        continue;
                    // The string must equal the stored epaisseurID text; for example, a thickness
                    // of 0.0015 gives "1.5".
                    string ep = Math.Round(component1.Content.Master.SheetMetal.Thickness * 1000, 2).ToString();
                    string tableName = "";

                    if (component1.Content.Master.Material == null)
                    {
                        MessageBox.Show("add mat");
                        // This return ends the whole command, so any objects after this one in the
                        // selection are not processed.
                        return;
                    }
                    string material = component1.Content.Master.Material.Name;

                    string myConnectionString = "matiere";
                    string mydbString = Properties.Settings.Default.textBoxDataBase;
                    SQLiteConnection myConnection = new SQLiteConnection("Data Source=" + mydbString);

                    var query1a = "SELECT * FROM BendTableDefaut";
                    SQLiteDataAdapter ad = new SQLiteDataAdapter(query1a, myConnection);
                    var ds = new DataSet();

                    // Fill opens and closes the connection itself and loads the whole table, which
                    // DataTable.Select then filters in memory.
                    ad.Fill(ds);

                    DataTable dt = ds.Tables[0];
                    // Single quotes are doubled so that a material name containing an apostrophe
                    // doesn't end the string literal in the filter expression.
                    string query4 = "matiereID = '" + material.Replace("'", "''") + "' and epaisseurID = '" + ep + "'";
                    DataRow[] dataRow = dt.Select(query4);

                    List<string> list2 = new List<string>();

                    // Each match overwrites tableName, so the last matching row wins; index 2 is
                    // the third column of the row.
                    for (int i = 0; i < dataRow.Length; i++)
                    {
                        tableName = dataRow[i][2].ToString();
                        MessageBox.Show(tableName);
                    }
                    // With no matching row, tableName is still "" and the component's bend table
                    // is set to the empty string.
                    component1.Content.Master.SheetMetal.BendTable = tableName;
                }
                // Same lookup as the face branch, applied to a body occurrence. This is the branch
                // every gathered body takes when nothing is selected.
                if (docobjType == "DesignBodyGeneral")
                {
                    IComponent component = docobj.GetAncestor<IComponent>();
                    if (component == null || !(component.Content.Master.Type == PartType.SheetMetal))
                        continue;
                    string ep = Math.Round(component.Content.Master.SheetMetal.Thickness * 1000, 2).ToString();
                    string tableName = "";
                    string material = "";
                    if (component.Content.Master.Material == null)
                    {
                        MessageBox.Show("Merci d'assigner un matériau pour les pièces de tôles");
                        // As in the face branch, a missing material ends the command before later
                        // bodies are handled.
                        return;
                    }

                    if (component.Content.Master.Material != null)
                    {
                        material = component.Content.Master.Material.Name;
                    }

                    string myConnectionString = "matiere";
                    string mydbString = Properties.Settings.Default.textBoxDataBase;
                    SQLiteConnection myConnection = new SQLiteConnection("Data Source=" + mydbString);

                    var query1a = "SELECT * FROM BendTableDefaut";
                    SQLiteDataAdapter ad = new SQLiteDataAdapter(query1a, myConnection);
                    var ds = new DataSet();

                    ad.Fill(ds);

                    DataTable dt = ds.Tables[0];
                    // Both branches filter on the matiereID and epaisseurID columns (src/Schema.sql).
                    string query4 = "matiereID = '" + material.Replace("'", "''") + "' and epaisseurID = '" + ep + "'";
                    DataRow[] dataRow = dt.Select(query4);

                    List<string> list2 = new List<string>();

                    for (int i = 0; i < dataRow.Length; i++)
                    {
                        tableName = dataRow[i][2].ToString();
                    }
                    // Several bodies of one component each run the lookup, and with the same
                    // material and thickness they set the same table.
                    component.Content.Master.SheetMetal.BendTable = tableName;
                }
                if (docobj.GetType() == typeof(Part))
                {
                    IComponent component = docobj.GetAncestor<IComponent>();
                }
                if (docobjType == "Component" | docobjType == "ComponentGeneral")
                {
                    IComponent component = docobj as IComponent;
                }
            }
            return;
        }
    }
}
