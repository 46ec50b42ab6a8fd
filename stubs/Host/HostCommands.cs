// Part of the host stand-in: the host's own commands that the add-in runs by name, doing their
// plain part on the model.
using System.Linq;
using System.Windows.Forms;

namespace SpaceClaim.Api.V22
{
    static class HostCommands
    {
        internal static void Register()
        {
            Add("Save", "Save", Save);
            Add("Select", "Select", () => Window.ActiveWindow?.SetTool(null));
            Add("SmtConvert", "Convert to sheet metal", ConvertSelection);
        }

        static void Add(string name, string text, System.Action run)
        {
            Command c = Command.Create(name);
            c.Text = text;
            c.Executing += (s, e) => run();
        }

        /// <summary>Saves the active document; an unsaved one asks for a file name.</summary>
        static void Save()
        {
            Document doc = Window.ActiveWindow?.Document;
            if (doc == null)
                return;
            if (doc.Path == "")
            {
                using (var dialog = new SaveFileDialog { Filter = "Design files (*.scdoc)|*.scdoc" })
                {
                    if (dialog.ShowDialog() != DialogResult.OK)
                        return;
                    doc.SaveAs(dialog.FileName);
                }
            }
            else
                doc.Save();
        }

        /// <summary>Makes the parts of the selected objects (or of the selected components) sheet metal.</summary>
        static void ConvertSelection()
        {
            Window window = Window.ActiveWindow;
            if (window == null)
                return;
            foreach (Part part in window.ActiveContext.Selection.Select(o => o is IComponent c ? c.Content.Master : o.GetAncestor<IPart>()?.Master).Where(p => p != null).Distinct())
                if (part.Type != PartType.SheetMetal && part.Bodies.Count > 0)
                    part.ConvertToSheetMetal();
        }
    }
}
