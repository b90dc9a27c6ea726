using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using System;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Util class to handle Cast from Date to Date.
    /// Tries to apply TO_CHAR over dates using the format provided in the Cast node.
    /// In case no format is provided, nothing is done to the expression.
    /// </summary>
    public static class CastDateToDate
    {
        /// <summary>
        /// Decide if a cast to date from date should be transformed.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns>true or false.</returns>
        public static bool IsCastDateToDate(SqlCastSpecification node, SqlType type)
        {
            return CastSpecificationUtils.IsTypeDate(type) && CastSpecificationUtils.IsTargetDate(node);
        }

        /// <summary>
        /// Determines whether the specified node is a cast from date to date with a format.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <returns></returns>
        public static bool IsCastDateToDateFormat(SqlCastSpecification node, SqlType type)
        {
            return CastSpecificationUtils.IsTypeDate(type) && CastSpecificationUtils.IsTargetFormat(node.Target);
        }

        /// <summary>
        /// Transforms the cast date to date.
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The context.</param>
        /// <returns></returns>
        public static SqlExpr TransformCastDateToDate(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
        {
            // If the Cast will be transformed to a string, then the problem will be solved there.
            if (CastTypeToFormat.WillGetConvertedToString(node, ctx))
            {
                // The cast is returned untouched because the enclosing string conversion renders
                // the format, so rewriting it here would apply the picture twice.
                return node;
            }
            else
            {
                return NewNode(node, ctx);
            }
        }

        /// <summary>
        /// Creates the new node (to solve the problem of this node alone (operand should be a date).
        /// </summary>
        /// <param name="node">The node.</param>
        /// <param name="ctx">The context.</param>
        /// <returns></returns>
        static SqlExpr NewNode(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
        {
            // Checked before the operand is read, so a TEXT-rendered context always takes the
            // TO_CHAR path even when other settings would keep the value date typed; a result column
            // of a query that stands as a statement is printed by its picture, as the TdCast form is.
            if (CastTypeToFormat.WillGetConvertedToString(ctx) || TdFormatCastConsumer.IsStatementProjection(ctx))
            {
                return RenderFormatPictureOrKeepCast(node, ctx);
            }

            SqlExpr value = node.CastOperand.Operand.Value1;
            // When the context keeps the value date typed without its format, the operand is
            // registered as DATE and the picture is not rendered.
            if (TdFormatCastConsumer.KeepsDateTypedWhenFormatDropped(ctx, SqlType.Date))
            {
                return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Date, ctx, ref value);
            }

            // A date value that can be rendered as text is registered as VARCHAR, because the
            // result no longer carries the DATE type.
            if (CastTemporalWithFormatToVarchar.TryRenderDateValueAsText(node, value, ctx, out SqlExpr dateTextValue))
            {
                return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Varchar, ctx, ref dateTextValue);
            }

            // Unresolved update columns check the picture against the Teradata datetime format
            // information; every other target uses the default check.
            if (TdFormatPictureReceiver.StoresIntoUnresolvedUpdateColumn(ctx))
            {
                value = DropPictureForUnresolvedUpdateColumn(node, value, ctx);
            }
            else
            {
                value = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, value, ctx);
            }

            return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Date, ctx, ref value);
        }

        /// <summary>
        /// Handles the format of a CAST(dateValue AS DATE FORMAT '...') that stores into an
        /// unresolved update column, checking it against the Teradata datetime format information.
        /// </summary>
        private static SqlExpr DropPictureForUnresolvedUpdateColumn(SqlCastSpecification node, SqlExpr value, T12ToSnowReplacerContext ctx)
        {
            return CastSpecificationUtils.CheckIfFormatCommentIsNeeded(
                node,
                value,
                ctx,
                new TdDatetimeFormatInformationProvider());
        }

        /// <summary>
        /// Builds TO_CHAR(value, fmt) for a CAST(dateValue AS DATE FORMAT fmt) rendered in a
        /// TEXT context.
        /// </summary>
        private static SqlExpr RenderFormatPictureOrKeepCast(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
        {
            // The surrounding quotes are trimmed so that only the picture text reaches TO_CHAR; a
            // missing FORMAT attribute yields null here.
            string format = CastSpecificationUtils.GetFormatAttribute(node)?.QuotedString.Text.Trim('\'');

            // No to_char format picture to render: the cast passes through.
            if (string.IsNullOrEmpty(format))
            {
                return node;
            }

            SqlExpr operandExpr = CastSpecificationUtils.ObtainCastOperandExpr(node);

            // Without an operand expression TO_CHAR has nothing to wrap, so the original cast is
            // kept.
            if (operandExpr == null)
            {
                return node;
            }

            // The Teradata picture is mapped to the Snowflake one where each of its elements maps.
            var formatProvider = new TdDatetimeFormatInformationProvider();
            if (!FormatTransformer.HasUnsupportedFormatElements(format, formatProvider))
                format = FormatTransformer.TransformFormat(format, formatProvider, true);
            SqlExpr formatted = CastSpecificationUtils.CreateToStringMethodDateTimes(node, ctx, SqlEmit.Instance, operandExpr, format);

            // The TO_CHAR result is registered as VARCHAR, because the result no longer carries
            // the DATE type.
            return CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Varchar, ctx, ref formatted);
        }
    }
}
