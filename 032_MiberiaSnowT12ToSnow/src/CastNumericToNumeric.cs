using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using System;
using Zenletia.Common.AST;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Provides functionality to detect and transform SQL numeric cast expressions
    /// between numeric types in T12 format into equivalent numeric expressions compatible with SnowFlake.
    /// </summary>
    public static class CastNumericToNumeric
    {
        private static readonly TdMappings Mappings = new TdMappings();

        /// <summary>
        /// Determines whether the given cast specification represents a numeric-to-numeric cast,
        /// either using a numeric type target or a numeric format.
        /// </summary>
        /// <param name="node">The cast specification node to evaluate.</param>
        /// <param name="type">The SQL type of the target cast.</param>
        /// <returns>True if the cast is a valid numeric-to-numeric cast; otherwise, false.</returns>
        public static bool IsCastNumericToNumeric(SqlCastSpecification node, SqlType type)
        {
            return CastSpecificationUtils.IsTypeNumeric(type) && (CastSpecificationUtils.IsTargetNumeric(node) || IsNumericFormat(node));
        }

        /// <summary>
        /// Transforms a valid numeric-to-numeric cast expression into its equivalent expression,
        /// applying necessary conversions for SnowFlake.
        /// </summary>
        /// <param name="node">The cast specification node to transform.</param>
        /// <returns>The transformed SQL expression using SnowFlake-compatible numeric conversion.</returns>
        public static SqlExpr TransformCastNumericToNumeric(SqlCastSpecification node, T12ToSnowReplacerContext ctx)
        {
            // Only the first operand choice carries an expression; casts with a numeric format but
            // no such operand fall through to the integer rewrite below.
            if (IsNumericFormat(node) && node.CastOperand.Operand is { HasValue1: true } choice)
            {
                SqlExpr operand = choice.Value1;
                if (TryConvertFormatOnlyPicture(node, operand, ctx, out SqlExpr pictureExpr))
                {
                    return pictureExpr;
                }

                // No direct conversion applied, so the operand is returned unchanged and the TD
                // format and its converted form are recorded in an issue comment placed before it.
                string castFormat = GetCastFormat(node);
                string targetedFormat = NumberFormatConvertUtils.Instance.ConvertNumberFormat(castFormat);
                ctx.EwiProcessor.AddEwiDecoration(operand, ctx, IssueName.DataTypeDifferenceT12, CommentPos.Before, castFormat, targetedFormat);
                return operand;
            }

            // Cast TD INTEGER -> SF INTEGER
            if (Common.Decorations.GetDecorationForCastToInteger(node.CastOperand, ctx.ItemInstance))
            {
                // A cast that already targeted INT needs no truncation; any other original type
                // keeps its cast but gets a truncated operand.
                if ((ctx.OriginalNode is SqlCastSpecification originalCast)
                    && CastSpecificationUtils.GetTypeCasts(originalCast, ctx)!=SqlType.Int)
                {
                    return CastSpecificationUtils.RebuildCastWithTruncOperand(node, ctx);
                }
            }

            // Copies every member of the original target, including any format, and only swaps the
            // type to INT so the picture can still be converted afterwards.
            TdCastTargetType.Builder builder = new TdCastTargetType.Builder((TdCastTargetType)node.Target)
            {
                TypeTarget = SqlEmit.Instance.SimpleDataType(SqlEmit.Instance.TypeAliasKeyword(SqlTypeAlias.Int))
            };

            SqlExpr newNode = node.Copy(node.CastOperand, builder.Build());

            return CastSpecificationUtils.ConvertAndRegisterNumericFormatPicture(node, newNode, SqlType.Int, ctx);
        }

        /// <summary>
        /// Converts a cast whose target only carries a numeric format picture, when the operand is an exact numeric type.
        /// </summary>
        private static bool TryConvertFormatOnlyPicture(SqlCastSpecification node, SqlExpr operand, T12ToSnowReplacerContext ctx, out SqlExpr converted)
        {
            converted = operand;
            // Only targets that carry just a format qualify, and not when the cast will already
            // become a string conversion elsewhere.
            if (!CastSpecificationUtils.IsTargetFormat(node.Target) || CastTypeToFormat.WillGetConvertedToString(node, ctx))
            {
                return false;
            }

            // The original cast is preferred for typing because the node may already be rewritten;
            // the current node is used when the original is not a cast.
            SqlType operandType = CastSpecificationUtils.GetTypeCasts(ctx.OriginalNode as SqlCast ?? node, ctx);
            // Approximate types are left to the issue path, since the picture conversion is only
            // applied to exact numerics.
            if (!Mappings.ExactNumericTypes.Contains(operandType)
                || !CastSpecificationUtils.TryConvertNumericFormatPicture(node, operand, ctx, out converted, out bool isNumericFormat))
            {
                return false;
            }

            SqlType resultType = operandType;
            if (isNumericFormat)
            {
                TdNumericPicture picture = TdNumericPicture.Parse(GetCastFormat(node));
                // An unparsable picture, or one whose rendering would drop the value's sign,
                // abandons the conversion rather than produce different text.
                if (picture == null || !CastSpecificationUtils.PictureRenderingKeepsSign(picture, operandType))
                {
                    return false;
                }

                // A numeric picture renders the number as text, so the result is typed VARCHAR;
                // otherwise the operand type is kept.
                resultType = SqlType.Varchar;
            }

            converted = CastSpecificationUtils.RegisterNodeWithComments(node, resultType, ctx, ref converted);
            return true;
        }


        /// <summary>
        /// Determines whether the cast format indicates a numeric format.
        /// </summary>
        /// <param name="node">The cast specification node containing the format.</param>
        /// <returns>True if the format is numeric; otherwise, false.</returns>
        private static bool IsNumericFormat(SqlCastSpecification node)
        {
            // Only the Success flag is used; a null or empty format is judged by the helper.
            return NumberFormatConvertUtils.IsNumericFormat(GetCastFormat(node)).Success;
        }

        /// <summary>
        /// Gets the numeric format string from the cast specification.
        /// </summary>
        /// <param name="node">The cast specification node containing the format.</param>
        /// <returns>The format string if found; otherwise, null.</returns>
        private static String GetCastFormat(SqlCastSpecification node)
        {
            return CastSpecificationUtils.ObtainCastFormat(node);
        }
    }
}
