/*
 * Holds a licence-gated command with no execute action, plus the static MatiereComboBox, which
 * builds the material combo box from the SQLite database. MatiereComboBox.Initialize creates the
 * combo command and fills it with distinct material names. Other commands read the chosen name
 * through MatiereComboBox.Command.Text, so Initialize must run first.
 */
#region Using Directives

using SpaceClaim.Api.V22.Examples.Properties;
using SpaceClaim.Api.V22.Extensibility;
using System;
using System.Collections.Generic;
using System.Drawing;

#region Cryptlex Config
using Cryptlex;
using System.Windows.Forms;
#endregion Cryptlex Config

#endregion Using Directives

namespace SpaceClaim.Api.V22.Examples
{
    internal class MaterialCapsule : CommandCapsule
    {
        public const string CommandName = "SheetWorks_v25r1.Material";

        public MaterialCapsule()
            : base(CommandName, Resources.MaterialText, Resources.Material, Resources.MaterialHint)
        {
        }

        protected override void OnInitialize(Command command)
        {
            // Starts disabled until OnUpdate has checked the licence.
            command.IsEnabled = false;
        }

        protected override void OnUpdate(Command command)
        {
            // Reset to disabled first, so a failed check or a caught LexActivatorException leaves
            // the button off.
            command.IsEnabled = false;
            try
            {
                #region Tant que l'application est running -> charger dll LexActivator

                // Product data and id are set on every update, before the genuineness checks that
                // rely on them.
                Cryptlex.LexActivator.SetProductData("YOUR_PRODUCT_DATA");
                Cryptlex.LexActivator.SetProductId("YOUR_PRODUCT_ID", Cryptlex.LexActivator.PermissionFlags.LA_USER);

                int IsLicenseOk = Cryptlex.LexActivator.IsLicenseGenuine();
                int IsTrialOk = Cryptlex.LexActivator.IsTrialGenuine();

                #endregion Tant que l'application est running -> charger et vérifier DLL et licence/trial
                #region Lex -> enable button if true
                // A zero status from either the licence check or the trial check enables the
                // button.
                if (IsLicenseOk == 0 || IsTrialOk == 0)
                {
                    command.IsEnabled = true;
                }
                #endregion Lex -> enable button if true

            }
            catch (LexActivatorException)
            {
            }
        }

        protected override void OnExecute(Command command, ExecutionContext context, Rectangle buttonRect)
        {
        }
    }

    internal static class MatiereComboBox
    {
        const string commandName = "SheetWorks_v25r1.Matiere";

        public static void Initialize()
        {
            Command.Create(commandName);

            var matiere = new List<string>();

            var cnx = new System.Data.SQLite.SQLiteConnection("Data Source=" + Settings.Default.textBoxDataBase);
            cnx.Open();
            using (var cmd = cnx.CreateCommand())
            {
                // DISTINCT keeps one entry per material name, even when the table holds several
                // rows for it.
                cmd.CommandText = "SELECT DISTINCT matiere FROM Matiere";
                cmd.CommandType = System.Data.CommandType.Text;

                var reader = cmd.ExecuteReader();

                while (reader.Read())
                {
                    matiere.Add(Convert.ToString(reader["matiere"]));
                }
            }

            // The list is fixed, and the first name is selected at start.
            Command.ControlState = ComboBoxState.CreateFixed(matiere, 0);
        }

        /// <summary>
        /// Looks the command up by name on each access, returning the one created in Initialize.
        /// </summary>
        public static Command Command => Command.GetCommand(commandName);
    }
}
