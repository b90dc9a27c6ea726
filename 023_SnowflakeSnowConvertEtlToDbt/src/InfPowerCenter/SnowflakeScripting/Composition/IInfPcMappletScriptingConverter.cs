using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Snowflake.SnowConvert.EtlToDbt.Context;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.SnowflakeScripting.Composition;

/// <summary>
/// Public surface over the mapplet → Snowflake Scripting procedure body path.
/// Owns inline-UNION planning and empty-output detection.
/// </summary>
public interface IInfPcMappletScriptingConverter
{
    /// <summary>
    /// Builds a <c>CREATE OR REPLACE PROCEDURE</c> statement for the mapplet's transformation DAG.
    /// <paramref name="extraUnits"/> is populated only on the
    /// empty-output fallback path and stays empty otherwise.
    /// </summary>
    ISqlStatement BuildMappletProcedure(
        InfPcMapplet mapplet,
        InfPcMappletConversionContext context,
        out IReadOnlyCollection<ISnowflakeEtlOrchestrationUnit> extraUnits);

    /// <summary>
    /// Detects whether the mapplet body reduces to
    /// <c>Input → Expression → Output</c> (zero non-narrow DAG edges and no
    /// multi-upstream target). Returns a populated plan on a match.
    /// </summary>
    bool TryGetInlineUnionMapplet(
        InfPcMapplet mapplet,
        InfPcMappletConversionContext context,
        out InfPcMappletInlinePlan? plan);

    /// <summary>
    /// Detects whether the mapplet body is <c>Input → Router → Output</c>.
    /// Informatica router output order is authoritative and must be preserved.
    /// </summary>
    bool TryGetInlineRouter(
        InfPcMapplet mapplet,
        InfPcMappletConversionContext context,
        out InfPcRouterTransformation router);
}
