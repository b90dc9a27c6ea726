/*
 * Builds a single SQL statement from one router transformation, using the Snowflake Scripting
 * conversion context, for reusable router definitions.
 */
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

public interface IInfPcReusableRouterDefProcedureBuilder
{
    ISqlStatement Build(
        InfPcRouterTransformation router,
        IInfPcEtlIrToSnowflakeContext context);
}
