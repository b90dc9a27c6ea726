using System.Text.RegularExpressions;
using Snowflake.SnowConvert.SparkCommon.Contracts.Constants;
using Snowflake.SnowConvert.SparkCommon.Utils;

namespace Snowflake.SnowConvert.SparkCommon.Assessment.Utils;

/// <summary>
/// Utility class for path operations.
/// </summary>
public static class PathUtils
{
    /// <summary>
    /// Cut out the SnowConvert DBC working folder path to obtain the relative file path.
    /// </summary>
    /// <param name="filePath">File name.</param>
    /// <returns>The inner file name in the DBC folder.</returns>
    public static string CutOutDbcWorkingFolderPath(string filePath)
    {
        return CutOutRegexFolderPath(
            filePath,
            FolderNames.DbcWorkingFolderName.Regex,
            "snowconvert_temp");
    }

    /// <summary>
    /// Cut out the SnowConvert Converted Notebooks working folder path to obtain the relative file path.
    /// </summary>
    /// <param name="filePath">File name.</param>
    /// <returns>The inner file name in the SMA_ConvertedNotebooks folder.</returns>
    public static string CutOutConvertedNotebooksWorkingFolderPath(string filePath)
    {
        return CutOutRegexFolderPath(
            filePath,
            FolderNames.ConvertedNotebooksWorkingFolderName.Regex,
            "SMA_ConvertedNotebooks");
    }

    /// <summary>
    /// Returns the input unchanged when the path is blank, the regex is null, the prefix does not
    /// lead, or the regex fails to match.
    /// </summary>
    public static string CutOutRegexFolderPath(string path, Regex regex, string prefix = null)
    {
        if (string.IsNullOrWhiteSpace(path) || regex == null)
        {
            return path;
        }

        /* The path is always expected to start with the prefix and regex */
        if (!string.IsNullOrWhiteSpace(prefix) && !path.StartsWith(prefix))
        {
            return path;
        }

        var match = regex.Match(path);

        if (!match.Success)
        {
            return path;
        }

        // The match is assumed to start at index 0, so its length is how much to drop. With the
        // prefix check above this holds as long as the regex matches from the start.
        path = path[match.Length..];
        // Drops the separator left after the folder name, so the result is relative, e.g.
        // "snowconvert_temp\a\b.py" becomes "a\b.py" when the regex matches "snowconvert_temp".
        path = path.TrimStart('\\', '/');

        return path;
    }

    /// <summary>
    /// Normalizes a file path by converting all directory separators to backslashes
    /// and trimming whitespace to avoid system directory duplication.
    /// </summary>
    /// <param name="path">The file path to normalize.</param>
    /// <returns>The normalized file path with consistent backslash separators.</returns>
    public static string NormalizePath(string path)
    {
        // Null and empty input come back as given; whitespace-only input is trimmed.
        if (string.IsNullOrEmpty(path))
        {
            return path;
        }

        // Trimming comes first so stray whitespace is not kept inside the normalized path.
        var result = PathsHelper.ChangeDirectorySeparator(path.Trim(), '\\');
        return result;
    }
}
