/*
 * Creates a command with no text under a fixed name. The Command property looks it up by name on
 * each access, so Initialize has to run first.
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

    static class GrugeageEdgeSplineCB
    {
        const string commandName = "SheetWorks_v25r1.GrugeageEdgeSplineCB";
        public static void Initialize()
        {
            Command command = Command.Create(commandName);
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
