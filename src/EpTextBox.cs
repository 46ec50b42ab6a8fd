/*
 * Defines three named commands whose Text is used as a display value on the ribbon. Each class
 * creates its command in Initialize and fetches it again by name through its Command property.
 * Initialize must therefore run before the property is read, or GetCommand has nothing to return.
 * InfosRibbonCapsule calls all three Initialize methods and later overwrites the starting texts
 * with the selection's thickness, material and bend table.
 */
using Color = System.Drawing.Color;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;
using SpaceClaim.Api.V22.Display;
using System.Windows.Forms;
using System.IO;
using System.Data.SQLite;
using System.Data.SqlClient;


namespace SpaceClaim.Api.V22.Examples
{
    static class EpTextBox
    {
        const string commandName = "SheetWorks_v25r1.EpTextBox";
        const string commandText = "1";

        /// <summary>
        /// Creates the command under commandName; calling it again would try to register the same
        /// name a second time.
        /// </summary>
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.Text = commandText;
        }

        /// <summary>
        /// Looks the command up by name on each access instead of keeping a reference.
        /// </summary>
        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }

    static class MatTextBox
    {
        const string commandName = "SheetWorks_v25r1.MatTextBox";
        const string commandText = "2";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.Text = commandText;
        }

        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }

    static class TableTextBox
    {
        const string commandName = "SheetWorks_v25r1.TableTextBox";
        const string commandText = "1";

        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.Text = commandText;
        }

        public static Command Command
        {
            get { return Command.GetCommand(commandName); }
        }
    }
}
