/*
 * Contract for orchestrator tasks that are kept as raw source code, along with any nested
 * unsupported tasks.
 */
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.EtlToDbt;

public interface IUnsupportedOrchestratorTask : IOrchestratorTask
{
    string OriginalTaskCode { get; }

    IReadOnlyCollection<IUnsupportedOrchestratorTask> UnsupportedNestedTasks { get; }

    /// <summary>
    /// The default body is empty, so implementers override it only when they add assessment
    /// details.
    /// </summary>
    void AssessTaskSpecificElements(IEtlAssessmentBuilderForPipelineContainer assessmentBuilder) { }
}
