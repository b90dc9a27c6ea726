/*
 * Rewrites a CAST of a period value to TIMESTAMP with the same PERIOD_BEGIN_UDF call used for the
 * DATE conversion, adding a format comment when needed and registering the result with the
 * TIMESTAMP type.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using static Miberia.Snow.T12ToSnow.TdToSnowTransformationUtilities;
using Miberia.AnsiSql.Parser;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// CAST ( <period> AS TIMESTAMP FORMAT 'format')
/// </summary>
public static class CastPeriodToTimestamp
{
    const string PERIODBEGINUDF = "PERIOD_BEGIN_UDF";

    /// <summary>
    /// Unlike the DATE and TIME checks, this one accepts any SqlCast, not only a
    /// SqlCastSpecification.
    /// </summary>
    public static bool IsCastPeriodToTimestamp(SqlCast node, SqlType type)
    {
        return type.IsTypePeriod() && node.IsTargetTimeStamp();
    }

    public static SqlExpr TrasformCastPeriodToTimestamp(SqlCast node, T12ToSnowReplacerContext ctx)
    {
        ctx.UdfManager?.AddUDF(PERIODBEGINUDF, ctx);

        var toTimStamp = node.CreateMethodCastPeriodToDateTime(ctx, PERIODBEGINUDF);
        toTimStamp = node.CheckIfFormatCommentIsNeeded(toTimStamp, ctx);

        return node.RegisterNodeWithComments(SqlType.Timestamp, ctx, ref toTimStamp);
    }
}
