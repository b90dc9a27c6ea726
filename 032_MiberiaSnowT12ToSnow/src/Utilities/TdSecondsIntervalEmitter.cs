/*
 * Rewrites recognized Teradata seconds-interval expressions into Snowflake expressions in which an
 * interval is a plain integer count of seconds. CanBuildExpression and BuildExpression switch over
 * the same rewrite kinds. TdSecondsIntervalShape pulls out the operands, and the private builders
 * assemble function calls through the SqlEmit and SfEmit singletons. When a shape does not match,
 * BuildExpression returns the source node unchanged. BuildCheckedAssignment wraps an assignment in
 * an IF whose RAISE names the exception declared by BuildOverflowException.
 */
using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Utilities;

// Builds the Snowflake-native representation of every Teradata seconds-interval
// shape: the declared exception type, the seconds data type (NUMBER(38, 0)),
// literals, durations, text rendering, extraction, shifts, and range checks.
// Shape recognition lives in TdSecondsIntervalShape.
public static class TdSecondsIntervalEmitter
{
    /// <summary>
    /// The RAISE in BuildCheckedAssignment and the declaration in BuildOverflowException both use
    /// this one name, so they always refer to the same exception.
    /// </summary>
    public const string OverflowExceptionName = "INTERVAL_FIELD_OVERFLOW";
    private const string OverflowMessage = "Interval field overflow.";

    // Fixed output widths: minute fields are padded to five columns,
    // second fields are zero-padded to two.
    private const int MinuteFieldWidth = 5;
    private const int SecondFieldWidth = 2;
    private const string NegativeSign = "-";
    private const string FieldSeparator = ":";
    private const string ZeroPad = "0";
    /// <summary>
    /// It is compared against ABS of the value, so both signs are bounded: -599999 passes and
    /// 600000 raises.
    /// </summary>
    private const int MaxSecondsMagnitude = 599999;

    /// <summary>
    /// Short aliases for the shared emitter singletons, used by every builder below.
    /// </summary>
    private static SqlEmit Sql => SqlEmit.Instance;
    private static SfEmit Sf => SfEmit.Instance;

    // Whether BuildExpression can rewrite <source> for <kind>.
    public static bool CanBuildExpression(SecondsIntervalRewriteKind kind, SqlExpr source)
    {
        switch (kind)
        {
            case SecondsIntervalRewriteKind.DefaultLiteral:
                // It runs the same shape test as BuildExpression, so a true answer here means
                // BuildExpression will not fall back to returning the source.
                return source is SqlIntervalLiteral literal && TdSecondsIntervalShape.TryReadLiteralSeconds(literal, out _);
            case SecondsIntervalRewriteKind.Difference:
            case SecondsIntervalRewriteKind.Arithmetic:
                return TdSecondsIntervalShape.IsSecondsExpression(source);
            case SecondsIntervalRewriteKind.Text:
                return source is SqlCastSpecification cast && TdSecondsIntervalShape.TryReadTextCast(cast, out _);
            case SecondsIntervalRewriteKind.ExtractMinute:
            case SecondsIntervalRewriteKind.ExtractSecond:
                // TryReadExtract reports which field the source extracts, and it must equal the
                // requested kind, so a MINUTE extract is rejected when ExtractSecond is asked for.
                return source is SqlFunctionExpr function
                    && TdSecondsIntervalShape.TryReadExtract(function, out _, out var extract)
                    && extract == kind;
            case SecondsIntervalRewriteKind.TimestampPlus:
            case SecondsIntervalRewriteKind.TimestampMinus:
                return source is SqlCalculationOperation shift
                    && TdSecondsIntervalShape.TryReadTimestampShift(shift, out _, out _, out var operation)
                    && operation == kind;
            default:
                return false;
        }
    }

    /// <summary>
    /// The result is a rewritten node when the shape matches, otherwise the original source.
    /// </summary>
    public static SqlExpr BuildExpression(SecondsIntervalRewriteKind kind, SqlExpr source)
    {
        switch (kind)
        {
            case SecondsIntervalRewriteKind.DefaultLiteral:
                if (source is SqlIntervalLiteral literal
                    && TdSecondsIntervalShape.TryReadLiteralSeconds(literal, out var seconds))
                {
                    // The interval literal becomes a bare numeric literal holding its total
                    // seconds.
                    return Sql.LiteralExpr(seconds);
                }
                break;
            case SecondsIntervalRewriteKind.Difference:
            case SecondsIntervalRewriteKind.Arithmetic:
                var native = BuildSeconds(source);
                if (native != null)
                {
                    return native;
                }
                break;
            case SecondsIntervalRewriteKind.Text:
                if (source is SqlCastSpecification castSource
                    && TdSecondsIntervalShape.TryReadTextCast(castSource, out var operand))
                {
                    return BuildText(operand);
                }
                break;
            case SecondsIntervalRewriteKind.ExtractMinute:
                if (source is SqlFunctionExpr minuteSource
                    && TdSecondsIntervalShape.TryReadExtract(minuteSource, out var minuteOperand, out _))
                {
                    return BuildMinuteField(minuteOperand);
                }
                break;
            case SecondsIntervalRewriteKind.ExtractSecond:
                if (source is SqlFunctionExpr secondSource
                    && TdSecondsIntervalShape.TryReadExtract(secondSource, out var secondOperand, out _))
                {
                    return BuildSecondField(secondOperand);
                }
                break;
            case SecondsIntervalRewriteKind.TimestampPlus:
            case SecondsIntervalRewriteKind.TimestampMinus:
                if (source is SqlCalculationOperation shift
                    && TdSecondsIntervalShape.TryReadTimestampShift(shift, out var timestamp, out var interval, out var operation))
                {
                    return BuildShift(timestamp, interval, operation);
                }
                break;
        }
        // Unmatched shapes, unknown kinds, and a null result from BuildSeconds all end here,
        // handing back the original node.
        return source;
    }

    // Native seconds arithmetic, recursive over + / -:
    //   end - start                  -> DATEDIFF(SECOND, start, end)
    //   name                         -> name
    //   interval +/- interval        -> same-kind recursion
    //   (interval)                   -> parentheses preserved
    // Returns null for any shape it does not fully own, so callers keep the source.
    public static SqlExpr BuildSeconds(SqlExpr source)
    {
        // This is tested before the switch so that a difference shape becomes DATEDIFF and is not
        // handled by the generic name or minus cases.
        if (TdSecondsIntervalShape.TryReadDifference(source, out var start, out var end))
        {
            return BuildDifference(start, end);
        }
        switch (source)
        {
            case SqlSingleNameExpr name:
                return Name(name);
            // Only single-element parentheses are handled; any other parenthesized form reaches
            // default and yields null.
            case SqlParenthesizedExpr parenthesized when parenthesized.Expr != null && parenthesized.Expr.Count == 1:
                var inner = BuildSeconds(parenthesized.Expr[0]);
                // Re-wrapping keeps the grouping, so a - (b + c) with a=10, b=3, c=2 still gives 5
                // rather than 9.
                return inner == null ? null : Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(inner), default);
            case SqlPlus:
            case SqlMinus:
                var binary = (SqlCalculationOperation)source;
                var left = BuildSeconds(binary.Left);
                var right = BuildSeconds(binary.Right);
                // One unsupported operand anywhere abandons the whole tree, so no partly rewritten
                // expression escapes.
                if (left == null || right == null)
                {
                    return null;
                }
                return binary is SqlPlus
                    ? Sql.Plus(left, right)
                    : Sql.Minus(left, right);
            default:
                return null;
        }
    }

    // Checked variant of an interval assignment: assigns the seconds value to
    // the target and raises INTERVAL_FIELD_OVERFLOW instead when the magnitude
    // exceeds 599,999 seconds (9999 min 59 s) - the native equivalent of
    // Teradata's interval field overflow check.
    public static SfStat BuildCheckedAssignment(SqlName target, SqlExpr sourceRhs)
    {
        var seconds = BuildSeconds(sourceRhs);
        if (seconds == null)
        {
            return null;
        }
        // The terms are materialized because the code both enumerates them and takes their count.
        var anchors = TdSecondsIntervalShape.ReadTerms(sourceRhs).ToList();
        var checks = new List<SqlExpr>();
        foreach (var term in anchors)
        {
            if (!TdSecondsIntervalShape.TryReadDifference(term, out var start, out var end))
            {
                continue;
            }
            // Each explicit timestamp difference can overflow by itself.
            checks.Add(OutOfRange(BuildDifference(start, end)));
        }
        // A lone term needs no sum check: a difference was already checked above, and a bare name
        // adds nothing new. For example, two terms of 400000 s each pass individually, but their
        // sum of 800000 exceeds 599999.
        if (anchors.Count > 1)
        {
            // A combination of intervals may overflow only after summation.
            checks.Add(OutOfRange(seconds));
        }

        var normalized = Sf.Stat(Sf.AssignStat(target, seconds), true);
        if (checks.Count == 0)
        {
            return normalized;
        }

        // The checks are joined left to right as c1 OR c2 OR c3; Aggregate has at least one
        // element because the empty case returned above.
        var condition = checks.Aggregate((left, right) => Sql.Or(left, right));
        var raise = Sf.Stat(Sf.Raise(Sql.SimpleName(Sql.Ident(OverflowExceptionName))), true);
        // The generated code is IF condition THEN RAISE ELSE the assignment, so the target is not
        // written when the value overflows.
        var check = Sf.IfStatement(
            condition,
            Sequence.Create<ISqlStatement>(raise),
            null,
            Sql.Else(Sequence.Create<ISqlStatement>(normalized)));
        return Sf.Stat(check, true);
    }

    // Declared exception for the whole converted procedure.
    public static SfExceptionDeclaration BuildOverflowException(T12ToSnowReplacerContext ctx)
    {
        // The message literal is passed together with the context to TdCustomExceptionData.Next,
        // and the result becomes the exception's data.
        return Sf.ExceptionDeclaration(
            Sql.SimpleName(Sql.Ident(OverflowExceptionName)),
            TdCustomExceptionData.Next(ctx, Sql.Literal(OverflowMessage)));
    }

    /// <summary>
    /// Scale 0 makes the seconds type integer-only, matching the whole-second values produced by
    /// DATEDIFF(SECOND, ...).
    /// </summary>
    public static SqlDataType BuildSecondsType()
    {
        return Sql.SimpleDataType(
            Sql.TypeAliasKeyword(SqlTypeAlias.Number),
            Sql.DataTypeSize(Sql.LiteralPrecision(38), true, Sql.LiteralPrecision(0)));
    }

    private static SqlFunctionExpr BuildDifference(SqlSingleNameExpr start, SqlSingleNameExpr end)
    {
        // DATEDIFF(SECOND, start, end) is end minus start, so start must be the first operand;
        // swapping them flips the sign.
        return Function("DATEDIFF", SecondUnit(), Name(start), Name(end));
    }

    // TERADATA-style output:
    //   (LPAD(IFF(s < 0, '-', '') || TRUNC(ABS(s) / 60), 5) || ':'
    //    || LPAD(MOD(ABS(s), 60), 2, '0'))
    private static SqlExpr BuildText(SqlSingleNameExpr operand)
    {
        // Worked example for s = -125: the sign is '-', ABS gives 125, TRUNC(125/60) is 2 and
        // MOD(125,60) is 5. '-2' is space-padded to '   -2' and '5' is zero-padded to '05', giving
        // '   -2:05'. At the 599999 bound, '-9999' fits exactly in five columns.
        var sign = Function(
            "IFF",
            Sql.Lt(Name(operand), Sql.LiteralExpr(0)),
            Sql.LiteralExpr(NegativeSign),
            Sql.LiteralExpr(string.Empty));
        // ABS is applied before dividing so that the minus sign comes only from the IFF and is not
        // repeated in the minute digits.
        var minutes = Function("TRUNC", Sql.Div(
            Function("ABS", Name(operand)), Sql.LiteralExpr(60)));
        var seconds = Function("MOD", Function("ABS", Name(operand)), Sql.LiteralExpr(60));
        var minuteField = Function("LPAD", Sql.Concatenation(sign, minutes),
            Sql.LiteralExpr(MinuteFieldWidth));
        var secondField = Function("LPAD", seconds, Sql.LiteralExpr(SecondFieldWidth), Sql.LiteralExpr(ZeroPad));
        var rendered = Sql.Concatenation(Sql.Concatenation(minuteField, Sql.LiteralExpr(FieldSeparator)), secondField);
        return Sql.ParenthesizedExpr(Sequence.Create<SqlExpr, SqlComma>(rendered), default);
    }

    // Integer minutes truncate toward zero.
    private static SqlExpr BuildMinuteField(SqlSingleNameExpr operand)
    {
        // For example, -125 gives TRUNC(-2.083...) = -2.
        return Function("TRUNC", Sql.Div(Name(operand), Sql.LiteralExpr(60)));
    }

    private static SqlExpr BuildSecondField(SqlSingleNameExpr operand)
    {
        // MOD keeps the dividend's sign here, so -125 yields -5, pairing with the -2 minutes from
        // BuildMinuteField.
        return Function("MOD", Name(operand), Sql.LiteralExpr(60));
    }

    private static SqlExpr BuildShift(SqlSingleNameExpr timestamp, SqlSingleNameExpr interval,
        SecondsIntervalRewriteKind shift)
    {
        SqlExpr amount = Name(interval);
        // Subtraction is expressed by negating the interval, so one DATEADD form serves both
        // kinds; ts - iv becomes DATEADD(SECOND, -iv, ts).
        if (shift == SecondsIntervalRewriteKind.TimestampMinus)
        {
            amount = Sql.Negate(amount);
        }
        return Function("DATEADD", SecondUnit(), amount, Name(timestamp));
    }

    private static SqlExpr OutOfRange(SqlExpr seconds)
    {
        return Sql.Gt(Function("ABS", seconds), Sql.LiteralExpr(MaxSecondsMagnitude));
    }

    private static SqlSingleNameExpr SecondUnit()
    {
        // The unit is emitted as a bare identifier, which is how DATEDIFF and DATEADD take their
        // date part.
        return Sql.SingleNameExpr(Sql.Ident("SECOND"));
    }

    private static SqlSingleNameExpr Name(SqlSingleNameExpr source)
    {
        // A fresh node is built from the identifier text on each call; BuildText, for instance,
        // places the same operand in three spots.
        return Sql.SingleNameExpr(Sql.Ident(source.Name.Text));
    }

    private static SqlFunctionExpr Function(string name, params SqlExpr[] arguments)
    {
        // Each argument is wrapped in an argument node, and the function name is emitted as a
        // plain identifier.
        return Sql.FunctionExpr(
            Sql.SingleNameExpr(Sql.Ident(name)),
            Sql.ArgumentList(arguments.Select<SqlExpr, SqlArgumentBase>(argument => Sql.Argument(argument)).ToList()));
    }
}
