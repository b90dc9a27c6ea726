using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.SparkSnow.Assessment;
using Miberia.Assessment.AssessmentMode.Interfaces;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks;

/// <summary>
/// Processor for Gradle build tool files.
/// </summary>
public class GradleFileProcessor : BaseProjectFileProcessor
{
    /// <summary>
    /// Pattern used to get the dependencies block.
    /// </summary>
    private const string DependenciesPattern = @"^dependencies\s*{\s*((?:.*\n)+?)}";

    /// <summary>
    /// Pattern used to get the dependency name, such as implementation, compile, implementation group: or compileOnly group:.
    /// </summary>
    private const string DependencyNamePattern = @"^(?:compile|implementation|implementation group:|compileOnly group:)\s*\(?(?:""|')(.*?)(?:""|')\)?$";

    /// <summary>
    /// Name of implementation dependency property.
    /// </summary>
    private const string Implementation = "implementation";

    /// <summary>
    /// Pattern used to get the whole value of a tag which is between single quotes.
    /// </summary>
    private const string ValueSingleQuotePattern = @"( '.*')";

    /// <summary>
    /// Pattern used to get the project id from a gradle file.
    /// </summary>
    private const string GradleValuePattern = @"(group '.*')";

    /// <summary>
    /// Constructor for Gradle file processor.
    /// </summary>
    /// <param name="dependenciesToAdd">The dependencies to add.</param>
    /// <param name="dependenciesToRemove">The dependencies to remove.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="assessmentContext">The assessment context.</param>
    public GradleFileProcessor(
        string[] dependenciesToAdd,
        string[] dependenciesToRemove,
        ILogger logger,
        IAssessmentContext assessmentContext,
        ICodeModelWriter codeModelWriter)
        : base(dependenciesToAdd, dependenciesToRemove, logger, assessmentContext, codeModelWriter)
    { }

    /// <inheridoc />
    public override void ProcessProjectFile(string file, string newFileName, string projectId, string baseFolder, string trimmedFilePath)
    {
        // The steps run in a fixed order. The project id and FileContent must be set before
        // rewriting and before the version check, and the file is written only after all checks
        // have finished.
        logger?.LogInformation(string.Format(StartFileProcessingLogMessage, "Gradle"));
        CalculateProjectId(file, baseFolder);
        // The rewrite works on the original text read by CalculateProjectId. The spark-core check
        // below also reads the original FileContent, so removed dependencies are still seen there.
        var updatedFileContent = GetTargetGradleFile(FileContent);
        logger?.LogInformation(StartSparkCoreVersionProcessingLogMessage);
        ProcessSparkCoreVersion(ProjectId, file);
        logger?.LogInformation(StartDependenciesVerificationLogMessage);
        VerifyDependencies(updatedFileContent, ProjectId, trimmedFilePath);
        logger?.LogInformation(string.Format(FinishFileProcessingLogMessage, "Gradle"));
        // The rewritten content is written even when issues were registered.
        File.WriteAllText(newFileName, updatedFileContent);
    }

    /// <inheritdoc />
    protected override void CalculateProjectId(string file, string baseFolder)
    {
        FileContent = File.ReadAllText(file);
        ProjectId = GetProjectId(FileContent, baseFolder);
    }

    /// <inheritdoc />
    protected override string GetProjectId(string content, string baseFolder)
    {
        // This takes the first "group '...'" on a line, with the value in single quotes. A
        // double-quoted group does not match, and the base folder is used instead.
        var projectConfig = GetValueFromTag(GradleValuePattern, content, ValueSingleQuotePattern);
        if (string.IsNullOrEmpty(projectConfig))
        {
            return baseFolder;
        }

        return projectConfig;
    }
    #region DependencyList

    /// <summary>
    /// Gets the target Gradle file content.
    /// </summary>
    /// <param name="file">Original Gradle file content.</param>
    /// <returns>Return the target Gradle file content.</returns>
    private string GetTargetGradleFile(string file)
    {
        // With Multiline, "^dependencies" must start a line, and the lazy group stops at the first
        // "}" that begins a line. Only the first block is parsed.
        var dependencyMatch = Regex.Match(file, DependenciesPattern, RegexOptions.Multiline);
        // The block is split on Environment.NewLine. If the file's line endings differ from the
        // platform's, the whole block stays one entry.
        var targetDependenciesSection = GetTargetDependencies(dependencyMatch.Groups[1].Value.Split(new string[] { Environment.NewLine }, StringSplitOptions.None));
        // With no dependencies block, a new one holding the added dependencies is appended.
        if (!dependencyMatch.Success && dependenciesToAdd.Any())
        {
            return file + Environment.NewLine + targetDependenciesSection + Environment.NewLine;
        }

        // Replace substitutes every matching block, so all dependencies blocks in the file become
        // the same generated section; the evaluator keeps a "$" in it as written.
        return Regex.Replace(file, DependenciesPattern, _ => targetDependenciesSection, RegexOptions.Multiline);
    }

    /// <summary>
    /// Gets the target dependencies.
    /// </summary>
    /// <param name="sourceDependencies">The source dependencies to iterate over.</param>
    /// <returns>Return the target dependencies section.</returns>
    private string GetTargetDependencies(string[] sourceDependencies)
    {
        // Added dependencies go first, ahead of the kept source lines.
        var targetDependencies = dependenciesToAdd.Select(dependency => GenerateDependency(dependency));
        // A line is dropped when its parsed name starts with any entry to remove. A line that does
        // not parse yields an empty name, and StartsWith with an empty removal entry would remove
        // every line.
        var filteredDependencies = sourceDependencies.Select(x => x.Trim()).Where(
            x => !dependenciesToRemove.Any(y => GetDependencyName(x).StartsWith(y)) &&
            x != string.Empty)
            .ToList();
        filteredDependencies.InsertRange(0, targetDependencies);
        // Each entry is indented with a tab and then wrapped in a new dependencies block.
        filteredDependencies = filteredDependencies.ConvertAll(x => "\t" + x);
        return @$"dependencies {{{Environment.NewLine}{string.Join(Environment.NewLine, filteredDependencies.ToArray())}{Environment.NewLine}}}";
    }

    /// <summary>
    /// Generates the dependency to add.
    /// </summary>
    /// <param name="dependency">The dependency to add.</param>
    /// <returns>Return a string containing full dependency name and version.</returns>
    private string GenerateDependency(string dependency)
    {
        // A .jar path is written as a local files(...) dependency; anything else is written as a
        // coordinate string.
        if (!dependency.EndsWith(".jar"))
        {
            return "implementation '" + dependency + "'";
        }
        else
        {
            return "implementation files(\"" + dependency + "\")";
        }
    }

    /// <summary>
    /// Gets the dependency name.
    /// </summary>
    /// <param name="input">The input value.</param>
    /// <returns>Returns the dependency name removing the version.</returns>
    private string GetDependencyName(string input)
    {
        var match = Regex.Match(input, DependencyNamePattern);

        if (match.Success)
        {
            // Lines that are not compile, implementation or a group form give an empty name.
            return ExtractDependencyName(match);
        }

        return string.Empty;
    }

    /// <summary>
    /// Extracts the dependency name.
    /// </summary>
    /// <param name="match">The match value.</param>
    /// <returns>Returns the dependency name extracted.</returns>
    private string ExtractDependencyName(Match match)
    {
        var matchValue = match.Groups[0].Value;
        if (IsDependencyGroup(matchValue))
        {
            // Map-style entries are rebuilt as "group:name:version" so they can be compared with
            // the colon-separated form used elsewhere.
            return GetNameOfDependencyGroup(matchValue);
        }

        // Group 1 is the quoted coordinate without its quotes.
        return match.Groups[1].Value;
    }

    /// <summary>
    /// Returns if is a dependency group value.
    /// </summary>
    /// <param name="value">The value to check.</param>
    /// <returns>Returns true if is an implementation group or compileOnly group.</returns>
    private bool IsDependencyGroup(string value)
    {
        bool isImplementationGroup = value.StartsWith("implementation group:");
        bool isCompileOnlyGroup = value.StartsWith("compileOnly group:");
        return isImplementationGroup || isCompileOnlyGroup;
    }

    /// <summary>
    /// Extracts the dependency name from group string.
    /// </summary>
    /// <param name="value">The group value.</param>
    /// <returns>Returns the dependency name from group string.</returns>
    private string GetNameOfDependencyGroup(string value)
    {
        // If fewer than two quoted values are present, the index access throws; that is
        // caught and an empty name is returned. A missing version gives "group:name".
        try
        {
            var matches = Regex.Matches(value, @"[""'](.*?)[""']");
            var group = matches[0].Groups[1].Value;
            var name = matches[1].Groups[1].Value;
            if (matches.Count < 3)
            {
                return $"{group}:{name}";
            }

            var version = matches[2].Groups[1].Value;

            return $"{group}:{name}:{version}";
        }
        catch
        {
            return string.Empty;
        }
    }
    #endregion

    #region SparkCoreVersion
    /// <summary>
    /// Processes the spark core version.
    /// </summary>
    /// <param name="projectId">The project id.</param>
    /// <param name="fileId">The file where the source dependencies were found.</param>
    private void ProcessSparkCoreVersion(string projectId, string fileId)
    {
        var sourceDependencies = GetDependenciesList(FileContent);
        var sparkCoreVersion = GetSparkCoreVersionFromDependencies(sourceDependencies);
        // Any spark-core entry other than "spark-core_2.12:3.1.2" is reported. A project with no
        // spark-core entry is not reported.
        if (!string.IsNullOrEmpty(sparkCoreVersion) && sparkCoreVersion != "spark-core_2.12:3.1.2")
        {
            logger?.LogInformation($"Not supported spark version, spark-core version is {sparkCoreVersion}");
            TasksContext.IssueManager.GetAndRegisterIssue(
                SclIssueResources.GetInstance().NotSupportedSparkVersionIssueCode,
                projectId,
                fileId,
                0,
                0,
                0,
                NodeType,
                true,
                sparkCoreVersion[SparkCoreVersionStartIndex..]);
        }
    }

    /// <summary>
    /// Gets the spark-core version from the dependencies.
    /// </summary>
    /// <param name="dependencies">The dependencies to iterate over.</param>
    /// <returns>Returns the spark-core version.</returns>
    private string GetSparkCoreVersionFromDependencies(IEnumerable<string> dependencies)
    {
        var result = GetMatch(dependencies);
        if (!string.IsNullOrEmpty(result))
        {
            // This expects the map form, for example "group: 'org.apache.spark', name:
            // 'spark-core_2.12', version: '3.1.2'". Components 1 and 2 are then name and version.
            var components = result.Split(',');
            if (components.Length > 2)
            {
                var groupId = ExtractValue(components[1]);
                var versionId = ExtractValue(components[2]);
                return groupId + ":" + versionId;
            }
        }

        return string.Empty;
    }

    /// <summary>
    /// Extracts the value from the components.
    /// </summary>
    /// <param name="component">Value to be extracted.</param>
    /// <returns>Returns the extracted value.</returns>
    private string ExtractValue(string component)
    {
        var value = string.Empty;
        var componentValue = component.Split(':');
        if (componentValue.Length > 1)
        {
            // Keeps the text after the first colon and strips spaces and quotes: " name:
            // 'spark-core_2.12'" gives "spark-core_2.12".
            value = componentValue[1].Trim(' ', '\'', '"');
        }

        return value;
    }

    /// <summary>
    /// Gets the match.
    /// </summary>
    /// <param name="dependencies">The dependencies to iterate over.</param>
    /// <returns>Returns the contained dependency in the dependencies.</returns>
    private string GetMatch(IEnumerable<string> dependencies) =>
        dependencies.FirstOrDefault(x => !string.IsNullOrEmpty(x) && x.Split(',').Length > 1 && x.Split(',')[1].Contains("spark-core"));
    #endregion

    #region DependencyVerification
    /// <summary>
    /// Gets the dependencies list.
    /// </summary>
    /// <param name="gradleFileContent">The Gradle file content.</param>
    /// <returns>The dependencies list.</returns>
    private IEnumerable<string> GetDependenciesList(string gradleFileContent) => Regex.Match(gradleFileContent, DependenciesPattern, RegexOptions.Multiline).Groups[1].Value
           .Split(new[] { Environment.NewLine }, StringSplitOptions.None)
           .Select(x => x.Trim());

    /// <summary>
    /// Verifies dependencies.
    /// </summary>
    /// <param name="newGradleFileContent">The Gradle file content.</param>
    /// <param name="projectId">The project id.</param>
    /// <param name="gradleFilePath">The Gradle file path.</param>
    private void VerifyDependencies(string newGradleFileContent, string projectId, string gradleFilePath)
    {
        // Entries are normalised with the same name parser used for removal, so added entries
        // compare as their bare coordinate.
        var targetDependencies = GetDependenciesList(newGradleFileContent)
            .Select(GetDependencyName)
            .ToList();

        VerifyTargetDependencyList(targetDependencies, projectId, gradleFilePath, "build.gradle");
    }
    #endregion
}
