using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.Etl.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.Enums;

namespace Snowflake.SnowConvert.EtlToDbt.EtlOrchestration.OrchestratorMappers;

/// <summary>
/// Converts Orchestrator ETL IR into its Snowflake equivalent.
/// Stateless - All conversion state is managed externally, through a IOrchestrationConversionContext
/// which is passed to the convert method.
/// </summary>
public interface IEtlOrchestratorMapper
{
    /// <summary>
    /// This tells callers which output form this mapper produces, so they can pick a mapper by
    /// target.
    /// </summary>
    EtlOrchestrationTargetOutput TargetOutput { get; }

    /// <summary>
    /// All conversion state lives in conversionContext and conversionDetails, so one mapper
    /// instance can be reused across orchestrators.
    /// </summary>
    string GetSnowflakeSqlOrchestrator(
        IEtlOrchestrator orchestrator,
        IEnumerable<ISqlStatement> statements,
        IOrchestrationConversionContext conversionContext,
        OrchestrationConversionDetails conversionDetails
    );
}
