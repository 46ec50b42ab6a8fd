using System.IO;
using SpaceClaim.Api.V22.Unsupported;

/// <summary>
/// Runs the add-in's script files (.scscript) through the host's script engine.
/// </summary>
static class PythonRunner
{
    /// <summary>
    /// Runs the script file; false when the file is not there or the script fails.
    /// </summary>
    public static bool RunPythonFile(string path)
    {
        if (!File.Exists(path))
            return false;
        return ScriptEnvironment.GetOrCreate(false).RunCommand(File.ReadAllText(path));
    }
}
