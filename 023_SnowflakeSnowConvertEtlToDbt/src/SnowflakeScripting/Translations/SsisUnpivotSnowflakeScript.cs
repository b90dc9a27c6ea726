/*
 * Shared final step of both unpivot translators. It checks the plan, finds the upstream CTE, and
 * wraps the plan's query over that CTE in a new CTE named after the transformation. An invalid
 * plan or a blank upstream name falls back to dbt instead of emitting SQL.
 */
using Miberia.AnsiSql.AST;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models;
using Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Context;
using Snowflake.SnowConvert.EtlToDbt.Utils;

namespace Snowflake.SnowConvert.EtlToDbt.SnowflakeScripting.Translations;

public static class SsisUnpivotSnowflakeScript
{
    private static readonly SqlEmit Sql = SqlEmit.Instance;

    public static SnowflakeTranslationResult Translate(
        SsisUnpivotPlan plan,
        Transformation transformation,
        ISsisSnowflakeScriptContext context)
    {
        if (!SsisUnpivotPlanBuilder.IsValidPlan(plan))
        {
            context.Logger.LogWarning("Unpivot {Name} has incomplete or ambiguous metadata; emitting unsupported stub", transformation.Name);
            return SnowflakeTranslationResult.FallbackToDbt();
        }

        var upstreamCteName = context.GetUpstreamCteName(transformation);
        // Whitespace-only names are treated as missing, not only null or empty ones.
        if (string.IsNullOrWhiteSpace(upstreamCteName))
        {
            context.Logger.LogWarning("Unpivot {Name} has no upstream CTE; emitting unsupported stub", transformation.Name);
            return SnowflakeTranslationResult.FallbackToDbt();
        }

        var unpivotBranches = SsisUnpivotPlanBuilder.BuildQuery(plan, upstreamCteName);
        // The generated CTE name is sanitized before it becomes the CTE's identifier.
        var cteName = EtlNameUtilities.SanitizeIdentifier(context.GenerateCteName(transformation), true);
        var cteNode = Sql.CommonTableExpression(Sql.SimpleName(cteName), unpivotBranches);
        return SnowflakeTranslationResult.FromCte(cteNode);
    }
}
