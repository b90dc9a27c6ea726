using Snowflake.SnowConvert.CodeUnitRegistry;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>Warning text for empty source files that add no code and keep no KI (137/139)</summary>
public static class CodeAddBlankFiles
{
    /// <summary>Count plus the triage list; call only when something is printed to stderr</summary>
    public static string FormatWarning(IReadOnlyList<string> files)
    {
        // Singular wording only for exactly one file; zero uses the plural.
        var word = files.Count == 1 ? "file is empty and adds" : "files are empty and add";
        return $"{files.Count} source {word} no code: {CodeAddFileList.Format(files)}";
    }
}
