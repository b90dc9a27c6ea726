/*
 * Flags string literals used as dates whose format is not expected to carry over, by adding a
 * WrongDateFormatValue issue comment above the literal; the literal itself is always returned
 * unchanged. A literal is flagged when it is one of the listed special words, when it matches the
 * comma, dotted or letter-month patterns, or when its date part still matches them after a
 * trailing time token is removed. The argument overload handles only an argument that wraps a
 * literal and returns every other argument as it is.
 */
using System.Text.RegularExpressions;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Issues;
using static Miberia.AnsiSql.AST.SqlEmitExt;

namespace Miberia.Snow.RSToSnow;

public class RSLiteralExprDateUtils
{
    /// <summary>
    /// Matches quoted text with a comma between runs of letters, digits or spaces, such as '1,1,1',
    /// or quoted text made only of digits, dots and commas, such as '2020.01.01'.
    /// </summary>
    private const string UnsupportedDatePattern = @"^'([a-zA-Z]|\d| )*,([a-zA-Z]|\d| )*'|^'(\d|\.|\,)*'";
    /// <summary>
    /// Matches three dash-separated groups that are each all digits or all letters, such as
    /// '01-Jan-2020'.
    /// </summary>
    private const string DateWithStringMonthPattern = @"^'(\d*|[A-Za-z]*)-(\d*|[A-Za-z]*)-(\d*|[A-Za-z]*)'";

    public static SqlExpr GetArgumentToString(SqlLiteralExpr literal, RSToSnowContext context)
    {
        if (ShouldAddDecoration(literal, context))
        {
            var wrongDateValue = literal.Literal.Text;
            // The issue carries the literal text exactly as written, with its quotes.
            context.EwiProcessor.AddEwiDecoration(literal, context, IssueName.WrongDateFormatValue, CommentPos.Above, wrongDateValue);
        }

        return literal;
    }

    private static bool ShouldAddDecoration(SqlLiteralExpr literal, RSToSnowContext context)
    {
        // The checks run in order and stop at the first match: special words, then the patterns on
        // the whole text, then the check with the time removed.
        return IsASpecialDate(literal) ||
            CheckDate(literal) ||
            ProcessTimestamp(literal, context);
    }

    public static SqlExpr GetArgumentToString(SqlArgumentBase argumentBase, RSToSnowContext context)
    {
        if (argumentBase is SqlArgument sqlArgument && sqlArgument.Expr is SqlLiteralExpr literalExpr)
        {
            return GetArgumentToString(literalExpr, context);
        }

        return argumentBase;
    }

    private static bool CheckDate(SqlLiteralExpr literal)
    {
        var literalText = literal.Literal.Text;
        return IsUnsupportedDate(literalText) || IsDateWithStringMonth(literalText);
    }

    private static HashSet<string> UnsupportedSpecialDates { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        "NOW",
        "TODAY",
        "TOMORROW",
        "YESTERDAY"
    };

    private static bool IsASpecialDate(SqlLiteralExpr literal)
    {
        var dateValue = literal.Literal.Text.Replace("'", string.Empty);
        return UnsupportedSpecialDates.Contains(dateValue);
    }

    private static bool IsUnsupportedDate(string dateText)
    {
        // Matches the unsupported date cases.
        // Example: '1,1,1' <Without single quotes>
        var match = Regex.Match(dateText, UnsupportedDatePattern);
        return match.Success;
    }

    private static bool IsDateWithStringMonth(string dateText)
    {
        var match = Regex.Match(dateText, DateWithStringMonthPattern);
        if (!match.Success)
        {
            return false;
        }

        // Dates written all in digits, such as '2020-01-01', are never flagged by this check.
        var hasLetters = dateText.Any(char.IsLetter);
        if (!hasLetters)
        {
            return false;
        }
        var firstDateNumber = match.Groups[1].Value;
        var lastDateNumber = match.Groups[3].Value;
        // For example, '2020-Jan-01' has a four-digit first group and 'Jan-01-2020' starts with
        // letters, so both return true; '01-Jan-2020' reaches the last group, which is all digits,
        // so it returns false.
        if (!firstDateNumber.All(char.IsDigit) || firstDateNumber.Length == 4)
        {
            return true;
        }
        return !lastDateNumber.All(char.IsDigit);
    }

    private static bool ProcessTimestamp(SqlLiteralExpr literal, RSToSnowContext context)
    {
        // Finding out if there is a Timestamp.
        var splittedLiteral = literal.Literal.Text.Replace("'", string.Empty).Split(' ');
        // The last space-separated token is taken as the time whatever it contains; with a
        // trailing AM or PM, the token before it is dropped too, so "2020-01-01 10:00 PM" leaves
        // "2020-01-01".
        var timestamp = splittedLiteral[^1];
        string dateOnly;
        if (timestamp.Equals("AM", StringComparison.OrdinalIgnoreCase) ||
            timestamp.Equals("PM", StringComparison.OrdinalIgnoreCase))
        {
            dateOnly = string.Join(" ", splittedLiteral.Take(splittedLiteral.Length - 2));
        }
        else
        {
            dateOnly = string.Join(" ", splittedLiteral.Take(splittedLiteral.Length - 1));
        }

        // The following if is to check the case that the string literal is only the timestamp, to not break it further.
        if (string.IsNullOrEmpty(dateOnly))
        {
            return false;
        }
        // The remaining date part is wrapped in a new literal, so CheckDate can apply the same
        // pattern checks to it.
        var newSqlExpr = SqlEmit.Instance.LiteralExpr(dateOnly);
        return CheckDate(newSqlExpr);
    }
}
