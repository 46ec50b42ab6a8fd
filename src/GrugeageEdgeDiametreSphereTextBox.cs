/*
 * Registers the sphere-diameter text box command with the default text "3". Initialize must run
 * once before the Command property is used, because the property looks the command up by name on
 * each access.
 */
namespace SpaceClaim.Api.V22.Examples
{
    using System.Drawing;
    using System.Windows;
    using SpaceClaim.Api.V22;
    using SpaceClaim.Api.V22.Geometry;
    using SpaceClaim.Api.V22.Display;
    using SpaceClaim.Api.V22.Modeler;
    using SpaceClaim.Api.V22.Extensibility;
    using Point = System.Drawing.Point;
    using Application = SpaceClaim.Api.V22.Application;

    static class GrugeageEdgeDiametreSphereTextBox
    {
        const string commandName = "SheetWorks_v25r1.GrugeageEdgeDiametreSphereTextBox";
        /// <summary>
        /// Kept as text; any reader has to parse it before using it as a number.
        /// </summary>
        const string commandText = "3";
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
            command.Text = commandText;
        }
        public static Command Command
        {
            get
            {
                return Command.GetCommand(commandName);
            }
        }
    }
}
