using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.OraToSnow.Utilities.Interfaces;
using Zenletia.Common.Tools.Composition;
using LiteralKind = Miberia.AnsiSql.AST.LiteralKind;

namespace Miberia.Snow.OraToSnow.BuiltInPackages;

/// <summary>
/// Converts DBMS_LOCK.SLEEP / DBMS_SESSION.SLEEP calls into SYSTEM$WAIT calls.
///
/// The SLEEP argument is a number of seconds (fractions allowed). A fractional
/// value becomes SYSTEM$WAIT(milliseconds, 'MILLISECONDS'). A quoted numeric
/// string or a literal expression that can be folded to a whole number of
/// seconds becomes an integer literal. When the argument is neither a number
/// nor foldable and names a runtime value, the wait is built dynamically with
/// EXECUTE IMMEDIATE and ROUND(delay * 1000) milliseconds. Any other value is
/// passed along unchanged.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraDbmsSleepProcedureCallReplacer : SingleReplaceAstDelegate<OraPlProcedureCall, SqlStat, OraToSnowContext>
{
    /// <summary>
    /// Only the package prefixes are kept; the member name is checked separately against Member, so
    /// either package's SLEEP matches.
    /// </summary>
    private static readonly string[] SleepPackages = { "DBMS_LOCK.SLEEP".Split('.')[0], "DBMS_SESSION.SLEEP".Split('.')[0] };
    /// <summary>
    /// Both sleep procedures share the member name SLEEP, so the first entry's member serves for
    /// both.
    /// </summary>
    private static readonly string Member = "DBMS_LOCK.SLEEP".Split('.')[1];
    private const string MillisecondsUnit = "MILLISECONDS";
    private const int MillisecondsPerSecond = 1000;
    private const string NullName = "NULL";
    // Fold depth is capped so a pathological or recursive argument tree cannot
    // be walked without bound. Beyond the cap the value is not folded.
    private const int MaxFoldDepth = 32;

    private readonly IOraBuiltInPackageUtils OraBuiltInPackageUtils;

    public override PriorityLevel SCPriority => PriorityLevel.High;

    [ImportingConstructor]
    public OraDbmsSleepProcedureCallReplacer(
        [Import(AllowDefault = true)] IOraBuiltInPackageUtils oraBuiltInPackageUtils)
    {
        OraBuiltInPackageUtils = oraBuiltInPackageUtils;
    }

    protected override bool IsApplicable(OraPlProcedureCall node, OraToSnowContext ctx)
    {
        if (!node.Name.GetName(NameFormat.Simple).Equals(Member, System.StringComparison.OrdinalIgnoreCase))
        {
            return false;
        }

        // The package name is resolved through the utilities, so a qualified or aliased call still
        // maps to DBMS_LOCK or DBMS_SESSION before comparison.
        string pkgName = OraBuiltInPackageUtils.GetBuiltInPackageName(OraBuiltInPackageUtils.GetPackageName(node.Name));
        // Both the name match and the built-in check are required; a user package that happens to
        // be named DBMS_LOCK with a SLEEP member is left alone.
        return System.Array.Exists(SleepPackages, p => p.Equals(pkgName, System.StringComparison.OrdinalIgnoreCase))
            && OraBuiltInPackageUtils.IsBuiltInPkg(pkgName, ctx);
    }

    protected override SqlStat NewNode(OraPlProcedureCall node, OraToSnowContext ctx)
    {
        // A call with no first argument leaves seconds null, which yields SYSTEM$WAIT() with no
        // arguments plus the no-equivalent warning.
        SqlExpr? seconds = node.ParameterList.Value
            ?.Arguments.GetArgumentAt(0)
            ?.GetExpr();
        string numericText = string.Empty;
        bool folded = false;
        if (seconds != null)
        {
            // Folding is tried only when the argument is not already a plain numeric literal, so a
            // literal keeps its own text.
            numericText = GetNumericText(seconds);
            if (numericText.Length == 0 && FoldSeconds(seconds) is decimal foldedSeconds)
            {
                numericText = FormatSeconds(foldedSeconds);
                folded = true;
            }
        }

        // Exponent notation also counts as fractional, so 1e3 takes the milliseconds path and
        // becomes 1000000 ms.
        bool isFractionalLiteral = numericText.Length > 0 && IsFractional(numericText);
        int? awaitWholeMilliseconds = ToMillisecondsWhenFractional(numericText, isFractionalLiteral);
        // A fractional value that cannot be converted to whole milliseconds
        // (out of range) is not convertible.
        bool convertible = numericText.Length > 0 && (!isFractionalLiteral || awaitWholeMilliseconds is not null);

        // A bare string literal holding a number, such as '5', is recognized here so it can be
        // emitted as the integer 5 rather than the string.
        bool isNumericString = seconds is SqlLiteralExpr bareLiteral && bareLiteral.Literal?.Kind == LiteralKind.StringLit
            && numericText.Length > 0;
        // A quoted whole number outside int range is not convertible either.
        convertible = convertible && !(isNumericString && !isFractionalLiteral
            && !int.TryParse(numericText, NumberStyles.Integer, CultureInfo.InvariantCulture, out _));

        // Only a delay that names a runtime value (NULL does not count) is
        // waited on dynamically.
        if (!convertible && seconds != null && IsRuntimeDelay(seconds, numericText))
        {
            // A dynamic wait only carries the dynamic-duration warning, never the no-equivalent
            // one, because it returns before that check.
            SqlStat dynamicResult = BuildDynamicWait(seconds);
            EwiProcessor.AddEwiDecoration(dynamicResult, ctx, IssueName.OraDynamicSleepDuration);
            return dynamicResult;
        }

        var arguments = new List<SqlArgumentBase>();
        if (awaitWholeMilliseconds is int millis)
        {
            // Fractional seconds become whole milliseconds; a positive delay
            // below one millisecond keeps a 1 ms floor.
            arguments.Add(Sql.Argument(Sql.LiteralExpr(Sql.Literal(millis))));
            arguments.Add(Sql.Argument(Sql.LiteralExpr(MillisecondsUnit)));
        }
        else if (convertible && (isNumericString || folded))
        {
            // A quoted numeric string or a folded whole value is passed as an
            // integer literal of seconds.
            arguments.Add(Sql.Argument(Sql.LiteralExpr(Sql.Literal(int.Parse(numericText, CultureInfo.InvariantCulture)))));
        }
        else if (seconds is not null)
        {
            // Any other value is passed through unmodified rather than guess
            // its unit or magnitude.
            arguments.Add(Sql.Argument(seconds));
        }

        SqlStat result = Sql.Call(Sql.RoutineInvocation(
            Sql.SimpleName("SYSTEM$WAIT"),
            Sql.ArgumentList(arguments)));

        // Non-convertible values, including NULL and out-of-range fractions, reach here after
        // falling through to the pass-through branch.
        if (!convertible)
        {
            // A value that could not be converted remains a conversion limitation.
            EwiProcessor.AddEwiDecoration(result, ctx, IssueName.OraPackageNoEquivalent);
        }

        return result;
    }

    private static bool IsRuntimeDelay(SqlExpr value, string numericText)
    {
        if (numericText.Length > 0)
        {
            return false;
        }

        // Any name other than NULL in the expression makes it a runtime delay.
        return value.Descendants(false).Prepend<IAst>(value).OfType<SqlExprName>().Any(IsRuntimeName);
    }

    private static bool IsRuntimeName(SqlExprName name)
        => !NullName.Equals(name.GetName(), System.StringComparison.OrdinalIgnoreCase);

    /// <summary>
    /// EXECUTE IMMEDIATE 'CALL SYSTEM$WAIT(' || ROUND(delay * 1000) || ', ''MILLISECONDS'')':
    /// the delay is evaluated at run time and rounded to whole milliseconds.
    /// </summary>
    private static SqlStat BuildDynamicWait(SqlExpr delay)
    {
        // ROUND rather than truncation: 1.0005 seconds becomes 1001 ms after rounding in the
        // generated SQL.
        SqlExpr truncated = Sql.FunctionExpr(
            Sql.SingleNameExpr("ROUND"),
            Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.Mult(GroupWhenOperator(delay), Sql.LiteralExpr(Sql.Literal(MillisecondsPerSecond)))),
            }));
        // Concatenation builds the CALL text at run time because SYSTEM$WAIT needs a literal
        // count; the unit is written with doubled quotes to survive inside the string.
        SqlExpr sql = Sql.Concatenation(
            Sql.LiteralExpr("CALL SYSTEM$WAIT("),
            Sql.Concatenation(
                truncated,
                Sql.LiteralExpr($", ''{MillisecondsUnit}'')")));
        return Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(sql, null));
    }

    /// Parenthesizes an operator expression so that `* 1000` applies to the
    /// whole delay.
    private static SqlExpr GroupWhenOperator(SqlExpr delay) =>
        delay is SqlBinaryOperation or SqlUnaryExpr
            ? Sql.ParenthesizedExpr(new List<SqlExpr> { delay })
            : delay;

    /// <summary>
    /// Folds the sleep argument to a number of seconds when every operand is
    /// a numeric literal combined with +, -, * or /. Returns null when any
    /// operand is not a numeric literal or the result is out of range.
    /// </summary>
    private static decimal? FoldSeconds(SqlExpr expr)
    {
        try
        {
            return FoldChecked(expr, MaxFoldDepth);
        }
        catch (System.ArithmeticException)
        {
            // A fold that overflows decimal is treated as non-constant.
            return null;
        }
    }

    private static decimal? FoldChecked(SqlExpr expr, int remainingDepth)
    {
        // A numeric literal or a negated one folds directly.
        string literal = GetNumericText(expr);
        if (literal.Length > 0)
        {
            // Literal operands pass through Bounded too, so a single literal above int.MaxValue
            // stops the whole fold.
            return ParseSeconds(literal);
        }

        // The depth check comes after the literal test, so a literal is still read at depth zero.
        if (remainingDepth <= 0)
        {
            return null;
        }

        SqlExpr inner = expr.GetExpr();
        // GetExpr returning the same instance means there is no wrapper left to peel.
        if (!ReferenceEquals(inner, expr))
        {
            // Peel wrapper layers around the operand.
            return FoldChecked(inner, remainingDepth - 1);
        }

        if (expr is SqlPositive positive)
        {
            return FoldChecked(positive.Expr, remainingDepth - 1);
        }

        if (expr is SqlNegate negate)
        {
            return FoldChecked(negate.Expr, remainingDepth - 1) is decimal value ? Bounded(-value) : null;
        }

        if (expr is not SqlBinaryOperation operation)
        {
            return null;
        }

        if (FoldChecked(operation.Left, remainingDepth - 1) is not decimal left
            || FoldChecked(operation.Right, remainingDepth - 1) is not decimal right)
        {
            return null;
        }

        return FoldOperation(operation, left, right);
    }

    private static decimal? FoldOperation(SqlBinaryOperation operation, decimal left, decimal right)
    {
        switch (operation)
        {
            case SqlPlus:
                return Bounded(left + right);
            case SqlMinus:
                return Bounded(left - right);
            case SqlMult:
                return Bounded(left * right);
            // Division by zero is not folded, leaving the value non-constant instead of throwing.
            case SqlDiv when right != 0m:
                return Bounded(left / right);
            default:
                return null;
        }
    }

    /// Folded values stay within int range; anything larger is not folded.
    private static decimal? Bounded(decimal value) =>
        System.Math.Abs(value) > int.MaxValue ? null : value;

    private static decimal? ParseSeconds(string text)
    {
        if (!decimal.TryParse(text, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal seconds))
        {
            return null;
        }
        return Bounded(seconds);
    }

    /// Plain decimal notation for folded values. Whole results are written
    /// without a fraction (60.00 -> "60").
    private static string FormatSeconds(decimal seconds)
        => decimal.Truncate(seconds) == seconds
            ? decimal.Truncate(seconds).ToString("0", CultureInfo.InvariantCulture)
            : seconds.ToString(CultureInfo.InvariantCulture);

    /// Converts the seconds to milliseconds only when the value is fractional.
    private static int? ToMillisecondsWhenFractional(string numericText, bool isFractionalLiteral)
        => isFractionalLiteral ? ToMilliseconds(numericText) : null;

    /// <summary>
    /// Returns the numeric text of the argument expression, or empty when the
    /// argument is not a numeric literal.
    /// </summary>
    /// <remarks>
    /// A signed numeric literal, a negated numeric literal, a numeric literal
    /// and a string literal holding a number are recognized. Any other
    /// argument yields an empty string.
    /// </remarks>
    private static string GetNumericText(SqlExpr value)
    {
        SqlExpr unwrapped = value;
        switch (unwrapped)
        {
            case SqlSignedNumericLiteral signed:
                return signed.Literal.Text;
            // A negated numeric literal is rendered as a leading minus, so -(2.5) reads as "-2.5".
            case SqlNegate { Expr: SqlLiteralExpr { Literal: { Kind: var kind } operand, } } when IsNumericKind(kind):
                return $"-{operand.Text}";
            case SqlLiteralExpr { Literal: { Kind: var kind } literal } when IsNumericKind(kind):
                return literal.Text;
            // The quotes are stripped before parsing; the returned text has no quotes, so a string
            // like '0.5' feeds the fractional path.
            case SqlLiteralExpr { Literal.Kind: LiteralKind.StringLit or LiteralKind.NlString } literal
                when decimal.TryParse(literal.Literal.Text.Trim('\''), NumberStyles.Float, CultureInfo.InvariantCulture, out decimal nested):
                return literal.Literal.Text.Trim('\'');
            default:
                return string.Empty;
        }
    }

    private static bool IsNumericKind(LiteralKind kind) =>
        kind is LiteralKind.IntegerLit or LiteralKind.DecimalLit or LiteralKind.Number
            or LiteralKind.Real or LiteralKind.Double; // Real/Double: the binary floating-point literals, with their infinity and NaN

    private static bool IsFractional(string text) =>
        text.Contains('.') || text.Contains('e') || text.Contains('E');

    private static int? ToMilliseconds(string secondsText)
    {
        if (!decimal.TryParse(secondsText, NumberStyles.Float, CultureInfo.InvariantCulture, out decimal seconds))
        {
            return null;
        }

        // 2147483 seconds is the largest whole-second magnitude whose millisecond count fits in
        // int (2147483000).
        if (System.Math.Abs(seconds) > 2147483m)
        {
            return null;
        }

        // Midpoints round away from zero: 0.0005 s becomes 1 ms and -0.0005 s becomes -1 ms.
        int millis = (int)System.Math.Round(seconds * MillisecondsPerSecond, System.MidpointRounding.AwayFromZero);
        // A positive delay that rounds to 0 ms, such as 0.0001 s, is raised to 1 ms so a requested
        // sleep still waits.
        return millis == 0 && seconds > 0m ? 1 : millis;
    }
}
