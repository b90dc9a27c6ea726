/*
 * Turns one file on disk into a FileInformation record for the input summary. Analyze chooses
 * between two paths: "other" and project-configuration files get a size-only record, while source
 * and notebook files are read to count non-blank lines and characters. Both paths classify the
 * file's technology from its extension and, for some extensions, from its content. Both also
 * consult DirectoryToIgnore to flag ignored files.
 */
using System.IO;
using System.Linq;
using Snowflake.SnowConvert.SparkCommon.Assessment.AnalyzerModel;
using Snowflake.SnowConvert.SparkCommon.Contracts.Enums;
using static Snowflake.SnowConvert.SparkCommon.Contracts.Enums.Technology;

namespace Snowflake.SnowConvert.SparkCommon.Tasks.Analyzer.Service;

public static class FileAnalyzerHelper
{
    public static FileInformation Analyze(FileInfo fileInfo, bool isProjectConfigurationFile, bool isOther, bool isNotebook)
    {
        // Project-configuration files take this path even when their extension is not "other", so
        // they never get a line or character count.
        if (isOther || isProjectConfigurationFile)
        {
            return AnalyzeOther(fileInfo, isProjectConfigurationFile);
        }

        return AnalyzeFile(fileInfo, isNotebook);
    }

    private static FileInformation AnalyzeOther(FileInfo fileInfo, bool isProjectConfigurationFile)
    {
        var technology = CalculateTechnology(fileInfo);
        // With ignoring active, any non-configuration "other" file is flagged as ignored outright,
        // and a configuration file is flagged only when its path crosses an ignored directory.
        // With ignoring off, nothing is flagged here.
        var isIgnoredFile = DirectoryToIgnore.IsActive && (!isProjectConfigurationFile || DirectoryToIgnore.HasDirectoryToIgnore(fileInfo.FullName));

        return FileInformation.OtherFileInformation(fileInfo.Name, fileInfo.FullName, isProjectConfigurationFile, fileInfo.Length, technology, isIgnoredFile);
    }

    private static FileInformation AnalyzeFile(FileInfo fileInfo, bool isNotebook)
    {
        // The file is read up to three times on this path: once for lines, once for characters,
        // and once more inside CalculateTechnology for extensions that need a content check.
        var totalLinesOfCode = CalculateTotalLinesOfCode(fileInfo);
        var characterLength = CalculateCharacterLength(fileInfo);
        var technology = CalculateTechnology(fileInfo);
        var isIgnoredFile = DirectoryToIgnore.HasDirectoryToIgnore(fileInfo.FullName);

        return new FileInformation(
            fileInfo.Name,
            fileInfo.FullName,
            isNotebook,
            false,
            totalLinesOfCode,
            fileInfo.Length,
            characterLength,
            technology,
            isIgnoredFile,
            parseResult: ParseResult.Unknown);
    }

    private static int CalculateTotalLinesOfCode(FileInfo fileInfo)
    {
        var lines = File.ReadLines(fileInfo.FullName);
        // Counts lines that are not empty or whitespace-only. For the lines a, blank, three
        // spaces, b the result is 2.
        return lines.Where(line => !string.IsNullOrWhiteSpace(line)).Count();
    }

    private static int CalculateCharacterLength(FileInfo fileInfo)
    {
        var content = File.ReadAllText(fileInfo.FullName);

        return content.Length;
    }

    private static Technology CalculateTechnology(FileInfo fileInfo)
    {
        // Extension comparisons are ordinal and case-sensitive, so .PY or .Sql fall through to
        // Other.
        if (fileInfo.Extension.Equals(".ipynb"))
        {
            return JupyterNotebook;
        }

        if (fileInfo.Extension.Equals(".dbc"))
        {
            return DatabricksArchive;
        }

        if (fileInfo.Extension.Equals(".java"))
        {
            return Java;
        }

        // Content is read only after the three checks that need none. Any extension not matched
        // above, including "other" and configuration files, is read in full here before reaching
        // Other.
        var content = File.ReadAllText(fileInfo.FullName);
        if (fileInfo.Extension.Equals(".scala"))
        {
            // A leading { or [ marks a JSON notebook. Otherwise, the Databricks header text marks
            // an exported notebook, and a file with neither is plain Scala.
            if (InputAnalyzerUtils.IsJson(content))
            {
                return ScalaNotebook;
            }

            return InputAnalyzerUtils.HasHeader(content) ?
                ScalaNotebookExported :
                Technology.Scala;
        }

        if (fileInfo.Extension.Equals(".py"))
        {
            return InputAnalyzerUtils.HasHeader(content) ? PythonNotebookExported : Technology.Python;
        }

        if (fileInfo.Extension.Equals(".python"))
        {
            return PythonNotebook;
        }

        if (fileInfo.Extension.Equals(".sql") ||
            fileInfo.Extension.Equals(".dbxsql"))
        {
            if (InputAnalyzerUtils.IsJson(content))
            {
                return SqlNotebook;
            }

            return InputAnalyzerUtils.HasHeader(content)
                ? SqlNotebookExported
                : Sql;
        }

        if (fileInfo.Extension.Equals(".hql"))
        {
            return HiveSql;
        }

        return Other;
    }
}
