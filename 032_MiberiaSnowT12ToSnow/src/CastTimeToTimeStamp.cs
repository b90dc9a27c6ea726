/*
 * Rewrites a TIME-to-TIMESTAMP cast as a Snowflake TO_TIMESTAMP_LTZ call on CURRENT_DATE, a space
 * and the time operand, so the time is placed on the current date. When the cast target carries a
 * time zone clause, that call is wrapped in CONVERT_TIMEZONE. The zone argument is the given zone
 * expression, or the context's default timezone format for a source-value zone. Every path
 * registers its result as SqlType.Timestamp.
 */
using Miberia.SnowFlake.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow;

public static class CastTimeToTimeStamp
{
    public static bool IsCastTimeToTimeStamp(SqlCastSpecification node, SqlType type)
    {
            return CastSpecificationUtils.IsTypeTime(type) &&
                   CastSpecificationUtils.IsTargetTimeStamp(node);
    }

    public static SqlExpr TransformCastTimeToTimeStamp(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
    {
        SqlEmit emit = SqlEmit.Instance;

        SqlExpr functionExpression = emit.FunctionExpr(
                                            emit.SingleNameExpr("TO_TIMESTAMP_LTZ"),
                                            emit.ArgumentList(new List<SqlArgumentBase>()
                                            {
                                                emit.Argument(CreateExpression(emit, node.CastOperand.Operand.Value1))
                                            }
                                            ));
        // The format-comment check runs on the inner call before any CONVERT_TIMEZONE wrap, so the
        // wrapper takes whatever expression the check returns.
        functionExpression = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, functionExpression, ctx);

        // The time zone clause is read from the target viewed as a TdDateCastTarget.
        TdDateCastTarget dateCastTarget = node.Target as TdDateCastTarget;
        if (dateCastTarget.Timezone.HasValue)
        {
            TdAtTimeZone timezone = dateCastTarget.Timezone.Value;
            if (timezone.AtTimeZoneValue is TdTimeZoneValue timeZoneValue)
            {
                SqlFunctionExpr sqlFunction = emit.FunctionExpr(
                    emit.SingleNameExpr("CONVERT_TIMEZONE"),
                    emit.ArgumentList(new List<SqlArgumentBase>
                    {
                        emit.Argument(timeZoneValue.Expr),
                        emit.Argument(functionExpression)
                    }
                ));

                return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Timestamp, ctx, ref sqlFunction);
            }
            else if (timezone.AtTimeZoneValue is TdSourceValue)
            {
                // A source-value zone has no expression of its own, so the context's default
                // timezone format is emitted as a literal in its place.
                SqlFunctionExpr sqlFunction = emit.FunctionExpr(
                    emit.SingleNameExpr("CONVERT_TIMEZONE"),
                    emit.ArgumentList(new List<SqlArgumentBase>
                    {
                    emit.Argument(emit.LiteralExpr(ctx.CastTransformationObject.DefaultTimezoneFormat)),
                    emit.Argument(functionExpression)
                    }
                ));

                return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Timestamp, ctx, ref sqlFunction);
            }
        }
        // Reached when there is no time zone, or when its value is neither kind tested above; the
        // TO_TIMESTAMP_LTZ call is then returned unwrapped.
        return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Timestamp, ctx, ref functionExpression);
    }

    /// <summary>
    /// Builds the concatenation CURRENT_DATE, ' ', expr. For an operand 10:30:00 the text is the
    /// current date, a space, then 10:30:00, which TO_TIMESTAMP_LTZ then reads as one timestamp.
    /// </summary>
    private static SqlExpr CreateExpression(SqlEmit emit, SqlExpr expr)
    {
        SqlSingleNameExpr dateToken = emit.SingleNameExpr("CURRENT_DATE");
        return emit.Concatenation(dateToken, emit.Concatenation(emit.LiteralExpr(' '), expr));
    }
}
