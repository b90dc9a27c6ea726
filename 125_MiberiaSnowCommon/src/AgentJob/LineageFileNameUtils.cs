// Added: the first commit uses this class (AgentJobLineageEmitter here; 023's SSIS/Informatica lineage and
// orchestration) but does not hold it; written from its callers.
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.AgentJob;

/// <summary>The file names lineage records carry: source files relative to the folder the migration reads.</summary>
public static class LineageFileNameUtils
{
    /// <summary>
    /// <paramref name="fileName"/> relative to the input folder of the migration (<see cref="IMigrationDataService.InputPath"/>).
    /// </summary>
    public static string GetRelativeFileName(string fileName, IMigrationDataService migrationData)
        => GetRelativeFileName(fileName, migrationData?.InputPath);

    /// <summary>
    /// <paramref name="fileName"/> relative to <paramref name="basePath"/>, with '/' between folders; the file name as
    /// given when there is no base path or the file is not below it; empty for no file name.
    /// </summary>
    public static string GetRelativeFileName(string fileName, string basePath)
    {
        if (string.IsNullOrEmpty(fileName))
        {
            return string.Empty;
        }

        if (string.IsNullOrEmpty(basePath) || !Path.IsPathRooted(fileName))
        {
            return fileName.Replace('\\', '/');
        }

        var relative = Path.GetRelativePath(basePath, fileName);
        return relative.StartsWith("..", StringComparison.Ordinal) || Path.IsPathRooted(relative)
            ? fileName.Replace('\\', '/')
            : relative.Replace('\\', '/');
    }
}
