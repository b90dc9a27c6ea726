/*
 * Builds a single SQL statement from one connected lookup, for reusable lookup definitions.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

public interface IInfPcReusableLookupDefProcedureBuilder
{
    ISqlStatement Build(
        InfPcConnectedLookup lookup);
}
