/*
 * Finds a numeric bound for an HTTP parameter in a T-SQL statement by using regexes. Read finds
 * the SELECT @var [±n] AS alias projection whose alias matches resultName. It then walks backward
 * through SET/SELECT @target = @source ± n assignments and adds up the offsets. The walk stops at
 * a row read filtered by a run-date function, which gives a RunDate bound, or at a DECLARE integer
 * constant, which gives a literal value. Every other outcome returns null.
 */
using System;
using System.Collections.Generic;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using Miberia.Snow.Assessment.Testbed.Models;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Ssis.Http;

[Export(typeof(ISsisLoopBoundStatement))]
public sealed class SsisLoopBoundStatement : ISsisLoopBoundStatement
{
    private const RegexOptions Options =
        RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.CultureInvariant;

    private static readonly Regex Result = new(
        @"SELECT\s+@(?<variable>\w+)\s*(?:(?<sign>[+-])\s*(?<amount>\d+))?\s+AS\s+\[?(?<alias>\w+)\]?", Options);

    /// <summary>
    /// The lookahead makes the optional amount end at whitespace, a semicolon or the end of the
    /// text.
    /// </summary>
    private static readonly Regex Shift = new(
        @"(?:SELECT|SET)\s+@(?<target>\w+)\s*=\s*@(?<source>\w+)\s*(?:(?<sign>[+-])\s*(?<amount>\d+))?(?=\s|;|$)",
        Options);

    /// <summary>
    /// Matches only integer literals, with an optional minus sign. A sized type such as
    /// decimal(10,2) is allowed before the equals sign.
    /// </summary>
    private static readonly Regex Constant = new(
        @"DECLARE\s+@(?<variable>\w+)\s+\w+(?:\s*\([^)]*\))?\s*=\s*(?<sign>-)?(?<value>\d+)", Options);

    /// <summary>
    /// The table can have up to three name parts, and spaces around the dots are allowed. The lazy
    /// value stops at the next statement keyword, a semicolon or the end. Singleline lets the value
    /// span lines.
    /// </summary>
    private static readonly Regex RowRead = new(
        @"SELECT\s+@(?<variable>\w+)\s*=\s*(?<column>\[?\w+\]?)\s+FROM\s+(?<table>(?:\[?\w+\]?\s*\.\s*){0,2}\[?\w+\]?)\s+WHERE\s+(?<filter>\[?\w+\]?)\s*=\s*(?<value>.+?)(?=\s+(?:SELECT|SET|DECLARE|IF|RETURN)\b|;|$)",
        RegexOptions.Compiled | RegexOptions.IgnoreCase | RegexOptions.Singleline | RegexOptions.CultureInvariant);

    private static readonly Regex RunDate = new(
        @"\b(?:GETDATE|SYSDATETIME|CURRENT_TIMESTAMP|SYSDATETIMEOFFSET|GETUTCDATE)\b",
        Options);

    public TestbedHttpParameterBound? Read(string statement, string resultName, string variable)
    {
        var match = Result.Matches(statement).FirstOrDefault(match =>
            string.Equals(match.Groups["alias"].Value, resultName, StringComparison.OrdinalIgnoreCase));
        if (match is null)
        {
            return null;
        }

        var offset = SignedAmount(match);
        var current = match.Groups["variable"].Value;
        var shifts = Shift.Matches(statement).ToList();
        // The seen set stops cyclic chains such as @a = @b and @b = @a. When a variable comes up
        // again, the loop ends and returns null.
        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        while (seen.Add(current))
        {
            var row = RowRead.Matches(statement).FirstOrDefault(match => Same(match, "variable", current));
            if (row is not null)
            {
                // A row read is checked before a constant. If its WHERE value does not use a
                // run-date function, the result is null and the chain is not followed further.
                return RunDate.IsMatch(row.Groups["value"].Value)
                    ? new(variable,
                        statement,
                        row.Groups["table"].Value.Replace(" ", string.Empty, StringComparison.Ordinal),
                        row.Groups["column"].Value,
                        row.Groups["filter"].Value,
                        TestbedHttpBoundFilter.RunDate,
                        offset,
                        null)
                    : null;
            }

            var constant = Constant.Matches(statement).FirstOrDefault(match => Same(match, "variable", current));
            // A DECLARE is skipped if a later assignment overwrites the variable. In that case the
            // chain follows the shift instead.
            if (constant is not null
                && !shifts.Any(match => Same(match, "target", current) && match.Index > constant.Index))
            {
                var value = long.Parse(constant.Groups["value"].Value, CultureInfo.InvariantCulture);
                if (constant.Groups["sign"].Success)
                {
                    value = -value;
                }

                // Example: DECLARE @n int = 5; SET @m = @n + 2; SELECT @m - 1 AS Limit. The offset
                // starts at -1, the shift to @n adds 2 to make it 1, and the constant 5 gives
                // Value 6.
                return new(variable, statement, null, null, null, null, 0, Value: value + offset);
            }

            // The last assignment to the variable is the one taken.
            var shift = shifts.LastOrDefault(match => Same(match, "target", current));
            if (shift is null)
            {
                return null;
            }

            offset += SignedAmount(shift);
            current = shift.Groups["source"].Value;
        }

        return null;
    }

    private static bool Same(Match match, string group, string name)
    {
        return string.Equals(match.Groups[group].Value, name, StringComparison.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Returns 0 when there is no amount. For example, "- 3" gives -3.
    /// </summary>
    private static int SignedAmount(Match match)
    {
        if (!match.Groups["amount"].Success)
        {
            return 0;
        }

        var amount = int.Parse(match.Groups["amount"].Value, CultureInfo.InvariantCulture);
        return match.Groups["sign"].Value == "-" ? -amount : amount;
    }
}
