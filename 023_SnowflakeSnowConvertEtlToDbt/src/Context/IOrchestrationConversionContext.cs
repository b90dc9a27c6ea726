using Zenletia.Common.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

/// <summary>
/// Context specific for the conversion of Orchestrations like SSIS Usql or Informatica PowerCenter
/// </summary>
public interface IOrchestrationConversionContext : IContextWithVariables, IProcedureGenerationContext
{
    /// <summary>
    /// The original orchestration file containing the root container
    /// </summary>
    string InputFilePath { get; }

    /// <summary>
    /// The converted directory in the output
    /// </summary>
    string OutputPath { get; }

    /// <summary>
    /// The name of the orchestration to convert
    /// </summary>
    string FileName { get; }

    /// <summary>
    /// The top-level task names scanned from the orchestration
    /// </summary>
    IReadOnlySet<string> TopLevelTaskNames { get; }

    /// <summary>
    /// The builder to create reports for the file being converted
    /// </summary>
    IEtlAssessmentBuilderForFile AssessmentInfoBuilder { get; }

    /// <summary>
    /// The name of the orchestrator being converted (e.g. package name, job name, session name)
    /// </summary>
    string OrchestratorName { get; }

    /// <summary>
    /// Use this id to know in what container the parser is.
    /// This allows to keep the track of the order independently to the way DecoratedSource is traversed.
    /// </summary>
    string CurrentContainerId { get; }

    /// <summary>
    /// The original source inside the DecoratedSource.
    /// </summary>
    IDecorated DecoratedSource { get; }

    /// <summary>
    /// Push on entering a container and pop on leaving it, so CurrentContainerId always names the
    /// innermost container being parsed.
    /// </summary>
    void PushContainerId(string id);

    /// <summary>
    /// Must pair with an earlier PushContainerId; an unbalanced pop leaves later units attributed
    /// to the wrong container.
    /// </summary>
    void PopContainerId();

    /// <summary>
    /// Builds a path for the output file based on the InputFilePath and keeping folder structure
    /// </summary>
    /// <returns>A visiting string that does not include the file name</returns>
    string GetRelativeOutputFileName();

    /// <summary>
    /// Container IDs of ForEach File Enumerator containers that have been collapsed during orchestration generation.
    /// The orchestration code generator should skip visiting children of these containers
    /// so the FE dataflow executable runs in the main loop (not inside a FE loop).
    /// </summary>
    ISet<string> CollapsedForEachFileContainers { get; }

    /// <summary>
    /// Maps ForEach File Enumerator container ID to its stage path.
    /// Used by the orchestration to emit SET commands for ForEach vars.
    /// </summary>
    IDictionary<string, string> ForEachFileStagePaths { get; }

    /// <summary>
    /// Maps ForEach File Enumerator container ID to its Current File Path output variable.
    /// Used by the orchestration to know which loop var to use instead of @CurrentFilePath.
    /// </summary>
    IDictionary<string, string> ForEachCurrentFileStagePaths { get; }

    /// <summary>
    /// The current file being iterated by a ForEach File Enumerator loop.
    /// Empty string if not inside a FE loop.
    /// </summary>
    string CurrentFilePath { get; }
}
