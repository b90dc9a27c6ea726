/*
 * Rewrites a binary minus whose operands involve DATE or TIMESTAMP types into target SQL,
 * supplying the operator, the plain emitter and the per-case emitters that
 * OraDateOperationBaseReplacer overrides expect. TryEmitUdf picks the output from the resolved
 * operand types and the node's shape: an EwI marker, a DATEDIFF_UDF or TIMESTAMP_DIFF_UDF call, an
 * inline seconds-based DATEDIFF divided into days, the date-diff function, or a date-plus-seconds
 * expression. Checks that must see the untransformed source, such as typed ETL variable
 * placeholders and sub-day precision, read ctx.OriginalNode, while the emitted SQL is built from
 * the current node.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;
using Zenletia.Common.Tools;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Miberia.AnsiSql.Tools;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using static Miberia.Snow.Common.FunctionArgumentUtils;
using Miberia.Snow.Issues;
using Miberia.Snow.Assessment;
using Miberia.Ora.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.Snow.OraToSnow.Operators
{
    /// <summary>
    /// Handles subtraction operations involving dates.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraSubtractionWithDatesReplacer : OraDateOperationBaseReplacer
    {
        /// <summary>
        /// Name of the helper function called when a TIMESTAMP takes part on either side.
        /// </summary>
        private const string TimestampDiffUdf = "TIMESTAMP_DIFF_UDF";
        /// <summary>
        /// Name of the helper function for DATE differences that may carry a hidden time part; its
        /// script file is named alongside it at each call.
        /// </summary>
        private const string DateDiffUdf = "DATEDIFF_UDF";

        private const string Second = "second";
        /// <summary>
        /// Seconds in one day, used to turn a second count into fractional days, e.g. 129600
        /// seconds / 86400 = 1.5 days.
        /// </summary>
        private const int SecondsPerDay = 86400;

        /// <summary>
        /// With AllowDefault set, MEF passes null for any dependency that has no export.
        /// </summary>
        [ImportingConstructor]
        public OraSubtractionWithDatesReplacer(
            [Import(AllowDefault = true)] IOraSymbolTypeHelper symbolTypeHelper,
            [Import(AllowDefault = true)] IOraAdditionOrSubtractionWithDatesUtils dateOperationUtils,
            [Import(AllowDefault = true)] OraConversionService conversionFlagsService,
            [Import(AllowDefault = true)] IMigrationDataService migrationDataService)
            : base(symbolTypeHelper, dateOperationUtils, conversionFlagsService, migrationDataService)
        {
        }

        protected override string HandledOperator => "-";

        /// <summary>
        /// The parameters arrive as right then left, so the operands are put back in source order
        /// here.
        /// </summary>
        protected override SqlExpr EmitOperation(SqlBinaryOperation node, SqlExpr result, SqlExpr rightValue, SqlExpr leftValue)
        {
            return Sql.Minus(leftValue, rightValue);
        }

        /// <summary>
        /// Date-minus-number pairs reuse the same emitter as the numeric cases in TryEmitUdf.
        /// </summary>
        protected override SqlExpr EmitDateNumberUdf((SqlSymbolType?, SqlSymbolType?) symbolTypes, SqlBinaryOperation node, OraToSnowContext ctx)
        {
            return EmitDateMinusNumber(node, ctx);
        }

        protected override bool SupportsDateNumberOperandOrder((SqlSymbolType?, SqlSymbolType?) symbolType)
        {
            // Only a date-typed left operand is accepted, so NUMBER - DATE is not treated as a
            // supported order.
            return SymbolTypeHelper.IsDateType(symbolType.Item1);
        }

        protected override SqlExpr TryEmitUdf((SqlSymbolType?, SqlSymbolType?) symbolTypes, SqlBinaryOperation node, OraToSnowContext ctx)
        {
            // Date-difference shapes that contain a typed ETL variable placeholder are not
            // converted; they are sent to EmitEwi before any other branch can claim them.
            if ((IsDateSubtraction(symbolTypes) || IsDateSubtractionWithTruncatedDate(symbolTypes, node) || IsTimestampAndDateOperation(symbolTypes)) &&
                ctx.OriginalNode is SqlBinaryOperation originalBinary &&
                HasTypedEtlVariablePlaceholderOperand(ctx))
            {
                SqlSymbolType leftType = symbolTypes.Item1;
                SqlSymbolType rightType = symbolTypes.Item2;

                // The placeholder side's resolved type is replaced with null before being handed
                // to EmitEwi.
                if (IsTypedEtlVariablePlaceholder(originalBinary.Left, ctx))
                    leftType = null;

                if (IsTypedEtlVariablePlaceholder(originalBinary.Right, ctx))
                    rightType = null;

                return DateOperationUtils.EmitEwi(node, (leftType, rightType), ctx);
            }

            // DATE - DATE and DATE - TRUNC(...) are handled together; the order of the checks
            // below decides which output is used.
            if (IsDateSubtraction(symbolTypes) || IsDateSubtractionWithTruncatedDate(symbolTypes, node))
            {
                // An operand that converts text with a format carrying time of day is sent to
                // EmitEwi instead of being converted.
                if (HasTimeBearingDateConversionOperand(node))
                    return DateOperationUtils.EmitEwi(node, symbolTypes, ctx);

                // Precision is judged on the original node, because only non-literal operands can
                // hide a time part.
                if (ctx.OriginalNode is SqlBinaryOperation datesPair &&
                    HasPotentialSubDayPrecision(datesPair))
                {
                    if (IsInsideSnowScriptFunction(ctx))
                        return EmitSnowScriptDateDifference(symbolTypes, datesPair, node, ctx);

                    // In a column default only pure DATE - DATE gets inline arithmetic; DATE -
                    // TRUNC(...) falls through to the UDF.
                    if (IsDateSubtraction(symbolTypes) && IsInsideColumnDefault(ctx))
                        return EmitFractionalDayDifference(node, ctx);

                    return DateOperationUtils.EmitUdf(node, DateDiffUdf, ctx, "DATEDIFF_UDF.sql");
                }

                // Reached when both operands are literals or literal-format conversions, which
                // carry no hidden time, so the plain date-diff function is enough.
                return DateOperationUtils.EmitDateDiffFunction(node);
            }

            // TIMESTAMP/DATE, DATE/TIMESTAMP and TIMESTAMP/TIMESTAMP pairs; DATE/DATE was already
            // taken above.
            if (IsTimestampAndDateOperation(symbolTypes))
                return DateOperationUtils.EmitUdf(node, TimestampDiffUdf, ctx);

            // Catches pairs not claimed above, such as a DATE or TIMESTAMP minus a DECIMAL, and
            // DATE minus FLOAT.
            if (IsDateOrTimestampSubtraction(symbolTypes) || IsDateSubtractionFloat(symbolTypes))
                return EmitDateMinusNumber(node, ctx);

            // Null tells the caller this replacer produced nothing for these types.
            return null;
        }

        private static bool IsInsideSnowScriptFunction(OraToSnowContext ctx)
        {
            return ctx.ProceduralContext.To(ProceduralScope.ProceduralObjectKind.Function, TargetLanguages.SnowScript);
        }

        private static bool IsInsideColumnDefault(OraToSnowContext ctx)
        {
            // Either the source dialect's DEFAULT clause or the ANSI default constraint counts as
            // a column default.
            var ancestors = ctx.GetParents();
            return ancestors.HasOfType<OraDefaultClause>(ctx) ||
                   ancestors.HasOfType<SqlDefaultColumnConstraint>(ctx);
        }

        /// <summary>
        /// The type passed in for a TRUNC operand describes the call, so for DATE - TRUNC(x) the
        /// type of x is resolved from the original node to choose the output.
        /// </summary>
        private SqlExpr EmitSnowScriptDateDifference((SqlSymbolType?, SqlSymbolType?) symbolTypes, SqlBinaryOperation originalNode, SqlBinaryOperation node, OraToSnowContext ctx)
        {
            if (IsDateSubtraction(symbolTypes))
                return EmitFractionalDayDifference(node, ctx);

            var truncatedArgumentType = ResolveTruncArgumentType(originalNode.Right, ctx);
            if (IsDateOrTimestamp(truncatedArgumentType))
                return EmitFractionalDayDifference(node, ctx);

            // TRUNC of a number yields a number, so the expression is a date minus a day count.
            if (SymbolTypeHelper.IsNumericType(truncatedArgumentType))
                return EmitDateMinusNumber(node, ctx);

            return DateOperationUtils.EmitUdf(node, DateDiffUdf, ctx, "DATEDIFF_UDF.sql");
        }

        private SqlExpr EmitDateMinusNumber(SqlBinaryOperation node, OraToSnowContext ctx)
        {
            // Placeholder detection uses the original node, since the current right operand may
            // already be rewritten.
            var rightIsTypedEtlVariable = ctx.OriginalNode is SqlBinaryOperation originalBinary &&
                                          IsTypedEtlVariablePlaceholder(originalBinary.Right, ctx);
            var hasTypedEtlVariable = HasTypedEtlVariablePlaceholderOperand(ctx);

            // Outside a SnowScript function and without placeholders the UDF is used; the inline
            // form below is only built in those two cases.
            if (!IsInsideSnowScriptFunction(ctx) && !hasTypedEtlVariable)
                return DateOperationUtils.EmitUdf(node, DateDiffUdf, ctx, "DATEDIFF_UDF.sql");

            var adjustedRight = node.Right;
            // Compound right operands are wrapped, e.g. a + b becomes (a + b) so the whole sum
            // stays one value; a placeholder is wrapped even when it is a simple name, unless it
            // is already parenthesized.
            var needsParenthesis = (rightIsTypedEtlVariable &&
                                      adjustedRight is not SqlParenthesizedExpr) ||
                                      adjustedRight is not (
                                          SqlExprName or
                                          SqlHostParameterName or
                                          SqlLiteralExpr or
                                          SqlFunctionExpr or
                                          SqlParenthesizedExpr);

            if (needsParenthesis)
            {
                adjustedRight = Sql.ParenthesizedExpr(
                    Sequence.Create<SqlExpr, SqlComma>(adjustedRight));
            }

            // The left date, the possibly wrapped right value and the current node go to
            // EmitDateAddSeconds.
            return DateOperationUtils.EmitDateAddSeconds(node.Left, adjustedRight, true, node, ctx);
        }

        /// <summary>
        /// Builds CAST(DATEDIFF(second, right, left) AS FLOAT) / 86400; right comes first so a
        /// later left gives a positive result, e.g. 36 hours apart gives 129600 / 86400 = 1.5.
        /// </summary>
        private static SqlExpr EmitFractionalDayDifference(SqlBinaryOperation node, OraToSnowContext ctx)
        {
            var datesArgs = new List<SqlArgumentBase>(3)
            {
                Sql.Argument(Sql.SingleNameExpr(Sql.Ident(Second))),
                Sql.Argument(node.Right),
                Sql.Argument(node.Left)
            };

            var argumentList = Sql.ArgumentList(datesArgs);
            var datediffFunction = Sql.FunctionExpr(Sql.SingleNameExpr(Sql.Ident("DATEDIFF")), argumentList);
            // The cast makes the quotient a floating-point value, so part days are kept.
            var castedDatediff = Sql.ExplicitCast(datediffFunction, Sql.SimpleDataType(Sql.TypeAliasKeyword(SqlTypeAlias.Float)));
            var divided = Sql.Div(castedDatediff, Sql.SignedNumericLiteral(Sql.Literal((Miberia.AnsiSql.AST.LiteralValue)SecondsPerDay)));

            // Carries the source node's decorations over to the new division node.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(divided, node, true);
            return divided;
        }

        /// <summary>
        /// Check if an expression is in the form DATE - DATE.
        /// </summary>
        private bool IsDateSubtraction((SqlSymbolType?, SqlSymbolType?) symbolTypes)
        {
            return symbolTypes.Item1?.Value == SqlType.Date &&
                   symbolTypes.Item2?.Value == SqlType.Date;
        }

        /// <summary>
        /// Check if an expression is in the form DATE - TRUNC(...).
        /// </summary>
        private bool IsDateSubtractionWithTruncatedDate((SqlSymbolType?, SqlSymbolType?) symbolTypes, SqlBinaryOperation node)
        {
            return symbolTypes.Item1?.Value == SqlType.Date &&
                   IsTruncatedDate(node.Right);
        }

        /// <summary>
        /// Check if an expression is in the form DATE - FLOAT.
        /// </summary>
        private bool IsDateSubtractionFloat((SqlSymbolType?, SqlSymbolType?) symbolTypes)
        {
            return symbolTypes.Item1?.Value == SqlType.Date &&
                   symbolTypes.Item2?.Value == SqlType.Float;
        }

        /// <summary>
        /// DATE or TIMESTAMP on the left with DATE, TIMESTAMP or DECIMAL on the right.
        /// </summary>
        private bool IsDateOrTimestampSubtraction((SqlSymbolType?, SqlSymbolType?) symbolTypes)
        {
            return IsDateOrTimestamp(symbolTypes.Item1) &&
                   (IsDateOrTimestamp(symbolTypes.Item2) || symbolTypes.Item2?.Value == SqlType.Decimal);
        }
        
        /// <summary>
        /// True when either operand is a conversion whose format includes a time of day.
        /// </summary>
        private static bool HasTimeBearingDateConversionOperand(SqlBinaryOperation node)
        {
            return OraDateFormatLiteral.IsTimeBearingDateConversion(node.Left) ||
                   OraDateFormatLiteral.IsTimeBearingDateConversion(node.Right);
        }

        /// <summary>
        /// A null node counts as having no sub-day precision; otherwise either side is enough.
        /// </summary>
        private static bool HasPotentialSubDayPrecision(SqlBinaryOperation node)
        {
            return node != null &&
                   (HasPotentialSubDayPrecision(node.Left) || HasPotentialSubDayPrecision(node.Right));
        }

        private static bool HasPotentialSubDayPrecision(SqlExpr expr)
        {
            // Wrappers matched by OraNumToDsIntervalShape are removed first so the test looks at
            // the inner operand.
            var unwrapped = OraNumToDsIntervalShape.Unwrap(expr);
            if (IsDateConversionWithLiteralFormat(unwrapped))
                return false;

            // A constant cannot express Ora's hidden date precision. Keep this
            // conservative: non-literal DATE expressions and function calls use DATEDIFF_UDF.
            return unwrapped is not SqlLiteralExpr;
        }

        private static bool IsDateConversionWithLiteralFormat(SqlExpr expr)
        {
            return OraDateFormatLiteral.TryGetConversionFormat(expr, out _);
        }

        /// <summary>
        /// Applies the same tests as the inline fractional DATE - DATE output, using a
        /// caller-supplied symbol lookup instead of a context; it does not check column-default or
        /// SnowScript scope.
        /// </summary>
        internal static bool IsFractionalDayDateSubtraction(
            SqlExpr expr,
            Func<ISymbolKey, ISymbol> getSymbol)
        {
            if (expr is not SqlBinaryOperation binaryOp ||
                binaryOp.Operator?.Kind != Miberia.AnsiSql.AST.Operator.Minus ||
                HasTimeBearingDateConversionOperand(binaryOp) ||
                !HasPotentialSubDayPrecision(binaryOp))
            {
                return false;
            }

            // Both types are resolved afresh, with no recursion context, after the cheaper shape
            // checks have passed.
            var leftType = OraTypeSolver.Instance.GetType(
                binaryOp.Left,
                getSymbol,
                recursionContext: null);
            var rightType = OraTypeSolver.Instance.GetType(
                binaryOp.Right,
                getSymbol,
                recursionContext: null);

            return leftType?.Value == SqlType.Date &&
                   rightType?.Value == SqlType.Date;
        }

        private static bool IsTruncatedDate(SqlExpr expr)
        {
            // Matches TRUNC by name, ignoring case, after removing OraNumToDsIntervalShape
            // wrappers.
            return OraNumToDsIntervalShape.Unwrap(expr) is SqlFunctionExpr functionExpr &&
                   functionExpr.GetFunctionName()?.Equals("TRUNC", StringComparison.OrdinalIgnoreCase) == true;
        }

        private static SqlSymbolType ResolveTruncArgumentType(SqlExpr expr, OraToSnowContext ctx)
        {
            var unwrapped = OraNumToDsIntervalShape.Unwrap(expr);
            // Returns null when the expression is not a TRUNC call or has no first argument.
            if (unwrapped is not SqlFunctionExpr functionExpr ||
                !IsTruncatedDate(functionExpr) ||
                functionExpr.GetArgumentAt(0)?.GetExpression() is not {} firstArgument)
            {
                return null;
            }

            return OraTypeSolver.Instance.GetType(
                firstArgument,
                key => ctx.SymbolResolver.GetSymbol(key),
                recursionContext: null);
        }

        /// <summary>
        /// Check if an expression combines a TIMESTAMP with a DATE or TIMESTAMP.
        /// </summary>
        private bool IsTimestampAndDateOperation((SqlSymbolType?, SqlSymbolType?) symbolTypes)
        {
            // Matches the type pair as a tuple; null types fall to the default and give false.
            return (symbolTypes.Item1?.Value, symbolTypes.Item2?.Value) switch
            {
                (SqlType.Timestamp, SqlType.Date) => true,
                (SqlType.Date, SqlType.Timestamp) => true,
                (SqlType.Timestamp, SqlType.Timestamp) => true,
                _ => false
            };
        }
    }
}
