using Snowflake.SnowConvert.Databases.Abstractions;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Warning wording for staged files ignored because the selected dialect does not read their
/// extension as code.
/// </summary>
public static class CodeAddUnsupportedFiles
{
    /// <summary>
    /// A singular-or-plural sentence naming every dropped file with its project-relative path.
    /// </summary>
    /// <param name="files">The dropped files' project-relative paths.</param>
    /// <param name="dialect">The selected source dialect the metadata resolved to.</param>
    public static string FormatWarning(IReadOnlyList<string> files, SourceDialect dialect)
    {
        // One file reads "1 file was not added..."; zero or several use the plural, e.g. "3 files
        // were not added...".
        var noun = files.Count == 1 ? "file was" : "files were";
        return
            $"{files.Count} {noun} not added to source/ because {dialect} does not read their file extension: "
            + $"{CodeAddFileList.Format(files)}";
    }
}
