using Snowflake.SnowConvert.Jobs.Services.Project;

namespace Snowflake.SnowConvert.Jobs.Services.CodeAdd;

/// <summary>
/// Formats the "files:" detail of Add error rows. Entries are POSIX-normalized so output is
/// stable across platforms.
/// </summary>
public static class CodeAddFileList
{
    /// <summary>Enough to identify a culprit in a log; the rest collapse to a count.</summary>
    public const int MaxFilesListed = 20;

    public static string Format(IReadOnlyList<string> files)
    {
        var listed = string.Join(", ", files.Take(MaxFilesListed).Select(ProjectPathUtils.ToPosixPath));
        // Example: with 25 files the first 20 are listed, followed by ", and 5 more".
        return files.Count > MaxFilesListed ? $"{listed}, and {files.Count - MaxFilesListed} more" : listed;
    }
}
