using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorTaskTranslators.Informatica.DataFlowEmitters;

/// <summary>
/// Common interface for all PC mapping output back-ends.
/// Two implementations:
/// <list type="bullet">
///   <item><c>DbtWorkflowTaskBodyEmitter</c>  — emits dbt .sql files (materialized=table / view / incremental)</item>
///   <item><c>DataPipelineTaskBodyEmitter</c> — decomposes the completed dbt graph into SQL procedure blocks via <c>SfArtifactDecomposer</c></item>
/// </list>
/// </summary>
/// <remarks>
/// <para>
/// <b>Mapping execution order.</b> Emitters iterate <see cref="InfPcDataPipelineTask.Mapping"/> in the same
/// order Informatica returns <c>Mapping.Transformations</c> from the converter (parse/source order), not a
/// re-toposorted DAG. Row sort-key declarations for flat sources use the same physical order.
/// </para>
/// </remarks>
public interface IInfPcDataFlowTaskBodyEmitter
{
    /// <summary>
    /// <c>true</c> for emitters that produce SQL procedure bodies (Snowflake Scripting / Postgres).
    /// Callers that need a stored procedure scope (e.g. <c>SnowScriptProcedure</c>) must wrap the
    /// emitted statements when this returns <c>true</c>.
    /// Defaults to <c>false</c> for dbt-backed emitters.
    /// </summary>
    bool RequiresScopePreamble => false;

    /// <summary>
    /// Statements come out in the mapping's parse order, not in a re-sorted DAG order. When
    /// RequiresScopePreamble is true, the caller must wrap them in a procedure scope.
    /// </summary>
    IReadOnlyCollection<ISqlStatement> EmitTaskBody(
        InfPcDataPipelineTask             task,
        string?                           mappingName,
        IOrchestratorTaskTranslationContext context);
}
