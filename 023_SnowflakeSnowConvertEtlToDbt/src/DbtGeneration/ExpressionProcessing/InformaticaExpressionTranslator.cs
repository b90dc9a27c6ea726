/*
 * Translates Informatica aggregate and comparison function calls into Snowflake SQL syntax nodes
 * built through the SqlEmit builder, translating each argument recursively with Translate.
 * Filtered aggregates take the shape AGG(CASE WHEN condition THEN value END), and most of them
 * share TranslateAggregateWithFilter. Each method returns null when the argument count is outside
 * the range it accepts. Some results are wrapped through ctx.AddEwiToExpression with an issue
 * marker, either always (FIRST, LAST, CUME, PERCENTILE, STDDEV, VARIANCE) or only when the
 * comparison operands fail the AllOperandsStaticAndCaseless test (GREATEST, IN).
 */
using System.Collections.Generic;
using System.Globalization;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using Snowflake.SnowConvert.InfExpr.AST;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;
using InfLiteralKind = Snowflake.SnowConvert.InfExpr.AST.LiteralKind;

namespace Snowflake.SnowConvert.EtlToDbt.DbtGeneration.ExpressionProcessing;

public partial class InformaticaExpressionTranslator
{
    private const int StringConversionPrecision = 38;
    private const int StringConversionScale = 10;
    private const string DecisionConditionPropertyName = "Condition";
    private const string InstanceTableNameBuiltInPrefix = "$PM";
    private const string InstanceTableNameProperty = "TableName";
    private const string InformaticaNullIdentifier = "NULL";

    /// <summary>
    /// Maps function names to their translation handlers.
    /// </summary>
    private readonly Dictionary<string, FunctionCallTransformer> functionCallTransformers;

    /// <summary>
    /// Maps boolean predicates to SQL translation handlers.
    /// </summary>
    private readonly Dictionary<string, FunctionCallTransformer> booleanPredicateTranslators;

    private const int HalfAwayFromZeroCastPrecision = 28;

    private const int HalfAwayFromZeroCastScale = 10;

    // TranslateAggregateWithFilter() translates SQL aggregation functions that support a FILTER
    // clause (MAX, MIN, COUNT, SUM, AVG) using CASE WHEN filtering. The second argument in the
    // Informatica function contains a boolean condition ; the result is ELSE-omitted so rows that
    // don't match the condition produce NULL and are excluded from aggregate computation.
    private SqlExpr TranslateAggregateWithFilter(
        InfExprCall call,
        TranslationContext ctx,
        string snowflakeFunctionName)
    {
        // Fewer than two arguments yields null, and any argument after the second is never read,
        // so MAX(a, b, c) drops c.
        if (call.Args.Count < 2) return null;

        // The second argument is translated before the first, so any side effects on ctx from
        // Translate happen in that order.
        var transformationColumn = Translate(call.Args[1], ctx)!;
        var condition = Translate(call.Args[0], ctx)!;

        // Despite the local names, the second Informatica argument becomes the WHEN condition and
        // the first becomes the THEN value. For example, MAX(sal, dept = 10) yields MAX(CASE WHEN
        // dept = 10 THEN sal END).
        var caseWhen = SqlEmit.Instance.CaseWhen(condition: transformationColumn, expr: condition);

        // A searched CASE with no operand, a single branch and no ELSE, so rows failing the
        // condition give NULL and the aggregate ignores them.
        var caseExpr = SqlEmit.Instance.CaseExpr(expr: null, caseOption: [caseWhen]);

        var funcName = SqlEmit.Instance.SingleNameExpr((SqlIdent)snowflakeFunctionName);
        var funcCall = SqlEmit.Instance.FunctionExpr(
            funcName,
            SqlEmit.Instance.ArgumentList(
                SqlEmit.Instance.Argument(caseExpr)));

        return funcCall;
    }

    // TranslateMaxFunction() maps INFA MAX(x, cond) to Snowflake MAX(CASE WHEN cond THEN x END).
    private SqlExpr TranslateMaxFunction(InfExprCall call, TranslationContext ctx)
    {
        return TranslateAggregateWithFilter(call, ctx, "MAX");
    }

    /// <summary>
    /// FIRST(column, filterCondition) → ANY_VALUE(CASE WHEN filterCondition THEN column END)
    /// FIRST(column) → ANY_VALUE(column)
    /// </summary>
    private SqlExpr TranslateFirstFunction(InfExprCall call, TranslationContext ctx)
    {
        // Only one or two arguments are accepted; zero, or three or more, return null.
        if (call.Args.Count < 1 || call.Args.Count > 2) return null;

        SqlExpr result;
        // The two-argument form goes through the shared filtered-aggregate path with ANY_VALUE in
        // place of a first-row lookup.
        if (call.Args.Count == 2)
        {
            result = TranslateAggregateWithFilter(call, ctx, "ANY_VALUE");
        }
        else
        {
            var column = Translate(call.Args[0], ctx)!;
            var funcName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"ANY_VALUE");
            result = SqlEmit.Instance.FunctionExpr(
                funcName,
                SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(column)));
        }

        // The FirstFunctionApproximation issue is attached to every non-null result, because
        // ANY_VALUE is not tied to which row of the group comes first.
        return result is not null
            ? ctx.AddEwiToExpression(result, IssueName.FirstFunctionApproximation)
            : null;
    }

    /// <summary>
    /// LAST(column, filterCondition) → ANY_VALUE(CASE WHEN filterCondition THEN column END)
    /// LAST(column) → ANY_VALUE(column)
    /// </summary>
    private SqlExpr TranslateLastFunction(InfExprCall call, TranslationContext ctx)
    {
        if (call.Args.Count < 1 || call.Args.Count > 2) return null;

        SqlExpr result;
        if (call.Args.Count == 2)
        {
            result = TranslateAggregateWithFilter(call, ctx, "ANY_VALUE");
        }
        else
        {
            var column = Translate(call.Args[0], ctx)!;
            var funcName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"ANY_VALUE");
            result = SqlEmit.Instance.FunctionExpr(
                funcName,
                SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(column)));
        }

        // Same as FIRST: every non-null result carries LastFunctionApproximation, because
        // ANY_VALUE does not pick the last row.
        return result is not null
            ? ctx.AddEwiToExpression(result, IssueName.LastFunctionApproximation)
            : null;
    }

    // TranslateMinFunction() maps INFA MIN(x, cond) to Snowflake MIN(CASE WHEN cond THEN x END).
    private SqlExpr TranslateMinFunction(InfExprCall call, TranslationContext ctx)
    {
        return TranslateAggregateWithFilter(call, ctx, "MIN");
    }

    // TranslateAvgFunction() maps INFA AVG(x, cond) to Snowflake AVG(CASE WHEN cond THEN x END).
    private SqlExpr TranslateAvgFunction(InfExprCall call, TranslationContext ctx)
    {
        return TranslateAggregateWithFilter(call, ctx, "AVG");
    }

    // TranslateCountFunction() maps INFA COUNT(x, cond) to Snowflake COUNT(CASE WHEN cond THEN x END).
    // When x is STAR (i.e. COUNT(*, cond)), generates CASE WHEN cond THEN 1 END instead because
    // Snowflake CASE WHEN requires a condition expression, not a bare star.
    private SqlExpr TranslateCountFunction(InfExprCall call, TranslationContext ctx)
    {
        // With fewer than two arguments the result is null, so neither single-argument COUNT(x)
        // nor COUNT(*) is produced here.
        if (call.Args.Count < 2) return null;

        // In the star branch the second argument is the condition. For example, COUNT(*, status =
        // 'A') becomes COUNT(CASE WHEN status = 'A' THEN 1 END), and COUNT skips the NULLs from
        // non-matching rows.
        if (call.Args[0] is InfExprStar)
        {
            var condition = Translate(call.Args[1], ctx)!;
            var literalOne = SqlEmit.Instance.LiteralExpr(SqlEmit.Instance.Literal("1", LiteralKind.Numeric));
            var caseWhen = SqlEmit.Instance.CaseWhen(condition: condition, expr: literalOne);
            var caseExpr = SqlEmit.Instance.CaseExpr(expr: null, caseOption: [caseWhen]);

            var funcName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"COUNT");
            var funcCall = SqlEmit.Instance.FunctionExpr(
                funcName,
                SqlEmit.Instance.ArgumentList(
                    SqlEmit.Instance.Argument(caseExpr)));

            return funcCall;
        }

        // A non-star first argument uses the generic shape COUNT(CASE WHEN cond THEN x END), which
        // also leaves out rows where x itself is NULL.
        return TranslateAggregateWithFilter(call, ctx, "COUNT");
    }

    /// <summary>
    /// CUME(column, filterCondition) → SUM(CASE WHEN filterCondition THEN column END)
    /// CUME(column) → SUM(column)
    /// </summary>
    private SqlExpr TranslateCumeFunction(InfExprCall call, TranslationContext ctx)
    {
        if (call.Args.Count < 1 || call.Args.Count > 2) return null;

        SqlExpr result;
        if (call.Args.Count == 2)
        {
            result = TranslateAggregateWithFilter(call, ctx, "SUM");
        }
        else
        {
            var column = Translate(call.Args[0], ctx)!;
            var funcName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"SUM");
            result = SqlEmit.Instance.FunctionExpr(
                funcName,
                SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(column)));
        }

        return result is not null
            ? ctx.AddEwiToExpression(result, IssueName.CumeFunctionApproximation)
            : null;
    }

    /// <summary>
    /// MEDIAN(column, filterCondition) → MEDIAN(CASE WHEN filterCondition THEN column END)
    /// </summary>
    private SqlExpr TranslateMedianFunction(InfExprCall call, TranslationContext ctx)
    {
        // MEDIAN with a single argument returns null, because the shared helper requires two
        // arguments.
        return TranslateAggregateWithFilter(call, ctx, "MEDIAN");
    }

    /// <summary>
    /// PERCENTILE(column, percentile, filterCondition) →
    ///   PERCENTILE_CONT(percentile / 100.0)
    ///     WITHIN GROUP (ORDER BY CASE WHEN filterCondition THEN column END)
    /// PERCENTILE(column, percentile) →
    ///   PERCENTILE_CONT(percentile / 100.0)
    ///     WITHIN GROUP (ORDER BY column)
    /// </summary>
    private SqlExpr TranslatePercentileFunction(InfExprCall call, TranslationContext ctx)
    {
        if (call.Args.Count < 2) return null;

        SqlExpr percentileValue;
        // The fast path applies only when the second argument is a numeric literal that parses
        // under the invariant culture, and NumberStyles.Any also admits signs, exponents and group
        // separators.
        if (call.Args[1] is InfExprLiteralExpr { Value.Kind: InfLiteralKind.Number or InfLiteralKind.RealNumber } numericLiteral
            && double.TryParse(numericLiteral.Value.Text, NumberStyles.Any, CultureInfo.InvariantCulture, out var numericPercentile))
        {
            // The percentile is scaled at translation time. For example, 90 becomes 0.9 and is
            // emitted as the literal text "0.9", and 12.5 becomes "0.125".
            var normalizedPercentile = numericPercentile / 100.0;
            var normalizedPercentileText = normalizedPercentile.ToString("G", CultureInfo.InvariantCulture);
            percentileValue = SqlEmit.Instance.LiteralExpr(
                SqlEmit.Instance.Literal(normalizedPercentileText, LiteralKind.Numeric));
        }
        else
        {
            // A non-literal or unparsable percentile is scaled in SQL instead, emitted as expr /
            // 100.0.
            var percentileExpr = Translate(call.Args[1], ctx)!;
            var hundredFloat = SqlEmit.Instance.LiteralExpr(
                SqlEmit.Instance.Literal("100.0", LiteralKind.Numeric));
            percentileValue = SqlEmit.Instance.Div(percentileExpr, hundredFloat);
        }

        SqlExpr orderValue;
        // A third argument acts as the filter, wrapping the ordered column in a CASE with no ELSE.
        // Arguments after the third are not read.
        if (call.Args.Count >= 3)
        {
            var condition = Translate(call.Args[2], ctx)!;
            var column = Translate(call.Args[0], ctx)!;
            var caseWhen = SqlEmit.Instance.CaseWhen(condition: condition, expr: column);
            orderValue = SqlEmit.Instance.CaseExpr(expr: null, caseOption: [caseWhen]);
        }
        else
        {
            orderValue = Translate(call.Args[0], ctx)!;
        }

        var functionName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"PERCENTILE_CONT");
        var functionArgs = SqlEmit.Instance.ArgumentList(
            SqlEmit.Instance.Argument(percentileValue));
        var orderBy = SqlEmit.Instance.OrderBy(
            new SqlOrderByValue[] { SqlEmit.Instance.OrderDirection(orderValue) });
        var withinGroup = SqlEmit.Instance.WithinGroup(true, true, orderBy);
        var compositeFunction = SqlEmit.Instance.CompositeFunction(
            functionName,
            functionArgs,
            [withinGroup]);

        // Every PERCENTILE result is tagged with the MedianFunctionApproximation issue.
        return ctx.AddEwiToExpression(compositeFunction, IssueName.MedianFunctionApproximation);
    }

    /// <summary>
    /// STDDEV(column, filterCondition) → STDDEV_SAMP(CASE WHEN filterCondition THEN column END)
    /// STDDEV(column) → STDDEV_SAMP(column)
    /// </summary>
    private SqlExpr TranslateStddevFunction(InfExprCall call, TranslationContext ctx)
    {
        return TranslateSampleAggregateFunction(call, ctx, "STDDEV_SAMP", IssueName.StddevSingleRecordSampleSetApproximation);
    }

    /// <summary>
    /// VARIANCE(column, filterCondition) → VAR_SAMP(CASE WHEN filterCondition THEN column END)
    /// VARIANCE(column) → VAR_SAMP(column)
    /// </summary>
    private SqlExpr TranslateVarianceFunction(InfExprCall call, TranslationContext ctx)
    {
        return TranslateSampleAggregateFunction(call, ctx, "VAR_SAMP", IssueName.VarianceSingleRecordSampleSetApproximation);
    }

    /// <summary>
    /// Shared by STDDEV and VARIANCE. It accepts one or two arguments, otherwise returns null, and
    /// always attaches the issue it is given. The sample variants return NULL for a group holding a
    /// single non-NULL value, which is the case the issue names describe.
    /// </summary>
    private SqlExpr TranslateSampleAggregateFunction(
        InfExprCall call,
        TranslationContext ctx,
        string sampleFunctionName,
        IssueName singleRecordIssue)
    {
        if (call.Args.Count < 1 || call.Args.Count > 2) return null;

        SqlExpr result;
        if (call.Args.Count == 2)
        {
            var converted = TranslateAggregateWithFilter(call, ctx, sampleFunctionName);
            // A null from the shared helper is passed straight back without an issue marker
            // attached.
            if (converted is null)
            {
                return null;
            }

            result = converted;
        }
        else
        {
            var column = Translate(call.Args[0], ctx)!;
            var funcName = SqlEmit.Instance.SingleNameExpr((SqlIdent)sampleFunctionName);
            result = SqlEmit.Instance.FunctionExpr(
                funcName,
                SqlEmit.Instance.ArgumentList(SqlEmit.Instance.Argument(column)));
        }

        return ctx.AddEwiToExpression(result, singleRecordIssue);
    }

    /// <summary>
    /// SUM(column, filterCondition) → SUM(CASE WHEN filterCondition THEN column END)
    /// </summary>
    private SqlExpr TranslateSumFunction(InfExprCall call, TranslationContext ctx)
    {
        // SUM builds its filtered shape directly and accepts no single-argument form; SUM(x) alone
        // returns null here.
        if (call.Args.Count < 2) return null;

        var transformationColumn = Translate(call.Args[0], ctx)!;
        var condition = Translate(call.Args[1], ctx)!;


        // Here the first argument is the THEN value and the second is the WHEN condition, so
        // SUM(amt, flag = 1) yields SUM(CASE WHEN flag = 1 THEN amt END).
        var caseWhen = SqlEmit.Instance.CaseWhen(condition: condition, expr: transformationColumn);

        var caseExpr = SqlEmit.Instance.CaseExpr(expr: null, caseOption: [caseWhen]);

        var funcName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"SUM");
        var funcCall = SqlEmit.Instance.FunctionExpr(
            funcName,
            SqlEmit.Instance.ArgumentList(
                SqlEmit.Instance.Argument(caseExpr)));

        return funcCall;
    }

    // INFA GREATEST(a, b, ..., 0|1 flag)
    //   -> GREATEST(<a>, <b>, ...)
    private SqlExpr TranslateGreatestFunction(InfExprCall call, TranslationContext ctx)
    {
        if (call.Args.Count < 2)
        {
            return null;
        }

        // The last argument must be a literal whose text is exactly "0" or "1", otherwise the
        // result is null. Its value never changes the emitted call.
        if (call.Args[^1] is not InfExprLiteralExpr { Value.Text: "0" or "1" })
        {
            return null;
        }

        var translatedArgs = new List<SqlArgument>();
        // The loop stops before the flag. For example, GREATEST(a, b, 1) becomes GREATEST(a, b),
        // and GREATEST(a, 0) becomes GREATEST(a).
        for (var index = 0; index < call.Args.Count - 1; index++)
        {
            translatedArgs.Add(SqlEmit.Instance.Argument(Translate(call.Args[index], ctx)!));
        }

        var greatestName = SqlEmit.Instance.SingleNameExpr((SqlIdent)"GREATEST");
        var argList = SqlEmit.Instance.ArgumentList([.. translatedArgs]);
        SqlFunctionExpr result = SqlEmit.Instance.FunctionExpr(greatestName, argList);

        // The helper is called with 0 and Args.Count - 1, the same bounds as the loop. The
        // case-insensitive approximation issue is attached only when it returns false.
        return AllOperandsStaticAndCaseless(call, 0, call.Args.Count - 1)
            ? result
            : ctx.AddEwiToExpression(result, IssueName.CaseInsensitiveComparisonApproximation);
    }

    // INFA IN(value, set1, set2, [ignoreCase: 0|1])
    //   -> value IN (set1, set2, ...)
    private SqlExpr TranslateInFunction(InfExprCall call, TranslationContext ctx)
    {
        if (call.Args.Count < 2)
        {
            return null;
        }

        var leftExpression = Translate(call.Args[0], ctx)!;

        var hasIgnoreCaseFlag = false;
        var trailingCandidate = call.Args[^1];
        // A trailing "0" or "1" literal counts as the flag only when there are more than two
        // arguments. So IN(x, 1) keeps 1 as a set member, but IN(x, 5, 1) reads the 1 as the flag
        // and yields x IN (5).
        if (call.Args.Count > 2 && trailingCandidate is InfExprLiteralExpr { Value.Text: "0" or "1" })
        {
            hasIgnoreCaseFlag = true;
        }

        // setExpressionCount is an exclusive upper index, and the loop starts at 1 so that the
        // tested value is not repeated inside the set.
        var setExpressionCount = hasIgnoreCaseFlag ? call.Args.Count - 1 : call.Args.Count;
        var translatedSetExpressions = new List<SqlExpr>();
        for (var index = 1; index < setExpressionCount; index++)
        {
            translatedSetExpressions.Add(Translate(call.Args[index], ctx)!);
        }

        SqlParenthesizedExpr setExpression = SqlEmit.Instance.ParenthesizedExpr(translatedSetExpressions.ToArray());

        SqlInPredicate result = SqlEmit.Instance.InPredicate(leftExpression, setExpression);

        // Without a flag the predicate is returned bare. With a flag, the issue is attached unless
        // the helper reports the set operands from index 1 up to setExpressionCount as static and
        // caseless.
        return hasIgnoreCaseFlag && !AllOperandsStaticAndCaseless(call, 1, setExpressionCount)
            ? ctx.AddEwiToExpression(result, IssueName.CaseInsensitiveComparisonApproximation)
            : result;
    }
}
