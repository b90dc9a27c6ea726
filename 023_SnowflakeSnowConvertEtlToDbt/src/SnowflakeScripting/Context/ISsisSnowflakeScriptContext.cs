using Miberia.Snow.Issues;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;

/// <summary>
/// Context interface for SSIS to Snowflake Script translation
/// This context flows through the entire translation pipeline and provides access to:
/// - Assessment report service for EWI registration
/// - EWI service for error/warning reporting
/// </summary>
public interface ISsisSnowflakeScriptContext : IEtlIrToSnowflakeContext, Snowflake.SnowConvert.EtlToDbt.Context.IEtlIrContext
{
    /// <summary>
    /// Assessment report service for registering SSIS-specific EWIs
    /// </summary>
    IEtlAssessmentBuilderForPipelineContainer AssessmentReportsServiceForContainer { get; }

    /// <summary>
    /// EWI service for registering Generic EtlToDbt EWIs
    /// </summary>
    IEtlEwiService EwiService { get; }

    /// <summary>
    /// Gives the lineage id used to tie a transformation to lineage output.
    /// </summary>
    string GetLineageIdForTransformation(Transformation transformation);

    /// <summary>
    /// Adds an issue to a specific element identified by its id.
    /// </summary>
    T AddIssueToElementForId<T>(T compound, string elementId, IssueName issueName, params object[] args)
        where T : class, Zenletia.Common.AST.ICompound;
}
