using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using System.Collections.Generic;
using Snowflake.SnowConvert.EtlToDbt.DtsxSsis.FullReplace;

namespace Snowflake.SnowConvert.EtlToDbt.Context;

/// <summary>
/// Context for SSIS/Usql orchestration conversion.
/// Carries information related to the DataFlow tasks, data flow procedure units and generated scripts.
/// </summary>
public interface ISsisOrchestrationConversionContext : IOrchestrationConversionContext
{
    /// <summary>
    /// Procedure units generated for Data Flow tasks, later placed into the orchestration.
    /// </summary>
    ICollection<ISnowflakeEtlOrchestrationUnit> DataFlowProcedureUnits { get; }

    /// <summary>
    /// Names of Data Flows that are emitted as Snowflake scripts instead of dbt models.
    /// </summary>
    ISet<string> SnowflakeScriptDataFlows { get; }

    /// <summary>
    /// Generated script for each Data Flow, keyed by Data Flow name.
    /// </summary>
    IDictionary<string, ISqlStatement> SnowflakeScriptsByDataFlow { get; }

    /// <summary>
    /// Statements that run after each Data Flow's script, keyed by Data Flow name.
    /// </summary>
    IDictionary<string, IReadOnlyList<ISqlStatement>> SnowflakePostStatementsByDataFlow { get; }

    /// <summary>
    /// Package name scoped for use in generated identifiers.
    /// </summary>
    string ScopedPackageName { get; }

    /// <summary>
    /// Package-level index of the paths the Full Replace Classifier has already cleared
    /// (TRUNCATE or DELETE FROM). Populated once per SSIS package before any DataFlow is
    /// classified, so a sibling Data Flow can promote its own TRUNCATE to DELETE FROM.
    /// </summary>
    SsisFullReplaceIndex FullReplaceIndex { get; }
}
