/*
 * Rewrites a cast from a date to a string, when the operand carries no format of its own, into a
 * TO_CHAR call. The picture comes from the enclosing Teradata cast's format when all of its
 * elements can be transformed. Otherwise it comes from the session date format: YYYY-MM-DD when
 * ANSIDATE rendering applies, or else the configured default. CHAR(8) targets get a two-digit-year
 * or digits-only picture. The ANSIDATE choice is computed once per original cast and cached as a
 * decoration, so the transformation and the warning pass both read the same answer.
 */
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Utils.FormatTransformer;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;
using Miberia.T12Data.SymbolTable;
using System;
using System.Collections.Generic;

namespace Miberia.Snow.T12ToSnow
{
    /// <summary>
    /// Util class to handle Cast from Date to String
    /// Tries to apply TO_CHAR over dates using the format provided in the Cast node.
    /// In case no format is provided, the default session format is used.
    /// </summary>
    public static class CastDateToString
    {
        /// <summary>
        /// Display picture for CHAR(8) targets read as text, such as 07/10/27.
        /// </summary>
        private const string IntegerDateDisplayFormat = "YY/MM/DD";
        /// <summary>
        /// Digits-only picture for CHAR(8) targets that a numeric cast reads back.
        /// </summary>
        private const string IntegerDateDigitFormat = "YYMMDD";
        private const int IntegerDateDisplayWidth = 8;

        /// <summary>
        /// Its predefined single-name table tells built-in date names apart from column names.
        /// </summary>
        private static readonly TdMappings Mappings = new TdMappings();

        /// <summary>
        /// Matched case-insensitively, so Max and max are both unwrapped.
        /// </summary>
        private static readonly HashSet<string> MinMaxFunctionNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase) { "MAX", "MIN" };

        /// <summary>
        /// Cached as an int decoration and cast back when read, so reordering the members would
        /// change what already cached values mean.
        /// </summary>
        private enum AnsiDateSessionRendering
        {
            Default,
            AnsiDate,
            NotApplied
        }

        /// <summary>
        /// Let you know if an Cast expression is to convert a Date to String
        /// </summary>
        /// <param name="node">The node being visited</param>
        /// <returns>true if a cast date to string, false otherwise</returns>
        public static bool IsCastDateToString(SqlCast node, SqlType type, T12ToSnowReplacerContext ctx)
        {
            // A cast whose operand has its own format is left to other handlers.
            return CastSpecificationUtils.IsTypeDate(type) 
                && CastSpecificationUtils.IsTargetString(node)
                && string.IsNullOrEmpty(CastSpecificationUtils.GetDateOperandFormat(node, ctx));
        }

        /// <summary>
        /// Adds the warning only; the expression is returned exactly as it was passed in.
        /// </summary>
        public static SqlExpr MarkAnsiDateSessionNotApplied(SqlCast node, SqlType operandType, SqlExpr newNode, T12ToSnowReplacerContext ctx, Miberia.Snow.Assessment.IEwiProcessor ewiProcessor)
        {
            if (IsCastDateToString(node, operandType, ctx)
                && GetAnsiDateSessionRendering(node, ctx) == AnsiDateSessionRendering.NotApplied)
            {
                // Informational EWI only; the rendering is not changed here.
                ewiProcessor.AddEwiDecoration(newNode, ctx, IssueName.CastFormatUnsupported);
            }

            return newNode;
        }

        /// <summary>
        /// Will transform a Cast expression that is from Date to String
        /// </summary>
        /// <param name="node">The node being visited</param>
        /// <param name="ctx">The context</param>
        /// <returns>The new expression.</returns>
        public static SqlExpr TransformCastDateToString(SqlCast node, T12ToSnowReplacerContext ctx)
        {   
            SqlEmit emit = SqlEmit.Instance;
            SqlExpr operandExpr = CastSpecificationUtils.ObtainCastOperandExpr(node);

            // With no operand to format, the cast is returned unchanged.
            if (operandExpr == null)
            {
                return node;
            }

            string format = GetFormatAttribute(node, ctx);

            // When a numeric cast wraps this CHAR(8) cast, TO_CHAR is emitted directly with the
            // digits picture, so the outer numeric conversion parses plain digits.
            if (UsesIntegerDateDigitPicture(node, ctx, format))
            {
                SqlFunctionExpr integerDateExpr = emit.FunctionExpr(
                    emit.SingleNameExpr("TO_CHAR"),
                    emit.ArgumentList(new List<SqlArgumentBase>
                    {
                        emit.Argument(operandExpr),
                        emit.Argument(emit.LiteralExpr(format))
                    }));

                // The node is registered as VARCHAR before the format comment check, so that check
                // works on the registered expression.
                integerDateExpr = CastSpecificationUtils.RegisterNodeWithComments(node, SqlType.Varchar, ctx, ref integerDateExpr);

                return CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, integerDateExpr, ctx);
            }

            // All other pictures go through the shared date-time TO_CHAR builder.
            SqlExpr toStringMethodDates = CastSpecificationUtils.CreateToStringMethodDateTimes(node, ctx, emit, operandExpr, format);

            return CastSpecificationUtils.CheckIfFormatCommentIsNeeded(node, toStringMethodDates, ctx);
        }

        /// <summary>
        /// Picks the TO_CHAR picture:
        ///   1. A Teradata CAST format whose elements are all supported, transformed to the
        ///      target format.
        ///   2. Otherwise the session date format the operand would render in: ANSIDATE
        ///      ("YYYY-MM-DD") when it applies, or the default date format, adjusted for
        ///      CHAR(8) targets.
        /// </summary>
        private static string GetFormatAttribute(SqlCast node, T12ToSnowReplacerContext ctx)
        {
            // Only a format on a TdCast parent is considered; other parents fall through to the
            // session format.
            if (ctx.Parent is TdCast originalCast)
            {
                string format = CastSpecificationUtils.ObtainCastFormat(originalCast);

                // A format with any unsupported element is ignored here, and the session format is
                // used instead.
                if (!string.IsNullOrEmpty(format) &&
                    !FormatTransformer.HasUnsupportedFormatElements(format, new TdDatetimeFormatInformationProvider()))
                {
                    // The format is marked for removal without a warning because the rendered
                    // picture replaces it.
                    TdDecorations.SetDecorationShouldRemoveCastFormatWithoutWarning(originalCast, ctx.ItemInstance);

                    return FormatTransformer.TransformFormat(format, new TdDatetimeFormatInformationProvider(), true);
                }
            }

            string dataformat = GetSessionDateFormat(node, ctx);

            if (IsIntegerDateCharTarget(node))
            {
                // Example: with the default YYYY/MM/DD and a text consumer, the picture becomes
                // YY/MM/DD.
                return FormatForIntegerDateChar(dataformat, IsIntegerDateCharTargetNumericParent(node, ctx));
            }

            return dataformat;
        }

        private static string GetSessionDateFormat(SqlCast node, T12ToSnowReplacerContext ctx)
        {
            return GetAnsiDateSessionRendering(node, ctx) == AnsiDateSessionRendering.AnsiDate
                ? "YYYY-MM-DD"
                : ctx.CastTransformationObject.DefaultDateFormat;
        }

        private static AnsiDateSessionRendering GetAnsiDateSessionRendering(SqlCast node, T12ToSnowReplacerContext ctx)
        {
            // The cache is keyed on the pre-replacement cast when there is one, so a rewritten
            // copy still finds the same decoration.
            SqlCast originalNode = node;
            if (ctx.OriginalNode is SqlCast replaceOriginalNode)
            {
                originalNode = replaceOriginalNode;
            }

            // A cached value wins, so the computation below runs at most once per original cast.
            if (TdDecorations.GetAnsiDateSessionRendering(originalNode, ctx.ItemInstance) is int decoratedRendering)
            {
                return (AnsiDateSessionRendering)decoratedRendering;
            }

            AnsiDateSessionRendering rendering = ComputeAnsiDateSessionRendering(originalNode, ctx);
            TdDecorations.SetAnsiDateSessionRendering(originalNode, ctx.ItemInstance, (int)rendering);
            return rendering;
        }

        private static AnsiDateSessionRendering ComputeAnsiDateSessionRendering(SqlCast originalCast, T12ToSnowReplacerContext ctx)
        {
            // Casts not marked as ANSIDATE-session casts keep the default format.
            if (!TdDecorations.IsAnsiDateSessionCast(originalCast, ctx.ItemInstance))
            {
                return AnsiDateSessionRendering.Default;
            }

            SqlExpr operand = CastSpecificationUtils.ObtainCastOperandExpr(originalCast);
            if (operand == null)
            {
                // Without an operand the ANSIDATE rendering cannot be confirmed, so it is reported
                // as not applied.
                return AnsiDateSessionRendering.NotApplied;
            }

            // Parentheses and nested MAX or MIN calls are peeled away, so that MAX((MIN(d))) is
            // judged as d.
            operand = CastSpecificationUtils.UnwrapSingleElementParentheses(operand);
            while (GetMinOrMaxArgument(operand) is { } minMaxArgument)
            {
                operand = CastSpecificationUtils.UnwrapSingleElementParentheses(minMaxArgument);
            }

            // A name that resolves to a column owned by a table uses the default format. Any other
            // name, including one with no resolved column symbol, is reported as not applied.
            if (operand is SqlExprName operandName && !IsBuiltInDateName(operandName))
            {
                IColumnSymbol column = TdToSnowTransformationUtilities.GetColumnSymbol(ctx, operandName);
                return column?.Parent is ITableSymbol
                    ? AnsiDateSessionRendering.Default
                    : AnsiDateSessionRendering.NotApplied;
            }

            // Subqueries and deferred casts are not applied. Anything else, such as literals or
            // predefined date names, renders as ANSIDATE.
            return operand is SqlSubQuery || TdDecorations.IsAnsiDateSessionDeferredCast(originalCast, ctx.ItemInstance)
                ? AnsiDateSessionRendering.NotApplied
                : AnsiDateSessionRendering.AnsiDate;
        }

        /// <summary>
        /// Returns the single argument of a MAX or MIN call, or null otherwise.
        /// </summary>
        private static SqlExpr GetMinOrMaxArgument(SqlExpr expr)
        {
            // Only a call with exactly one argument qualifies; MAX(a, b) returns null and stops
            // the unwrapping loop.
            if (expr is SqlFunctionExpr function
                && function.ArgumentList?.Arguments is { Count: 1 }
                && MinMaxFunctionNames.Contains(function.GetNodeName()))
            {
                // Returns null when the argument is not a regular one, which also ends the loop.
                return function.ArgumentList.Arguments[0].ToRegularArgument()?.Expr;
            }

            return null;
        }

        private static bool IsBuiltInDateName(SqlExprName name)
        {
            // True only for an unqualified name whose predefined type is DATE.
            return name is SqlSingleNameExpr single
                && Mappings.PredefinedSingleAccess.TryGetValue(single.Name.Text, out SqlSymbolType type)
                && type == SqlPredefinedTypes.Date;
        }

        /// <summary>
        /// CHAR(8) YYMMDD is a numeric value with a display format, not a text value display.
        /// Use the two-digit-year display picture for ordinary text consumers, and plain
        /// YYMMDD for numeric consumers.
        /// </summary>
        internal static string FormatForIntegerDateChar(string defaultDateFormat, bool numericConsumer)
        {
            // A numeric consumer always gets the digits picture, whatever the session format is.
            if (numericConsumer)
            {
                return IntegerDateDigitFormat;
            }

            // An empty format, YYYY/MM/DD or YY/MM/DD gives YY/MM/DD. Any other format, such as
            // YYYY-MM-DD, is kept as it is.
            return string.IsNullOrEmpty(defaultDateFormat)
                || defaultDateFormat.Equals("YYYY/MM/DD", StringComparison.OrdinalIgnoreCase)
                || defaultDateFormat.Equals(IntegerDateDisplayFormat, StringComparison.OrdinalIgnoreCase)
                ? IntegerDateDisplayFormat
                : defaultDateFormat;
        }

        private static bool UsesIntegerDateDigitPicture(SqlCast node, T12ToSnowReplacerContext ctx, string format)
        {
            // Requires both the digits picture and a numeric parent cast; a transformed cast
            // format equal to YYMMDD with no numeric parent takes the general path.
            return format == IntegerDateDigitFormat
                && IsIntegerDateCharTargetNumericParent(node, ctx);
        }

        private static bool IsIntegerDateCharTargetNumericParent(SqlCast node, T12ToSnowReplacerContext ctx)
        {
            // The parent must itself be a cast with a numeric target, for example CAST(CAST(d AS
            // CHAR(8)) AS INTEGER).
            return IsIntegerDateCharTarget(node)
                && ctx.Parent is SqlCast parentCast
                && CastSpecificationUtils.IsTargetNumeric(parentCast);
        }

        private static bool IsIntegerDateCharTarget(SqlCast node)
        {
            // A missing target type yields an empty name, which fails the check below.
            string targetName = CastSpecificationUtils.GetTargetDataType(node)?.GetName(NameFormat.SqlForm) ?? string.Empty;
            if (!targetName.Equals("CHAR", StringComparison.OrdinalIgnoreCase)
                && !targetName.Equals("CHARACTER", StringComparison.OrdinalIgnoreCase))
            {
                return false;
            }

            // A missing width counts as 0, so only an explicit width of 8 qualifies. CHAR(8) and
            // CHARACTER(8) qualify; VARCHAR(8) and CHAR(10) do not.
            return CastSpecificationUtils.GetStringTargetWidth(node).GetValueOrDefault() == IntegerDateDisplayWidth;
        }
    }
}
