using System.Text.RegularExpressions;

using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Utils;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Display;

/// <summary>
/// Discovers the current project context from the working directory and project.yaml.
/// </summary>
internal static class ProjectContextDetector
{
    /// <summary>
    /// Multiline lets "^" match at the start of any line, so the key is found anywhere in the file.
    /// Only the first match is used, and the value must be one run of word characters, which
    /// excludes quoted values.
    /// </summary>
    private static readonly Regex SourceLanguageRegex = new(
        @"^\s*source_language:\s*(\w+)",
        RegexOptions.Compiled | RegexOptions.Multiline);

    /// <summary>
    /// Detects the active project dialect by searching for project.yaml
    /// in the working directory and its parent directories.
    /// </summary>
    /// <returns>The project dialect, or null if it cannot be determined.</returns>
    public static SourceDialect? DetectDialect()
    {
        // If the working directory cannot be read, the dialect is reported as unknown rather than
        // raising an error.
        if (!ProcessWorkingDirectory.TryGet().TryRead(out var currentDir, out _))
        {
            return null;
        }

        var projectRoot = FindProjectRoot(currentDir);
        if (projectRoot == null)
        {
            return null;
        }

        return ReadDialectFromYaml(Path.Combine(projectRoot, ProjectPaths.ProjectYaml));
    }

    internal static string? FindProjectRoot(string startDirectory)
    {
        return ProjectPathUtils.FindProjectRoot(startDirectory);
    }

    /// <summary>
    /// Returns null when the key is missing or the file cannot be read. Only IO, access and
    /// security errors are caught, and any other exception propagates to the caller.
    /// </summary>
    internal static SourceDialect? ReadDialectFromYaml(string yamlPath)
    {
        try
        {
            var content = File.ReadAllText(yamlPath);
            var match = SourceLanguageRegex.Match(content);
            if (!match.Success)
            {
                return null;
            }

            // Conversion of the matched text is left to ParseDialect, so which names are accepted
            // is decided there.
            return match.Groups[1].Value.ParseDialect();
        }
        catch (Exception ex) when (ex is IOException or UnauthorizedAccessException or System.Security.SecurityException)
        {
            return null;
        }
    }
}
