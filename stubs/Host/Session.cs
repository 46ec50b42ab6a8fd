// Part of the host stand-in, not of the host's API: starts a new host session (no commands, no
// documents, no windows, no handlers), as the host is when it loads an add-in. Used by the start
// example and the tests.
using SpaceClaim.Api.V22.Unsupported;

namespace SpaceClaim.Api.V22
{
    public static class Session
    {
        public static void Reset()
        {
            foreach (Window w in Window.AllWindows)
                w.Close();
            Window.ActiveWindow = null;
            Document.all.Clear();
            Command.ClearAll();
            Application.OptionsPages.Clear();
            Application.SelectionHandlers.Clear();
            Application.ClearContextMenuHandlers();
            JournalMethods.AutoLoadAddIns.Clear();
            ScriptEnvironment.GetOrCreate(true);
            HostCommands.Register();
        }
    }
}
