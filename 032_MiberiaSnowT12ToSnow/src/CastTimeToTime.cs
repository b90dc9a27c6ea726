/*
 * Rewrites a TIME-to-TIME cast by dropping the cast and keeping the inner operand, which goes
 * through the format-comment check and is registered as SqlType.Time.
 */
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

public static class CastTimeToTime
{
    public static bool IsCastTimeToTime(SqlCastSpecification node, SqlType type)
    {
            return CastSpecificationUtils.IsTypeTime(type) &&
                CastSpecificationUtils.IsTargetTime(node);
    }
    public static SqlExpr TransformCastTimeToTime(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        // No conversion call is built because the source and target types already match.
        SqlExpr timeExpr = node.CastOperand.Operand.Value1;
        timeExpr = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, timeExpr, ctx);
        return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Time, ctx, ref timeExpr);
    }
}
