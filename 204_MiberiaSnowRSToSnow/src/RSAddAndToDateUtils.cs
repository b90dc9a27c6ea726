/*
 * Reads the arguments of date-add style calls: it pulls quote-free text out of literal arguments,
 * parses date literals with the invariant culture, and works out whether a year quantity is a
 * constant integer. A year quantity counts as constant when it is an integer literal, a negated
 * signed literal, or a single +, -, * or / between simple operands, which DataTable.Compute
 * evaluates. Every evaluation failure becomes null, so callers read null as "not a constant". The
 * leap checks combine that year count or the unit name with the start date.
 */
using Zenletia.Common.AST;
using Microsoft.VisualBasic.CompilerServices;
using Miberia.AnsiSql.AST;
using System.Data;
using System.Globalization;
using System.Runtime.CompilerServices;

namespace Miberia.Snow.RSToSnow;

public class RSAddAndToDateUtils
{
    protected internal static string GetArgumentToString(SqlArgumentBase argumentBase)
    {
        // All single quotes are removed, not just the outer pair, so "'2020-02-29'" becomes
        // "2020-02-29"; any non-literal argument gives an empty string, which GetDate reads as no
        // date.
        if (argumentBase is SqlArgument { Expr: SqlLiteralExpr literalExpr })
            return literalExpr.Literal.Text.Replace("'", string.Empty);
        return string.Empty;
    }

    protected internal static bool RequiresLeapDayAdjustment(DateTime date, SqlArgumentBase argumentBase)
    {
        if (argumentBase is not SqlArgument argument)
        {
            return false;
        }

        var years = GetYearsFromArgument(argument.Expr);
        if (!years.HasValue)
        {
            return false;
        }

        // The start day is not checked here, only the target year: for 2020-02-29, one year gives
        // 2021, which is not a leap year, so the result is true; four years gives 2024, so the
        // result is false.
        return !DateTime.IsLeapYear(date.AddYears(years.Value).Year);
    }

    protected internal static bool IsNonConstantYearQuantity(SqlArgumentBase argumentBase)
    {
        // True both for argument kinds other than SqlArgument and for expressions that
        // GetYearsFromArgument cannot reduce to an integer.
        return argumentBase is not SqlArgument argument || !GetYearsFromArgument(argument.Expr).HasValue;
    }

    /// <summary>
    /// Only one operator level is handled, and a nested operand becomes empty text in
    /// GetStringFromSqlExpr; negating a null parse result stays null.
    /// </summary>
    private static int? GetYearsFromArgument(SqlExpr expr)
    {
        return expr switch
        {
            SqlLiteralExpr literalExpr => TryIntegerFromString(literalExpr.Literal.Text),
            SqlNegate { Expr: SqlSignedNumericLiteral sqlSignedNumericLiteral } => -TryIntegerFromString(sqlSignedNumericLiteral.Literal.Text),
            SqlMinus binaryOperation => EvaluateExpression(binaryOperation.Left, binaryOperation.Operator, binaryOperation.Right),
            SqlPlus binaryOperation => EvaluateExpression(binaryOperation.Left, binaryOperation.Operator, binaryOperation.Right),
            SqlMult binaryOperation => EvaluateExpression(binaryOperation.Left, binaryOperation.Operator, binaryOperation.Right),
            SqlDiv binaryOperation => EvaluateExpression(binaryOperation.Left, binaryOperation.Operator, binaryOperation.Right),
            _ => null,
        };
    }

    private static int? TryIntegerFromString(string text)
    {
        try
        {
            // The Visual Basic runtime conversion throws on text it cannot convert, and that is
            // turned into null.
            return IntegerType.FromString(text);
        }
        catch
        {
            return null;
        }
    }

    private static int? EvaluateExpression(SqlExpr left, SqlOperator oper, SqlExpr right)
    {
        try
        {
            // Builds the expression text from the operand texts, for example "3" + "*" + "2" gives
            // "3*2", which Compute evaluates to 6; unsupported operands add empty text, and any
            // exception from Compute or the Int32 conversion yields null.
            var operation = GetStringFromSqlExpr(left) + oper.Text + GetStringFromSqlExpr(right);
            var result = new DataTable().Compute(operation, string.Empty);
            return Convert.ToInt32(result);
        }
        catch
        {
            return null;
        }
    }

    private static string GetStringFromSqlExpr(SqlExpr expr)
    {
        return expr switch
        {
            SqlArgument argument => GetStringFromSqlExpr(argument.Expr),
            SqlLiteralExpr literalExpr => literalExpr.Literal.Text,
            SqlNegate { Expr: SqlSignedNumericLiteral sqlSignedNumericLiteral } => "-" + sqlSignedNumericLiteral.Literal.Text,
            SqlSingleNameExpr singleNameExpr => singleNameExpr.Name.Text,
            _ => string.Empty,
        };
    }

    protected internal static bool IsLeapYearAdjustmentRequired(DateTime date, SqlArgumentBase arg)
    {
        // The month is not checked, so any 29th in a leap year qualifies when the unit argument is
        // the bare name year in any letter case.
        if (DateTime.IsLeapYear(date.Year) && date.Day == 29)
        {
            if (arg is SqlArgument { Expr: SqlSingleNameExpr singleNameExpr })
            {
                return singleNameExpr.Name.Text.Equals("year", StringComparison.OrdinalIgnoreCase);
            }
        }

        return false;
    }

    protected internal static DateTime? GetDate(SqlArgumentBase argumentBase)
    {
        var text = GetArgumentToString(argumentBase);

        // Both empty text and text that does not parse give null rather than throwing.
        return string.IsNullOrEmpty(text) ? null :
            DateTime.TryParse(text, CultureInfo.InvariantCulture, DateTimeStyles.None, out var date) ? date : null;
    }
}
