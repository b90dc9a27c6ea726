/*
 * Provides the shared base for processors that rewrite one project configuration file, holding the
 * dependency lists to add and remove, a logger, and a tasks context built from the writer,
 * assessment context and issue catalog. Subclasses implement ProcessProjectFile and set ProjectId,
 * which the generator reads back once processing returns. After editing a file, a subclass can
 * pass the dependencies it found to VerifyTargetDependencyList, which registers an issue for each
 * required dependency that is missing. GetValueFromTag pulls a single value out of text with two
 * regular expressions applied one after the other.
 */
using System.Text.RegularExpressions;
using Miberia.Common.Contracts.AssessmentModel;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.PythonSnow.Assessment.IssueResources;
using Snowflake.SnowConvert.SparkCommon.Assessment.SmaContext;
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Snowflake.SnowConvert.SparkCommon.Contracts.Issue;

namespace Snowflake.SnowConvert.PythonSnow.ConversionTool.Tasks;

public abstract class BaseProjectFileProcessor : IProjectFileProcessor
{
    /// <summary>
    /// Recorded as the node type on every issue this class registers.
    /// </summary>
    protected const string NodeType = "Snowflake.SnowConvert.Scala.AST.SclUnit";

    protected const string  StartFileProcessingLogMessage = "Starting {0} file processing...";
    protected const string  StartSparkCoreVersionProcessingLogMessage = "Starting Spark Core version processing...";
    protected const string  StartDependenciesVerificationLogMessage = "Starting dependencies verification...";
    protected const string  FinishFileProcessingLogMessage = "Finishing {0} file processing...";
    protected const string  FailedToAddDependencyLogMessage = "Failed to add {0} dependency to the {1} file.";
    protected const int     SparkCoreVersionStartIndex = 11;

    protected readonly string[]                                  dependenciesToAdd;
    protected readonly string[]                                  dependenciesToRemove;
    protected readonly ILogger                                   logger;
    protected readonly IAssessmentContext                        assessmentContext;
    protected readonly ICodeModelWriter                          codeModelWriter;

    /// <summary>
    /// Read by the generator right after ProcessProjectFile returns and used as the project id for
    /// the next project file, so subclasses set it during processing.
    /// </summary>
    public         string                                      ProjectId { get; set; }
    protected      string                                      FileContent { get; set; }
    protected      PySclTasksContext                           TasksContext { get; }

    protected BaseProjectFileProcessor(string[] dependenciesToAdd, string[] dependenciesToRemove, ILogger logger, IAssessmentContext assessmentContext, ICodeModelWriter codeModelWriter, IEwiCatalog ewiCatalog)
    {
        this.dependenciesToAdd = dependenciesToAdd;
        this.dependenciesToRemove = dependenciesToRemove;
        this.logger = logger;
        this.assessmentContext = assessmentContext;
        this.codeModelWriter = codeModelWriter;
        // The issue manager used in VerifyTargetDependencyList comes from this context, so it is
        // built once per processor from the same writer, assessment context, logger and catalog.
        TasksContext = new PySclTasksContext(codeModelWriter, assessmentContext, logger, ewiCatalog);
    }
    
    /// <summary>
    /// As called by the generator, file is the source path, newFileName is the copied destination
    /// path, and baseFolder receives only the last segment of the input path.
    /// </summary>
    public abstract void ProcessProjectFile(
        string file,
        string newFileName,
        string projectId,
        string baseFolder,
        string trimmedFilePath
        );
    
    /// <summary>
    /// Uses the default equality of Contains, so matching is exact and case-sensitive. A name
    /// listed twice in dependenciesToAdd and missing from the targets registers two issues. Each
    /// issue is placed at line and column 0 because it concerns the whole file.
    /// </summary>
    protected virtual void VerifyTargetDependencyList(IEnumerable<string> targetDependencies, string projectId, string fileId, string projectConfigurationFileType)
    {
        foreach (var dependency in dependenciesToAdd)
        {
            if(!targetDependencies.Contains(dependency))
            {
                logger?.LogInformation(string.Format(FailedToAddDependencyLogMessage, dependency, projectConfigurationFileType));
                TasksContext.IssueManager.GetAndRegisterIssue(SclIssueResources.GetInstance().FailedToAddDependencyIssueCode, projectId, fileId, 0, 0, 0, NodeType, true, dependency ?? "");
            }
        }
    }
    
    /// <summary>
    /// Returns false when called with no values.
    /// </summary>
    protected bool IsAnyValueNullOrEmpty(params string[] values)
    {
        return values.Any(string.IsNullOrEmpty);
    }

    /// <summary>
    /// Takes the whole first match of pattern in content, then the whole first match of
    /// valuePattern inside that text, trims it and drops its first and last characters. For
    /// example, a trimmed inner match of "\"3.1\"" yields 3.1. A failed match gives an empty
    /// Groups[0] value, so either step returns an empty string.
    /// </summary>
    protected string GetValueFromTag(string pattern, string content, string valuePattern)
    {
        if (IsAnyValueNullOrEmpty(pattern, content, valuePattern)) return string.Empty;

        var versionPatternRegex = new Regex(pattern);
        var artifactIdTagMatch = versionPatternRegex.Match(content);
        var finalContent = artifactIdTagMatch.Groups.Count > 0 ? artifactIdTagMatch.Groups[0].Value : string.Empty;

        versionPatternRegex = new Regex(valuePattern);
        if (string.IsNullOrEmpty(finalContent)) return string.Empty;

        var matchFinalContent = versionPatternRegex.Match(finalContent);
        var stringMatchValue = matchFinalContent.Groups.Count > 0 ? matchFinalContent.Groups[0].Value.Trim() : string.Empty;

        if (string.IsNullOrEmpty(stringMatchValue)) return string.Empty;
        // Strips the single delimiter character at each end of the matched value.
        return stringMatchValue[1..^1];
    }

    protected abstract string GetProjectId(string content, string baseFolder);

    protected abstract void CalculateProjectId(string file, string baseFolder);
}
