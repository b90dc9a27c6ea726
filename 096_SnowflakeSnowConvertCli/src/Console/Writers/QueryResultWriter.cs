/*
 * Renders a list of row dictionaries as a Spectre table, followed by a footer with the row count
 * or a limit warning. The column set comes from the first row's keys. Each cell value is
 * formatted, cut to a fixed width and escaped before it is added. An empty list prints a single
 * dim message, with no table and no footer.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

namespace Snowflake.SnowConvert.Cli.Console.Writers;

/// <summary>
/// Writes query results to the terminal as a formatted table.
/// </summary>
public class QueryResultWriter : IQueryResultWriter
{
    private const int MaxColumnWidth = 50;

    private readonly IAnsiConsole _console;

    /// <summary>
    /// Initializes a new instance of the <see cref="QueryResultWriter" /> class.
    /// </summary>
    public QueryResultWriter(IAnsiConsole console)
    {
        _console = console;
    }

    /// <summary>
    /// Writes query results to the console as a table, limited to <paramref name="maxRows" /> rows.
    /// </summary>
    public void WriteResults(IReadOnlyList<Dictionary<string, object>> results, int? maxRows = 1000)
    {
        if (results.Count == 0)
        {
            _console.DimLine("No rows returned");
            return;
        }

        // ── Build the table ─────────────────────────────
        var table = ConsoleFormatters.CreateTable();

        // Only the first row's keys become columns, so keys that appear only in later rows are not
        // shown, and a later row missing a key renders that cell as NULL.
        var columns = results[0].Keys.ToArray();

        foreach (var column in columns)
        {
            // Column names are escaped too, because a bracket in a name would otherwise be parsed
            // as Spectre markup.
            table.AddColumn(EscapeMarkup(column));
        }

        // A null maxRows means no limit; for example, 1500 rows with maxRows 1000 gives
        // isTruncated true, displayCount 1000, and a warning footer instead of a count.
        var effectiveMax = maxRows ?? int.MaxValue;
        var isTruncated = results.Count > effectiveMax;
        var displayCount = isTruncated ? effectiveMax : results.Count;

        for (var i = 0; i < displayCount; i++)
        {
            var row = new string[columns.Length];
            for (var j = 0; j < columns.Length; j++)
            {
                var value = results[i].GetValueOrDefault(columns[j]);
                // The NULL marker is deliberate markup, so it is not escaped; other values are
                // truncated before escaping, so an escaped bracket pair is never cut in half.
                row[j] = value is null or DBNull
                    ? ConsoleFormatters.Dim("NULL")
                    : EscapeMarkup(ConsoleFormatters.TruncateText(FormatValue(value), MaxColumnWidth));
            }

            table.AddRow(row);
        }

        _console.Write(table);

        // ── Summary footer ──────────────────────────────
        _console.Spacing(1);

        if (isTruncated)
        {
            _console.MarkupLine(ConsoleFormatters.WarningColor($"Result set limited to {displayCount} rows"));
        }
        else
        {
            _console.DimLine($"{displayCount} row(s) returned");
        }
    }

    private static string FormatValue(object value)
    {
        // "R" with the invariant culture prints floats and doubles at round-trip precision with a
        // dot decimal separator whatever the locale; other types fall back to ToString, or an
        // empty string if that returns null.
        return value switch
        {
            float floatValue => floatValue.ToString("R", CultureInfo.InvariantCulture),
            double doubleValue => doubleValue.ToString("R", CultureInfo.InvariantCulture),
            _ => value.ToString() ?? ""
        };
    }

    private static string EscapeMarkup(string value)
    {
        // Doubling brackets is Spectre's markup escape, so "a[1]" becomes "a[[1]]" and is
        // displayed literally as a[1].
        return value.Replace("[", "[[").Replace("]", "]]");
    }
}
