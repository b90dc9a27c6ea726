/*
 * Rewrites an addition or subtraction whose operand is an interval literal multiplied or divided
 * by a value into date functions of the target dialect. IsApplicable and NewNode both split the
 * node through TryGetBinaryOperationData into the datetime side, the multiplier and the interval
 * literal. Datetime minus one second times EXTRACT(SECOND FROM the same datetime) becomes
 * DATE_TRUNC('MINUTE', datetime). Every other match becomes a chain of DATEADD calls, one per
 * non-zero interval part.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Text.RegularExpressions;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdExpressionPlusIntervalMultReplacer : SingleReplaceAstDelegate<SqlCalculationOperation, SqlExpr, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Unit passed to DATE_TRUNC by the drop-seconds rewrite.
    /// </summary>
    private const string MinuteTruncUnit = "MINUTE";
    /// <summary>
    /// Matched case-insensitively both as the interval part keyword and as the EXTRACT unit.
    /// </summary>
    private const string SecondField = "SECOND";

    /// <summary>
    /// Claims the node only if it is a plus or minus over an interval product or quotient whose
    /// parts can be extracted, and either the drop-seconds pattern holds or some part has a
    /// non-zero integer amount; otherwise NewNode would have nothing to build.
    /// </summary>
    protected override bool IsApplicable(SqlCalculationOperation node, T12ToSnowReplacerContext context)
    {
        var isAddOrSubtract = node is SqlPlus or SqlMinus;
        var hasIntervalMultiplication = IsIntervalMultOrDiv(node.Left) || IsIntervalMultOrDiv(node.Right);

        if (!isAddOrSubtract || !hasIntervalMultiplication)
        {
            return false;
        }

        if (!TryGetBinaryOperationData(node, out var datetimeExpr, out var multValue, out var intervalLiteral, out var isSqlDiv)
            || intervalLiteral == null)
        {
            return false;
        }

        return IsDropSecondsShape(
                    node,
                    datetimeExpr,
                    multValue,
                    intervalLiteral,
                    isSqlDiv)
               || HasNonZeroIntervalPart(intervalLiteral);
    }

    protected override SqlExpr NewNode(SqlCalculationOperation node, T12ToSnowReplacerContext ctx)
    {
        if (!TryGetBinaryOperationData(node, out var datetimeExpr, out var multValue, out var intervalLiteral, out var isSqlDiv)
            || intervalLiteral == null)
        {
            return node;
        }

        // Checked before the DATEADD loop; otherwise ts - INTERVAL 1 SECOND * EXTRACT(SECOND FROM
        // ts) would become a DATEADD of EXTRACT(...) * -1 seconds instead of a truncation to the
        // minute.
        if (TryBuildDropSecondsDateTrunc(node, datetimeExpr, multValue, intervalLiteral, isSqlDiv, out var dateTrunc)
            && dateTrunc != null)
        {
            return dateTrunc;
        }

        // For a subtraction each part's amount is negated, so the interval is subtracted part by
        // part.
        var operatorIsMinus = node is SqlMinus;
        var parts = GetIntervalPartsText(intervalLiteral).Split(',');
        var generatedAny = false;
        // Each DATEADD wraps the previous result, in text order: for a minus with parts '2 DAY,3
        // HOUR' and multiplier n, the DAY call with n * -2 wraps ts and the HOUR call with n * -3
        // wraps that. Unparsable or zero parts are skipped.
        foreach (var part in parts)
        {
            if (!TryParseNonZeroIntervalPart(part, out var intValue, out var keyword))
            {
                continue;
            }

            SqlExpr amount = operatorIsMinus
                ? Sql.LiteralExpr(-intValue)
                : Sql.LiteralExpr(intValue);

            // A quotient divides the part amount by the value (amount / multValue); a product
            // always puts the value first (multValue * amount), whichever side it came from.
            if (isSqlDiv)
            {
                amount = Sql.Div(amount, multValue);
            }
            else
            {
                amount = Sql.Mult(multValue, amount);
            }

            var keywordLiteral = Sql.LiteralExpr(keyword);
            var arguments = new List<SqlArgumentBase> { Sql.Argument(keywordLiteral), Sql.Argument(amount), Sql.Argument(datetimeExpr) };
            datetimeExpr = Sql.FunctionExpr(Sql.SingleNameExpr("DATEADD"), Sql.ArgumentList(arguments));
            generatedAny = true;
        }

        // With no DATEADD generated the original node is kept, not the bare datetime expression.
        return generatedAny ? datetimeExpr : node;
    }

    /// <summary>
    /// Returns false when the interval side is not a calculation after GetExpr, or neither of that
    /// calculation's direct operands is an interval literal.
    /// </summary>
    private bool TryGetBinaryOperationData(
        SqlCalculationOperation binaryOperation,
        out SqlExpr datetimeExpr,
        out SqlExpr multValue,
        out SqlIntervalLiteral? intervalLiteral,
        out bool isSqlDiv)
    {
        // These placeholders only satisfy the out-parameter rules; every path that returns true
        // overwrites them.
        datetimeExpr = binaryOperation.Left;
        multValue = binaryOperation.Left;
        intervalLiteral = null;
        isSqlDiv = false;

        SqlCalculationOperation intervalOperation;
        // The left operand is tested first, so when both sides are interval products the left one
        // is the interval and the right one the datetime.
        if (IsIntervalMultOrDiv(binaryOperation.Left))
        {
            datetimeExpr = binaryOperation.Right;
            if (binaryOperation.Left.GetExpr() is not SqlCalculationOperation leftOperation)
            {
                return false;
            }

            intervalOperation = leftOperation;
        }
        else
        {
            datetimeExpr = binaryOperation.Left;
            if (binaryOperation.Right.GetExpr() is not SqlCalculationOperation rightOperation)
            {
                return false;
            }

            intervalOperation = rightOperation;
        }

        // When both operands are literals, the left one is taken as the interval.
        if (intervalOperation.Left is SqlIntervalLiteral leftInterval)
        {
            intervalLiteral = leftInterval;
            multValue = intervalOperation.Right;
        }
        else if (intervalOperation.Right is SqlIntervalLiteral rightInterval)
        {
            intervalLiteral = rightInterval;
            multValue = intervalOperation.Left;
        }
        else
        {
            return false;
        }

        isSqlDiv = intervalOperation is SqlDiv;
        return true;
    }

    /// <summary>
    /// Yields the text that callers split on commas into 'amount keyword' parts; without a
    /// qualifier it is the literal as written, with only the surrounding single quotes removed.
    /// </summary>
    private string GetIntervalPartsText(SqlIntervalLiteral intervalLiteral)
    {
        var hasNegativeSign = TdIntervalLiteralGenerationUtils.HasNegativeSign(intervalLiteral);
        if (intervalLiteral.IntervalQualifier.HasValue)
        {
            return TdIntervalLiteralGenerationUtils.GetSnowflakeIntervalFieldsText(
                intervalLiteral.Literal,
                intervalLiteral.IntervalQualifier.Value,
                hasNegativeSign);
        }

        return intervalLiteral.Literal.Text.Trim('\'');
    }

    /// <summary>
    /// True only for datetime minus a single '1 SECOND' interval multiplied by EXTRACT(SECOND FROM
    /// x), where x matches the datetime after unwrapping; a quotient or a plus fails.
    /// </summary>
    private bool IsDropSecondsShape(SqlCalculationOperation node, SqlExpr datetimeExpr, SqlExpr multiplier, SqlIntervalLiteral intervalLiteral, bool isSqlDiv)
    {
        return node is SqlMinus
               && !isSqlDiv
               && IsUnitSecondIntervalOfOne(intervalLiteral)
               && TryGetExtractSecondSource(multiplier, out var secondSource)
               && AreSameDatetime(datetimeExpr, secondSource);
    }

    /// <summary>
    /// Mirrors the NewNode loop, so IsApplicable accepts only when at least one DATEADD would be
    /// generated.
    /// </summary>
    private bool HasNonZeroIntervalPart(SqlIntervalLiteral intervalLiteral)
    {
        foreach (var part in GetIntervalPartsText(intervalLiteral).Split(','))
        {
            if (TryParseNonZeroIntervalPart(part, out _, out _))
            {
                return true;
            }
        }

        return false;
    }

    /// <summary>
    /// ' 3 HOUR' gives 3 and HOUR; '0 DAY', '1.5 HOUR', a lone '3' or an empty part give false, and
    /// tokens after the keyword are ignored.
    /// </summary>
    private static bool TryParseNonZeroIntervalPart(string part, out int intValue, out string keyword)
    {
        var tokens = part.Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        intValue = 0;
        keyword = string.Empty;

        if (tokens.Length < 2 || !int.TryParse(tokens[0], out intValue) || intValue == 0)
        {
            return false;
        }

        keyword = tokens[1];
        return true;
    }

    private bool TryBuildDropSecondsDateTrunc(
        SqlCalculationOperation node,
        SqlExpr datetimeExpr,
        SqlExpr multiplier,
        SqlIntervalLiteral intervalLiteral,
        bool isSqlDiv,
        out SqlFunctionExpr? dateTrunc)
    {
        dateTrunc = null;
        if (!IsDropSecondsShape(node, datetimeExpr, multiplier, intervalLiteral, isSqlDiv))
        {
            return false;
        }

        dateTrunc = BuildMinuteDateTrunc(datetimeExpr);
        return true;
    }

    private SqlFunctionExpr BuildMinuteDateTrunc(SqlExpr datetimeExpr)
    {
        var arguments = new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.LiteralExpr(MinuteTruncUnit)),
            Sql.Argument(datetimeExpr)
        };
        return Sql.FunctionExpr(Sql.SingleNameExpr("DATE_TRUNC"), Sql.ArgumentList(arguments));
    }

    /// <summary>
    /// Requires exactly one non-empty part: '1 second' passes, while '2 SECOND' or '1 SECOND,0
    /// MINUTE' fail.
    /// </summary>
    private bool IsUnitSecondIntervalOfOne(SqlIntervalLiteral intervalLiteral)
    {
        var parts = GetIntervalPartsText(intervalLiteral).Split(',', StringSplitOptions.RemoveEmptyEntries);
        if (parts.Length != 1)
        {
            return false;
        }

        var tokens = parts[0].Trim().Split(' ', StringSplitOptions.RemoveEmptyEntries);
        return tokens.Length >= 2
               && int.TryParse(tokens[0], out var value)
               && value == 1
               && tokens[1].Equals(SecondField, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// The unit is read from the first argument either as a single name or as its rendered text.
    /// </summary>
    private bool TryGetExtractSecondSource(SqlExpr multiplier, out SqlExpr extractSource)
    {
        extractSource = multiplier;

        if (multiplier.GetExpr() is not SqlFunctionExpr extractFunction
            || !extractFunction.GetNodeName().Equals("EXTRACT", StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        var extractUnit = FunctionArgumentUtils.GetArgumentAt(extractFunction, 0);
        var extractUnitExpr = extractUnit != null ? FunctionArgumentUtils.GetExpression(extractUnit) : null;
        var extractUnitName = extractUnitExpr is SqlSingleNameExpr singleName
            ? singleName.Name.Text
            : extractUnitExpr?.RenderSource();

        if (!string.Equals(extractUnitName, SecondField, StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // The FROM expression is the first post-argument of the first argument when that argument
        // is composite; without it there is nothing to compare.
        var sourceArgument = FunctionArgumentUtils.GetArgumentAt<SqlCompositeArgument>(extractFunction, 0);
        var source = sourceArgument != null
            ? FunctionArgumentUtils.GetPostArgumentAt<SqlFromExprPostArgument>(sourceArgument.PostArguments, 0)?.Expr
            : null;
        if (source == null)
        {
            return false;
        }

        extractSource = source;
        return true;
    }

    /// <summary>
    /// Compares rendered text rather than tree identity: CAST(ts AS TIMESTAMP) and TO_TIMESTAMP(ts)
    /// both reduce to ts, and spacing or letter case do not matter.
    /// </summary>
    private bool AreSameDatetime(SqlExpr left, SqlExpr right)
    {
        var leftText = NormalizeExprText(left);
        var rightText = NormalizeExprText(right);
        return leftText.Equals(rightText, StringComparison.OrdinalIgnoreCase);
    }

    private static string NormalizeExprText(SqlExpr expr)
    {
        var normalized = UnwrapDatetime(expr).RenderSource();
        return Whitespace.Replace(normalized, " ").Trim();
    }

    /// <summary>
    /// Peels layers until none applies: inner expressions from GetExpr, CAST operands, and the
    /// first argument of the three timestamp conversions, so TO_TIMESTAMP(CAST(ts AS DATE)) reduces
    /// to ts. A missing operand or argument stops at the current node.
    /// </summary>
    private static SqlExpr UnwrapDatetime(SqlExpr expr)
    {
        var current = expr;
        while (true)
        {
            var innerExpr = current.GetExpr();
            // GetExpr returns the same reference once nothing remains to unwrap, which ends this
            // step.
            if (!ReferenceEquals(innerExpr, current))
            {
                current = innerExpr;
                continue;
            }

            if (current is SqlCastSpecification castSpecification)
            {
                if (castSpecification.CastOperand?.Operand is not { HasValue1: true, Value1: { } value })
                {
                    return current;
                }

                current = value;
                continue;
            }

            if (current is SqlFunctionExpr functionExpr && IsTimestampConversion(functionExpr.GetNodeName()))
            {
                var sourceArg = FunctionArgumentUtils.GetArgumentAt(functionExpr, 0);
                var source = sourceArg != null ? FunctionArgumentUtils.GetExpression(sourceArg) : null;
                if (source == null)
                {
                    return current;
                }

                current = source;
                continue;
            }

            break;
        }

        return current;
    }

    private static bool IsTimestampConversion(string functionName)
    {
        return functionName.Equals("TO_TIMESTAMP", StringComparison.OrdinalIgnoreCase)
               || functionName.Equals("TO_TIMESTAMP_NTZ", StringComparison.OrdinalIgnoreCase)
               || functionName.Equals("TO_TIMESTAMP_TZ", StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// True only for a product or quotient, after GetExpr, with an interval literal as a direct
    /// operand; a literal nested deeper does not count.
    /// </summary>
    private bool IsIntervalMultOrDiv(SqlExpr operand)
    {
        if (operand.GetExpr() is not SqlCalculationOperation calcOperation)
        {
            return false;
        }
        var isIntervalMulDiv = calcOperation.Left is SqlIntervalLiteral || calcOperation.Right is SqlIntervalLiteral;
        return (calcOperation is SqlMult or SqlDiv) && isIntervalMulDiv;
    }

    /// <summary>
    /// Compiled once and shared; collapses whitespace runs to one space before comparison.
    /// </summary>
    private static readonly Regex Whitespace = new Regex(@"\s+", RegexOptions.Compiled);
}
