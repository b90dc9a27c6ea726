/*
 * Rewrites a CAST of a period value to DATE as a call that the shared period helper builds around
 * PERIOD_BEGIN_UDF, adds a format comment when one is needed, and registers the result with the
 * DATE type.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using static Miberia.Snow.T12ToSnow.TdToSnowTransformationUtilities;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// CAST ( <period> AS DATE FORMAT 'format')
/// </summary>
public static class CastPeriodToDate
{
    private const string PERIODBEGINUDF = "PERIOD_BEGIN_UDF";

    public static bool IsCastPeriodToDate(SqlCastSpecification node, SqlType type)
    {
        return type.IsTypePeriod() && node.IsTargetDate();
    }

    public static SqlExpr TransformCastPeriodToDate(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        // With no UDF manager, the registration is skipped, but the call below still names the
        // UDF.
        ctx.UdfManager?.AddUDF(PERIODBEGINUDF, ctx);

        var toTim = node.CreateMethodCastPeriodToDateTime(ctx, PERIODBEGINUDF);
        toTim = node.CheckIfFormatCommentIsNeeded(toTim, ctx);

        return node.RegisterNodeWithComments(SqlType.Date, ctx, ref toTim);
    }
}
