/*
 * Assigns the material picked in the shared Matiere combo box to the master parts of the selected
 * components, all inside one write task. If the document has no material of that name yet, its
 * density is read from the Matiere table of the SQLite database whose path is in the settings, and
 * a document material is created with that density. Afterwards the selection is cleared and the
 * Select command is run. The options tool in MaterialOptionsCapsule preselects the sheet-metal
 * components and puts this command's button on its tool guide.
 */
#region Using Directives

using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System.Collections.Generic;
using System.Data;
using System.Drawing;

#region Cryptlex Config
using Cryptlex;
using System.Windows.Forms;
#endregion Cryptlex Config

#endregion Using Directives

namespace SpaceClaim.Api.V22.Examples
{
    internal class MaterialAllSheetValidateCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.MaterialAllSheetValidate";

        public MaterialAllSheetValidateCapsule()
            : base(CommandName, Resources.ValidateText, Resources.validate, Resources.ValidateMaterialHint)
        {
        }

        /// <summary>
        /// Leaves IsEnabled untouched, so unlike the other commands here no licence check gates
        /// this one.
        /// </summary>
        protected override void OnUpdate(Command command)
        {
            var window = SpaceClaim.Api.V22.Window.ActiveWindow;
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
            MaterialAllSheetValidate();
        }

        private static void MaterialAllSheetValidate()
        {
            // Document and window are taken before the task, so the lambda works on the window
            // that was active when the button was clicked.
            Document doc = SpaceClaim.Api.V22.Window.ActiveWindow.Document;
            Window window = SpaceClaim.Api.V22.Window.ActiveWindow;
            Part mainPart = window.Document.MainPart;

            WriteBlock.ExecuteTask("SheetWorks_v25r1.InsertSquareProfilValidate", (Task)(() =>
            {
                DocumentMaterial documentMaterial = null;
                DocumentMaterialDictionary materials = doc.Materials;
                // The database is read only when the combo text is not yet a material name in the
                // document.
                if (!materials.ContainsKey(MatiereComboBox.Command.Text))
                {
                    double density = 0.0;

                    var cnx = new System.Data.SQLite.SQLiteConnection("Data Source=" + Settings.Default.textBoxDataBase);
                    cnx.Open();

                    var cmd = new System.Data.SQLite.SQLiteDataAdapter("SELECT * FROM Matiere", cnx);
                    DataSet ds = new DataSet();
                    ds = new DataSet();
                    cmd.Fill(ds, "infos");
                    // Single quotes are doubled for the DataTable filter, so a name like d'acier
                    // becomes matiere = 'd''acier'.
                    string criteres = "matiere = '" + MatiereComboBox.Command.Text.Replace("'", "''") + "'";
                    string oDerterminerTri = "density";
                    DataRow[] drTableauEmployes;
                    DataTable dttablEmployes = ds.Tables[0];
                    // Rows come sorted by density and each pass overwrites density, so the second
                    // column of the last matching row wins; with no match, density stays 0.0.
                    drTableauEmployes = dttablEmployes.Select(criteres, oDerterminerTri);
                    for (int i = 0; i < drTableauEmployes.Length; i++)
                    {
                        density = double.Parse(drTableauEmployes[i][1].ToString());
                    }

                    documentMaterial = DocumentMaterial.Create(doc, MatiereComboBox.Command.Text, density);
                }
                // Whenever the name is found in the dictionary, that entry is the material that
                // gets assigned.
                if (materials.ContainsKey(MatiereComboBox.Command.Text))
                {
                    documentMaterial = materials[MatiereComboBox.Command.Text];
                }
                ICollection<IDocObject> selection = window.ActiveContext.Selection;
                foreach (IDocObject docObj in selection)
                {
                    // Only objects whose runtime type name is exactly Component or
                    // ComponentGeneral are changed; anything else in the selection is ignored.
                    if ((docObj.GetType().Name == "Component") ||
                        (docObj.GetType().Name == "ComponentGeneral"))
                    {
                        IComponent component = docObj as IComponent;
                        // The material goes on the master part, so every occurrence sharing that
                        // master shows it.
                        component.Content.Master.Material = documentMaterial;
                    }
                }
            }));
            SpaceClaim.Api.V22.Window.ActiveWindow.ActiveContext.Selection = null;
            SpaceClaim.Api.V22.Command.Execute("Select");
        }
    }
}
