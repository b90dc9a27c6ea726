using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Common.Contracts.AssessmentModel;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;
using Snowflake.SnowConvert.SparkSnow.Assessment;

namespace Snowflake.SnowConvert.SparkSnow.ConversionTool.Tasks;

/// <summary>
/// Base class for process all the project files.
/// </summary>
public abstract class BaseProjectFileProcessor
{
    /// <summary>
    /// Base constructor for process all the project files.
    /// </summary>
    /// <param name="dependenciesToAdd">The dependencies to add.</param>
    /// <param name="dependenciesToRemove">The dependencies to remove.</param>
    /// <param name="logger">The logger.</param>
    /// <param name="assessmentContext">The assessment context.</param>
    protected BaseProjectFileProcessor(
        string[] dependenciesToAdd,
        string[] dependenciesToRemove,
        ILogger logger,
        IAssessmentContext assessmentContext,
        ICodeModelWriter codeModelWriter)
    {
        this.dependenciesToAdd = dependenciesToAdd;
        this.dependenciesToRemove = dependenciesToRemove;
        this.logger = logger;
        this.assessmentContext = assessmentContext;
        this.codeModelWriter = codeModelWriter;

        // Every issue raised by the processors goes through this context's issue manager, so it is
        // built once per processor from the same writer, assessment context and logger.
        TasksContext = new PySclTasksContext(codeModelWriter, assessmentContext, logger, new SparkCommon.Issues.EwiCatalog());
    }

    /// <summary>
    /// The project id.
    /// </summary>
    public string ProjectId { get; set; }

    /// <summary>
    /// The content of the project file.
    /// </summary>
    protected string FileContent { get; set; }

    /// <summary>
    /// The tasks context.
    /// </summary>
    protected PySclTasksContext TasksContext { get; }

    /// <summary>
    /// Node type, the owner of to elements to track
    /// </summary>
    protected const string NodeType = "Snowflake.SnowConvert.Scala.AST.SclUnit";

    /// <summary>
    /// The start file processing log message.
    /// </summary>
    protected const string StartFileProcessingLogMessage = "Starting {0} file processing...";

    /// <summary>
    /// The start Spark core version processing log message.
    /// </summary>
    protected const string StartSparkCoreVersionProcessingLogMessage = "Starting Spark Core version processing...";

    /// <summary>
    /// The start dependencies verification log message.
    /// </summary>
    protected const string StartDependenciesVerificationLogMessage = "Starting dependencies verification...";

    /// <summary>
    /// The finish file processing log message.
    /// </summary>
    protected const string FinishFileProcessingLogMessage = "Finishing {0} file processing...";

    /// <summary>
    /// The failed to add dependency log message.
    /// </summary>
    protected const string FailedToAddDependencyLogMessage = "Failed to add {0} dependency to the {1} file.";

    /// <summary>
    /// Expected start index of the spark core version which consists of its package name and version.
    /// </summary>
    protected const int SparkCoreVersionStartIndex = 11;

    /// <summary>
    /// The dependencies to add.
    /// </summary>
    protected readonly string[] dependenciesToAdd;

    /// <summary>
    /// The dependencies to remove.
    /// </summary>
    protected readonly string[] dependenciesToRemove;

    /// <summary>
    /// The logger.
    /// </summary>
    protected readonly ILogger logger;

    /// <summary>
    /// The assessment context.
    /// </summary>
    protected readonly IAssessmentContext assessmentContext;

    /// <summary>
    /// The code model writer
    /// </summary>
    protected readonly ICodeModelWriter codeModelWriter;

    /// <summary>
    /// Processes the project file.
    /// </summary>
    /// <param name="file">The file to process.</param>
    /// <param name="newFileName">New name for the file.</param>
    /// <param name="projectId">The project id.</param>
    /// <param name="baseFolder">The base folder.</param>
    /// <param name="trimmedFilePath">The trimmed file path.</param>
    public abstract void ProcessProjectFile(string file, string newFileName, string projectId, string baseFolder, string trimmedFilePath);

    /// <summary>
    /// Gets the project id.
    /// </summary>
    /// <param name="content">Content used to get the project id.</param>
    /// <param name="baseFolder">The output base folder.</param>
    /// <returns>The project id found in the content.</returns>
    protected abstract string GetProjectId(string content, string baseFolder);

    /// <summary>
    /// Calculates the project id.
    /// </summary>
    /// <param name="file">The file to read.</param>
    /// <param name="baseFolder">The project id base folder.</param>
    protected abstract void CalculateProjectId(string file, string baseFolder);

    /// <summary>
    /// Gets the value from a tag.
    /// </summary>
    /// <param name="pattern">Main pattern used to get the main value.</param>
    /// <param name="content">Content to process.</param>
    /// <param name="valuePattern">Pattern used to extract the value.</param>
    /// <returns>The value from the tag.</returns>
    protected string GetValueFromTag(string pattern, string content, string valuePattern)
    {
        // Returns empty when the pattern, the content or the value pattern is null or empty, so
        // callers can treat empty as "not found" and fall back to the base folder.
        if (IsAnyValueNullOrEmpty(pattern, content, valuePattern))
        {
            return string.Empty;
        }

        // Only the first match of the outer pattern is used; later occurrences of the same tag in
        // the content are ignored.
        Regex rx = new(pattern);
        var mainMatchValue = rx.Match(content).Groups.Count > 0 ? rx.Match(content).Groups[0].Value : string.Empty;
        // The value pattern is applied to the outer match only, not to the whole content, which
        // keeps the search inside the tag.
        rx = new(valuePattern);
        if (string.IsNullOrEmpty(mainMatchValue))
        {
            return string.Empty;
        }

        // Group 0 is the whole value match, including its delimiters; it is trimmed so the first
        // and last characters are the delimiters themselves.
        var matchedValue = rx.Match(mainMatchValue).Groups.Count > 0 ? rx.Match(mainMatchValue).Groups[0].Value.Trim() : string.Empty;
        if (string.IsNullOrEmpty(matchedValue))
        {
            return string.Empty;
        }

        // Drops the first and last character, the quote or angle bracket around the value. For
        // example ">org.demo<" becomes "org.demo" and "'com.x'" becomes "com.x". A match is at
        // least two characters long because both patterns require a delimiter on each side.
        return matchedValue.Substring(1, matchedValue.Length - 2);
    }

    /// <summary>
    /// Verifies the target dependency list.
    /// </summary>
    /// <param name="targetDependencies">Target dependencies to be verified.</param>
    /// <param name="projectId">The project id where the source file is located.</param>
    /// <param name="fileId">The source file id.</param>
    /// <param name="projectConfigurationFileType">Project configuration File type.</param>
    protected virtual void VerifyTargetDependencyList(IEnumerable<string> targetDependencies, string projectId, string fileId, string projectConfigurationFileType)
    {
        // Each dependency that was meant to be added is looked up by exact string in the rewritten
        // file's list. The subclasses normalise entries first, so a dependency is reported when it
        // is missing or when it was written in a form that normalises differently.
        foreach (var dependency in dependenciesToAdd)
        {
            if (!targetDependencies.Contains(dependency))
            {
                // The message is formatted before logging, so the logger receives plain text
                // rather than a message template.
                logger?.LogInformation(string.Format(FailedToAddDependencyLogMessage, dependency, projectConfigurationFileType));
                // Line and column are 0 because the issue applies to the whole build file, not to
                // one position in it.
                TasksContext.IssueManager.GetAndRegisterIssue(
                    SclIssueResources.GetInstance().FailedToAddDependencyIssueCode,
                    projectId, fileId, 0, 0, 0, NodeType, true, dependency ?? "");
            }
        }
    }

    /// <summary>
    /// Check if any of the specified values are null or empty.
    /// </summary>
    /// <param name="values">Values to be checked.</param>
    /// <returns>Returns true if any value is null or empty.</returns>
    protected bool IsAnyValueNullOrEmpty(params string[] values) =>
        values.Any(string.IsNullOrEmpty);
}
