using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>Reads the SQL a deploy has written for each ETL package's user code.</summary>
public static class EtlDeployedSql
{
    private const string SqlFilePattern = "*.sql";

    /// <summary>
    /// Reads each distinct part artifact — a single SQL file or a directory — in order. An
    /// artifact with no readable SQL leaves the script dark, which is reported rather than
    /// assumed clean.
    /// </summary>
    public static string? Read(EtlDeploymentObject package,
        IFileSystemService fileSystem, ILogger logger)
    {
        var sql = new System.Text.StringBuilder();
        try
        {
            // Duplicate paths are read once. Null and empty paths are skipped, not reported.
            foreach (var path in package.Parts.Select(part => part.Path).OfType<string>()
                         .Where(path => path.Length > 0).Distinct())
            {
                var sqlFiles = fileSystem.FileExists(path)
                    ? new[] { path }
                    : fileSystem.DirectoryExists(path)
                        ? fileSystem.GetFiles(path, SqlFilePattern, SearchOption.AllDirectories)
                        : Array.Empty<string>();
                // One unreadable part voids the whole package, so partial SQL is never returned as
                // if complete.
                if (sqlFiles.Length == 0)
                {
                    logger.LogWarning(
                        "ETL package {Name}: part artifact {Path} has no SQL to read",
                        package.Name, path);
                    return null;
                }
                foreach (var sqlFile in sqlFiles)
                {
                    // Lines are rejoined with \n whatever the file's original line endings, and
                    // each file ends with a newline so files don't run together.
                    sql.AppendJoin('\n', fileSystem.ReadAllLines(sqlFile)).Append('\n');
                }
            }
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException)
        {
            logger.LogWarning(ex, "Could not read the SQL of ETL package {Name}", package.Name);
            return null;
        }

        // Null also when every file was empty, the same result as a failed read.
        return sql.Length > 0 ? sql.ToString() : null;
    }
}
