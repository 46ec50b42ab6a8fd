/*
 * Registers the Banana file type with the host: the open handler accepts files ending in ban or
 * banana, and the save handler offers ban as its extension, both under the same filter label.
 */
using System.Windows.Forms;
using SpaceClaim.Api.V22;
using SpaceClaim.Api.V22.Extensibility;
using SpaceClaim.Api.V22.Geometry;
using SpaceClaim.Api.V22.Modeler;

namespace SpaceClaim.Api.V22.Examples
{
    class ExportFileOpenHandler : FileOpenHandler
    {
        public ExportFileOpenHandler()
            : base("Banana Files", new string[] { "ban", "banana" })
        {
        }

        public override void OpenFile(string path, Window targetWindow)
        {
        }
    }

    class ExportFileSaveHandler : FileSaveHandler
    {
        public ExportFileSaveHandler()
            : base("Banana Files", "ban")
        {
        }

        public override void SaveFile(string path)
        {
        }
    }
}
