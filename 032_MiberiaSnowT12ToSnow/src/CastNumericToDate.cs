using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    public static class CastNumericToDate
    {
        /// <summary>
        /// Checks if a cast is transforming a numeric TD type (INT) to a DATE datatype.
        /// </summary>
        /// <param name="node">The cast to be analyzed.</param>
        /// <param name="type">The inferred type of the cast</param>
        /// <returns>True if the cast is converting a numeric type to a DATE datatype.</returns>
        public static bool IsCastNumericToDate(SqlCast node, SqlType type)
        {
            // Both checks must hold: the inferred operand type is numeric and the cast target is a
            // DATE, so a numeric-to-text cast never reaches this rule.
            return CastSpecificationUtils.IsTypeNumeric(type) && CastSpecificationUtils.IsTargetDate(node);
        }

        /// <summary>
        /// Transforms the TD CAST Numeric to Date to an equivalent on SnowFlake.
        /// </summary>
        /// <param name="node">The input cast.</param>
        /// <param name="ctx">The Replacer Context.</param>
        /// <returns>The function code equivalent in SnowFlake.</returns>
        public static SqlExpr TransformCastNumericToDate(SqlCast node, T12ToSnowReplacerContext ctx)
        {
            SqlEmit emit = SqlEmit.Instance;
            SqlExpr castOperandExpr = CastSpecificationUtils.ObtainCastOperandExpr(node);
            SqlArgumentList argList = emit.ArgumentList(new List<SqlArgumentBase> { emit.Argument(castOperandExpr) });
            string funcName = "INT_TO_DATE_UDF";
            // The call is schema-qualified under PUBLIC, while registration uses the bare name.
            SqlExprName funcNameExpr = CommonUtils.EmitSqlExprName($"PUBLIC.{funcName}");
            // Registers the helper so its definition is emitted with the output; with no UDF
            // manager the call is still produced and only registration is skipped.
            ctx.UdfManager?.AddUDF(funcName, ctx);

            SqlExpr funcExpr = emit.FunctionExpr(funcNameExpr, argList);

            // The converted value is kept as a DATE when it is read as a date or projected
            // by the statement; otherwise a TD date format is rendered as text when possible.
            if (ReadsDateValue(ctx))
            {
                return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Date, ctx, ref funcExpr);
            }

            if (CastTemporalWithFormatToVarchar.TryRenderDateValueAsText(node, funcExpr, ctx, out SqlExpr textExpr))
            {
                return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Varchar, ctx, ref textExpr);
            }

            // Reached only when the value is neither read as a date nor renderable as text, so any
            // TD format left on the cast is flagged by a comment instead of converted.
            funcExpr = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, funcExpr, ctx);
            return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Date, ctx, ref funcExpr);
        }

        /// <summary>
        /// True when an enclosing format picture reads the value as a date, or when the statement
        /// projects it directly.
        /// </summary>
        private static bool ReadsDateValue(T12ToSnowReplacerContext ctx)
        {
            return TdFormatPictureReceiver.ReadsValueAs(ctx, CastSpecificationUtils.IsTypeDate)
                || TdFormatCastConsumer.IsStatementProjection(ctx);
        }
    }
}
