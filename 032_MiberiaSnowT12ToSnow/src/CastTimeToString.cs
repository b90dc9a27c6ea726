/*
 * Handles a cast from a TIME value to a string type when the operand has no format.
 * IsCastTimeToString selects this case, and TransformCastTimeToString builds a to-string call from
 * the context's default time format, then passes the result through the format-comment check.
 */
using System;
using Miberia.T12Data.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.T12ToSnow;

public static class CastTimeToString
{
    public static bool IsCastTimeToString(SqlCast node, SqlType type, T12ToSnowReplacerContext ctx)
    {
            // The empty-format test separates this case from CastTimeWithFormatToString, which
            // matches the same cast when a format is present.
            return CastSpecificationUtils.IsTypeTime(type) &&
                CastSpecificationUtils.IsTargetString(node) &&
                String.IsNullOrEmpty(CastSpecificationUtils.GetOperandFormat(node, ctx));
    }

    public static SqlExpr TransformCastTimeToString(SqlCast node, T12ToSnowReplacerContext ctx)
    {
        SqlEmit emit = SqlEmit.Instance;
        SqlExpr expr = CastSpecificationUtils.ObtainCastOperandExpr(node);

        // Use the time format as a default
        string timeFormat = ctx.CastTransformationObject.DefaultTimeFormat;
        SqlExpr convertedNode = CastSpecificationUtils.CreateToStringMethodDateTimes(node, ctx, emit, expr, timeFormat);
        return CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, convertedNode, ctx);
    }
}
