/*
 * Rewrites a cast from a character string to a numeric type into a TO_NUMBER or TO_DOUBLE call, or
 * into a rebuilt cast with a truncated operand. The first path is a string literal cast to an
 * integer under a decoration, with no FORMAT. The second is a colon-grouped digit picture whose
 * colons are stripped. The third is an explicit FORMAT that is converted and passed along. The
 * fourth is a Teradata cast whose target size supplies precision and scale. Target-type rules
 * append precision and scale arguments. Every path except the truncation one registers the result
 * with SqlType.Real.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// This class is in charge of handling the conversion of casts from string to numeric types.
    /// </summary>
    public static class CastStringToNumeric
    {
        /// <summary>
        /// Upper-case type names that get a default precision of 38 plus the configured scale when
        /// passed to TO_NUMBER.
        /// </summary>
        private static readonly HashSet<string> aproxNumericTypes =
            new HashSet<string>
            {
                "FLOAT",
                "REAL",
                "BYTE",
                "DOUBLE PRECISION"
            };

        /// <summary>
        /// Upper-case type names whose declared precision and scale, when given, are passed on to
        /// TO_NUMBER.
        /// </summary>
        private static readonly HashSet<string> numericWithPrecisionTypes =
            new HashSet<string>
            {
                "NUMBER",
                "DECIMAL"
            };

        private static SqlEmit sql = SqlEmit.Instance;

        /// <summary>
        /// It defines if the operand is of type character and the target is a numeric type.
        /// </summary>
        /// <param name="node">node to validate</param>
        /// <param name="type">type of the node</param>
        /// <returns>true if the node is a cast from a string to a numeric type. False otherwise.</returns>
        public static bool IsCastStringToNumeric(SqlCast node, SqlType type)
        {
            bool isCastString = CastSpecificationUtils.IsTypeString(type);
            return isCastString && CastSpecificationUtils.IsTargetNumeric(node);
        }

        /// <summary>
        /// Handles the transformation of a cast specificion from a string to a numeric type. 
        /// </summary>
        public static SqlExpr TransformCastStringToNumeric(SqlCast node, T12ToSnowReplacerContext ctx)
        {
            // If no branch below applies, the original cast node is what gets registered and
            // returned.
            SqlExpr transformedExpr = node;

            var operand = CastSpecificationUtils.ObtainCastOperandExpr(node);

            var targetType = CastSpecificationUtils.GetTargetDataType(node);

            List<SqlArgumentBase> _arguments =
                new List<SqlArgumentBase>() { sql.Argument(operand) };

            var format = CastSpecificationUtils.ObtainCastFormat(node);

            if (string.IsNullOrEmpty(format))
            {
                // This path applies only to a Teradata target, a decoration marking a cast to
                // integer, and a character, N or Nl string literal operand. It returns early, so
                // no registration with Real happens.
                if (node is SqlCastSpecification sqlSpec
                    && sqlSpec.CastOperand.Operand.HasValue1
                    && sqlSpec.Target is TdCastTargetType
                    && Decorations.GetDecorationForCastToInteger(sqlSpec.CastOperand, ctx.ItemInstance)
                    && OperandIsKnownStringLiteral(sqlSpec.CastOperand.Operand.Value1))
                {
                    return CastSpecificationUtils.RebuildCastWithTruncOperand(
                        sqlSpec, ctx, ExactDecimalOrOriginal(sqlSpec.CastOperand.Operand.Value1));
                }
            }

            // A colon-grouped digit picture is not passed as a format. Instead the operand's
            // colons are removed so TO_NUMBER reads the bare digits.
            if (operand != null
                && ReadsColonGroupedDigitsAsNumber(format, ctx))
            {
                _arguments[0] = sql.Argument(RemoveColons(operand));
                ValidateTargetType(targetType, ref _arguments, ctx);
                transformedExpr =
                    sql.FunctionExpr(sql.SingleNameExpr("TO_NUMBER"),
                        sql.ArgumentList(_arguments));
            }
            else if (!string.IsNullOrEmpty(format))
            {
                // The argument order is operand, converted format, then any precision and scale
                // added by ValidateTargetType.
                string formatString = NumberFormatConvertUtils.Instance.ConvertNumberFormat(format, isNumeric: true);
                _arguments.Add(sql.Argument(sql.LiteralExpr(sql.Literal(formatString))));
                ValidateTargetType(targetType, ref _arguments, ctx);
                transformedExpr =
                    sql.FunctionExpr(sql.SingleNameExpr("TO_NUMBER"),
                        sql.ArgumentList(_arguments));
                transformedExpr = CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, transformedExpr, ctx);
            }
            else if (targetType != null && node is TdCast)
            {
                var type = targetType.Value == SqlType.Float
                    ? "TO_DOUBLE"
                    : "TO_NUMBER";
                if (targetType.Value != SqlType.Float
                    && targetType is SqlSimpleDataType sqlSimpleDT
                    && sqlSimpleDT.DataTypeSize is { HasValue: true } argumens)
                {
                    _arguments.Add(sql.Argument(sql.LiteralExpr(((SqlLiteralPrecision)argumens.Value.Precision.Value).Precision)));
                    if (argumens.Value.Scale.HasValue)
                    {
                        _arguments.Add(sql.Argument(sql.LiteralExpr(((SqlLiteralPrecision)argumens.Value.Scale.Value).Precision)));
                    }
                }
                transformedExpr =
                    sql.FunctionExpr(sql.SingleNameExpr(type),
                        sql.ArgumentList(_arguments));
            }
            return
                CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Real, ctx, ref transformedExpr);
        }

        /// <summary>
        /// Requires a colon-grouped digit picture and no enclosing cast consumer. It is then true
        /// when the value's receiver reads it as numeric or the cast sits in a statement
        /// projection.
        /// </summary>
        private static bool ReadsColonGroupedDigitsAsNumber(string format, T12ToSnowReplacerContext ctx)
        {
            if (!TdColumnFormatHelper.IsColonGroupedDigitPicture(format)
                || CastSpecificationUtils.IsEnclosingCastConsumer(ctx))
            {
                return false;
            }

            return TdFormatPictureReceiver.ReadsValueAs(ctx, CastSpecificationUtils.IsTypeNumeric)
                || TdFormatCastConsumer.IsStatementProjection(ctx);
        }

        /// <summary>
        /// Builds REPLACE(operand, ':') so that text like '12:34:56' reaches TO_NUMBER as 123456.
        /// </summary>
        private static SqlExpr RemoveColons(SqlExpr operand)
        {
            List<SqlArgumentBase> replaceArguments = new List<SqlArgumentBase>()
            {
                sql.Argument(operand),
                sql.Argument(sql.LiteralExpr(sql.Literal(':')))
            };
            return sql.FunctionExpr(sql.SingleNameExpr("REPLACE"),
                sql.ArgumentList(replaceArguments));
        }

        /// <summary>
        /// Wraps only a literal with plain decimal text in TO_NUMBER with its exact precision and
        /// scale. For example, '-012.50' becomes TO_NUMBER('-012.50', 4, 2); anything else is
        /// returned unchanged.
        /// </summary>
        private static SqlExpr ExactDecimalOrOriginal(SqlExpr operand)
        {
            if (operand is not SqlLiteralExpr literalExpr
                || !TryGetDecimalPrecision(literalExpr.Literal.Text, out int precision, out int scale))
            {
                return operand;
            }

            List<SqlArgumentBase> numberArguments = new List<SqlArgumentBase>()
            {
                sql.Argument(operand),
                sql.Argument(sql.LiteralExpr(sql.Literal(precision))),
                sql.Argument(sql.LiteralExpr(sql.Literal(scale)))
            };
            return sql.FunctionExpr(sql.SingleNameExpr("TO_NUMBER"),
                sql.ArgumentList(numberArguments));
        }

        /// <summary>
        /// Quotes, surrounding spaces and one leading sign are removed first. Text with no dot, no
        /// fractional digits or non-digit characters fails. An empty integer part counts as "0", so
        /// '.5' gives precision 2 and scale 1. Leading zeros are not counted, and precision above
        /// 38 fails.
        /// </summary>
        private static bool TryGetDecimalPrecision(string literalText, out int precision, out int scale)
        {
            precision = 0;
            scale = 0;
            string text = literalText.Trim().Trim('\'');
            if (text.StartsWith('+') || text.StartsWith('-'))
            {
                text = text.Substring(1);
            }

            int dotIndex = text.IndexOf('.');
            if (dotIndex < 0)
            {
                return false;
            }

            string integerPart = text.Substring(0, dotIndex);
            string fractionalPart = text.Substring(dotIndex + 1);
            if (integerPart.Length == 0)
            {
                integerPart = "0";
            }

            if (!IsAllDigits(integerPart) || fractionalPart.Length == 0 || !IsAllDigits(fractionalPart))
            {
                return false;
            }

            string significantIntegerPart = integerPart.TrimStart('0');
            if (significantIntegerPart.Length == 0)
            {
                significantIntegerPart = "0";
            }

            precision = significantIntegerPart.Length + fractionalPart.Length;
            scale = fractionalPart.Length;
            return precision <= 38;
        }

        private static bool IsAllDigits(string text)
        {
            foreach (char character in text)
            {
                if (!char.IsDigit(character))
                {
                    return false;
                }
            }

            return true;
        }

        /// <summary>
        /// Only character, N and Nl string literals count; any other expression or literal kind is
        /// rejected.
        /// </summary>
        private static bool OperandIsKnownStringLiteral(SqlExpr operand)
        {
            if (operand is SqlLiteralExpr literalExpr)
            {
                var kind = literalExpr.Literal.Kind;
                return kind == Miberia.AnsiSql.AST.LiteralKind.CharacterString
                    || kind == Miberia.AnsiSql.AST.LiteralKind.NLiteral
                    || kind == Miberia.AnsiSql.AST.LiteralKind.NlString;
            }

            return false;
        }

        /// <summary>
        /// Appends precision and scale to the argument list in place. Approximate types, and
        /// NUMBER/DECIMAL with an undefined precision, get the defaults. NUMBER/DECIMAL with a
        /// literal precision gets that precision plus its scale when present. Every other type adds
        /// nothing.
        /// </summary>
        private static void ValidateTargetType(SqlDataType targetType, ref List<SqlArgumentBase> arguments, T12ToSnowReplacerContext ctx)
        {
            if (targetType == null)
            {
                return;
            }

            if (aproxNumericTypes.Contains(targetType.GetName(NameFormat.TypeNameUpper)))
            {
                AddDefaultPrecision(arguments, ctx);
                return;
            }

            if (!numericWithPrecisionTypes.Contains(targetType.GetName(NameFormat.TypeNameUpper))
                || targetType is not SqlSimpleDataType simpleDataType
                || !simpleDataType.DataTypeSize.HasValue)
            {
                return;
            }

            if (simpleDataType.DataTypeSize.Value.TypePrecision is TdPrecisionIntegerUndefined)
            {
                AddDefaultPrecision(arguments, ctx);
                return;
            }

            if (simpleDataType.DataTypeSize.Value.TypePrecision is not SqlLiteralPrecision literalPrecision)
            {
                return;
            }

            arguments.Add(sql.Argument(sql.Argument(sql.LiteralExpr(literalPrecision.Precision))));
            if (simpleDataType.DataTypeSize.Value.Scale.HasValue)
            {
                arguments.Add(sql.Argument(sql.LiteralExpr((simpleDataType.DataTypeSize.Value.TypeScale as SqlLiteralPrecision)?.Precision)));
            }
        }

        /// <summary>
        /// Reads the configured scale for string-to-approximate-number casts; when it does not
        /// parse as an integer, for example if it is unset, 10 is used.
        /// </summary>
        private static int GetStringToNumericFormat(T12ToSnowReplacerContext ctx)
        {
            if (int.TryParse(ctx.CastTransformationObject.CharacterToApproximateNumber, out int scale))
            {
                return scale;
            }

            return 10;
        }

        /// <summary>
        /// Appends precision 38 and the configured scale, so with no setting the call becomes
        /// TO_NUMBER(x, 38, 10).
        /// </summary>
        private static void AddDefaultPrecision(List<SqlArgumentBase> arguments, T12ToSnowReplacerContext ctx)
        {
            SqlEmit _sql = SqlEmit.Instance;
            arguments.Add(_sql.Argument(_sql.LiteralExpr(_sql.Literal(38))));
            arguments.Add(_sql.Argument(_sql.LiteralExpr(_sql.Literal(GetStringToNumericFormat(ctx)))));
        }
    }
}
