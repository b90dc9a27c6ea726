/*
 * Rewrites a CAST of a period value to TIME as a call to PERIOD_TO_TIME_UDF, built by the shared
 * period helper after the UDF is registered, with a format comment added when needed.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using static Miberia.Snow.T12ToSnow.TdToSnowTransformationUtilities;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// CAST ( <period> AS TIME FORMAT 'format')
/// </summary>
public static class CastPeriodToTime
{
    public static bool IsCastPeriodToTime(SqlCastSpecification node, SqlType type)
    {
        return type.IsTypePeriod() && node.IsTargetTime();
    }

    public static SqlExpr TransformCastPeriodToTime(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        string PERIODTOTIMUDF = "PERIOD_TO_TIME_UDF";
        // The null-conditional skips registration when the context has no UDF manager.
        ctx.UdfManager?.AddUDF(PERIODTOTIMUDF, ctx);

        var toTim = node.CreateMethodCastPeriodToDateTime(ctx, PERIODTOTIMUDF);
        toTim = node.CheckIfFormatCommentIsNeeded(toTim, ctx);

        return node.RegisterNodeWithComments(SqlType.Time, ctx, ref toTim);
    }
}
