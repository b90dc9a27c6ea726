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
/// Processor for Sbt build tool files.
/// </summary>
public class SbtFileProcessor : BaseProjectFileProcessor
{
    /// <summary>
    /// Pattern used to get the dependencies section.
    /// </summary>
    private const string LibraryDependenciesPattern = "libraryDependencies(.)*";

    /// <summary>
    /// Constant used as pattern to get the libraryDependencies section.
    /// </summary>
    private const string LibraryDependencies = "libraryDependencies";

    /// <summary>
    /// String used to split the dependency value into parts.
    /// </summary>
    private const string Colon = ":";

    /// <summary>
    /// String used to split the dependency value into parts.
    /// </summary>
    private const string Percentage = "%";

    /// <summary>
    /// The Sbt name pattern.
    /// </summary>
    private const string SbtNamePattern = @"(name := "".*"")";

    /// <summary>
    /// The Sbt Organization pattern.
    /// </summary>
    private const string SbtOrganizationPattern = @"(organization := "".*"")";

    /// <summary>
    /// Pattern used to get the wole value of a tag, which is between double quotes.
    /// </summary>
    private const string ValueDoubleQuotePattern = @"( "".*"")";

    /// <summary>
    /// Constructor for SbtFileProcessor.
    /// </summary>
    /// <param name="dependenciesToAdd">The dependencies to add.</param>
    /// <param name="dependenciesToRemove">The dependencies to remove.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="assessmentContext">The assessment context.</param>
    public SbtFileProcessor(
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
        logger?.LogInformation(string.Format(StartFileProcessingLogMessage, "sbt"));
        CalculateProjectId(file, baseFolder);
        var updatedContent = GetTargetSbtFile();
        logger?.LogInformation(StartSparkCoreVersionProcessingLogMessage);
        ProcessSparkCoreVersion(file, ProjectId);
        logger?.LogInformation(StartDependenciesVerificationLogMessage);
        VerifyDependencies(updatedContent, ProjectId, trimmedFilePath);
        logger?.LogInformation(string.Format(FinishFileProcessingLogMessage, "sbt"));
        File.WriteAllText(newFileName, updatedContent);
    }

    /// <inheridoc />
    protected override void CalculateProjectId(string file, string baseFolder)
    {
        FileContent = File.ReadAllText(file);
        ProjectId = GetProjectId(FileContent, baseFolder);
    }

    /// <inheridoc />
    protected override string GetProjectId(string content, string baseFolder)
    {
        var name = GetValueFromTag(SbtNamePattern, content, ValueDoubleQuotePattern);
        if (string.IsNullOrEmpty(name))
        {
            return baseFolder;
        }

        var organization = GetValueFromTag(SbtOrganizationPattern, content, ValueDoubleQuotePattern);
        if (string.IsNullOrEmpty(organization))
        {
            return baseFolder;
        }

        // For example, organization "org.demo" and name "app" give "[org.demo]-[app]". Both values
        // are required.
        return $"[{organization}]-[{name}]";
    }

    #region DependencyList

    /// <summary>
    /// Gets the target Sbt file content.
    /// </summary>
    /// <returns>Return the target Sbt file content.</returns>
    private string GetTargetSbtFile()
    {
        // Singleline with "(.)*" captures everything from the first "libraryDependencies" to the
        // end of the file. The rewrite therefore rebuilds all text after it, and every one of
        // those lines is treated as a dependency line.
        var dependencyMatch = Regex.Match(FileContent, LibraryDependenciesPattern, RegexOptions.Singleline);
        var targetDependenciesSection = GetTargetDependencies(dependencyMatch.Groups[0].Value.Split(new string[] { "\r\n", "\n" }, StringSplitOptions.None));
        if (!dependencyMatch.Success)
        {
            return string.IsNullOrEmpty(targetDependenciesSection)
                ? FileContent
                : FileContent + Environment.NewLine + targetDependenciesSection;
        }

        return Regex.Replace(FileContent, LibraryDependenciesPattern, _ => targetDependenciesSection, RegexOptions.Singleline);
    }

    /// <summary>
    /// Gets the target dependencies.
    /// </summary>
    /// <param name="sourceDependencies">The source dependencies to iterate over.</param>
    /// <returns>Return the target dependencies section.</returns>
    private string GetTargetDependencies(string[] sourceDependencies)
    {
        var dependenciesDependency = dependenciesToAdd.Where(x => !x.Contains(".jar"));
        var targetDependencies = dependenciesDependency.Select(dependency => GetSbtLibraryDependency(dependency));
        // Substring matching removes any later line containing an entry to remove, even when that
        // line is not a dependency declaration.
        var filteredDependencies = sourceDependencies.Select(x => x.Trim()).Where(x => !dependenciesToRemove.Any(y => x.Contains(y)) && x != string.Empty).ToList();
        // Added dependencies go first, right where the first libraryDependencies line stood.
        filteredDependencies.InsertRange(0, targetDependencies);
        // Lines are trimmed, so indentation after the first libraryDependencies line is lost.
        return string.Join(Environment.NewLine, filteredDependencies.ToArray());
    }

    /// <summary>
    /// Gets the Sbt library dependency.
    /// </summary>
    /// <param name="dependency">The dependency to add.</param>
    /// <returns>Return a string containing the Sbt formatted dependency.</returns>
    private string GetSbtLibraryDependency(string dependency)
    {
        // Colons become the sbt separator: "org.a:lib:1.0" becomes "org.a\" % \"lib\" % \"1.0",
        // wrapped in quotes below. Jar entries are filtered out before this method is called.
        var result = dependency.Contains(".jar") ? dependency.Replace("lib/", string.Empty) : dependency.Replace(Colon, "\" % \"");
        return $"libraryDependencies += " + "\"" + result + "\"";
    }
    #endregion

    #region SparkCoreVersion
    /// <summary>
    /// Processes the spark core version.
    /// </summary>
    /// <param name="file">The file where the source dependencies were found.</param>
    /// <param name="projectId">The project id.</param>
    private void ProcessSparkCoreVersion(string file, string projectId)
    {
        var dependency = GetDependenciesList(FileContent).FirstOrDefault(x => x.Contains("spark-core"));
        var components = CleanAndFormatDependency(dependency).Split(':');
        var sparkCoreVersion = components.Length > 2 ? string.Join(":", components.Skip(1)) : string.Empty;
        // The report keeps the artifact prefix here, for example "spark-core_2.11:2.4.0", unlike
        // Maven and Gradle.
        if (!string.IsNullOrEmpty(sparkCoreVersion) && sparkCoreVersion != "spark-core_2.12:3.1.2")
        {
            logger?.LogInformation("Not supported spark version, spark-core version is " + sparkCoreVersion);
            TasksContext.IssueManager.GetAndRegisterIssue(
                SclIssueResources.GetInstance().NotSupportedSparkVersionIssueCode,
                projectId,
                file,
                0,
                0,
                0,
                NodeType,
                true,
                sparkCoreVersion);
        }
    }

    /// <summary>
    /// Gets the dependencies list.
    /// </summary>
    /// <param name="sbtFileContent">The Sbt file content.</param>
    /// <returns>The dependencies list.</returns>
    private IEnumerable<string> GetDependenciesList(string sbtFileContent) => Regex.Match(sbtFileContent, LibraryDependenciesPattern, RegexOptions.Singleline).Groups[0].Value
        .Split(new[] { "\r\n", "\n" }, StringSplitOptions.None)
        .Select(x => x.Trim());
    #endregion

    #region DependencyVerification
    /// <summary>
    /// Cleans and fromat the value present on the dependency.
    /// </summary>
    /// <param name="dependency">Dependency to be cleaned and formatted.</param>
    /// <returns>Return the dependency cleaned and formatted.</returns>
    private string CleanAndFormatDependency(string dependency)
    {
        if (string.IsNullOrEmpty(dependency))
        {
            return string.Empty;
        }

        // Matches from the first quote to the last quote around a "%"; "%%" entries leave an
        // empty element, which is discarded.
        var versionPattern = @""".*""\s*%\s*"".*""";
        var values = Regex.Match(dependency, versionPattern).Groups[0].Value.Split(new[] { '%' }, StringSplitOptions.RemoveEmptyEntries).Select(x => x.Replace("\"", string.Empty).Trim()).ToArray();
        if (values.Length < 3)
        {
            return string.Empty;
        }

        // For example, "org.apache.spark" % "spark-core_2.12" % "3.1.2" gives
        // "org.apache.spark:spark-core_2.12:3.1.2".
        return $"{values[0]}:{values[1]}:{values[2]}";
    }

    /// <summary>
    /// Verifies dependencies.
    /// </summary>
    /// <param name="newSbtFileContent">The Sbt file content.</param>
    /// <param name="projectId">The project id.</param>
    /// <param name="sbtFilePath">The Sbt file path.</param>
    private void VerifyDependencies(string newSbtFileContent, string projectId, string sbtFilePath)
    {
        var targetDependencies = GetDependenciesList(newSbtFileContent)
            .Select(CleanAndFormatDependency).ToList();

        VerifyTargetDependencyList(targetDependencies, projectId, sbtFilePath, "build.sbt");
    }
    #endregion
}
