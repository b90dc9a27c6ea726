/*
 * Writes one orchestration unit under an output path and returns a boolean outcome.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

namespace Snowflake.SnowConvert.EtlToDbt;

public interface ISnowflakeEtlOrchestrationUnitWriter
{
    bool WriteUnit(ISnowflakeEtlOrchestrationUnit orchestrationUnit, string outputPath);
}
