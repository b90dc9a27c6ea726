/*
 * Turns dynamic SQL analysis values into Spectre.Console markup strings for console output. Raw
 * text is escaped so brackets in it are not read as markup tags, and empty input is shown as a
 * dimmed "none" placeholder.
 */
using System.Collections.Generic;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Spectre.Console;

#nullable enable

namespace Snowflake.SnowConvert.Cli.Commands.Assessment.SqlDynamic;

public static class SqlDynamicFormatters
{
    public const string NonePlaceholder = "none";

    /// <summary>
    /// The match ignores case, so "pending" still renders as a colored uppercase PENDING. Any other
    /// status keeps its own casing and is escaped.
    /// </summary>
    public static string FormatStatus(string status) => status.ToUpperInvariant() switch
    {
        "PENDING" => ConsoleFormatters.WarningColor("PENDING"),
        "REVIEWED" => ConsoleFormatters.SuccessColor("REVIEWED"),
        _ => status.EscapeMarkup()
    };

    public static string FormatCategory(IReadOnlyCollection<string> category)
    {
        // The values are joined before escaping, so {"a", "b"} renders as "a | b".
        return category.Count > 0
            ? string.Join(" | ", category).EscapeMarkup()
            : ConsoleFormatters.Dim(NonePlaceholder);
    }

    public static string FormatOptional(string? value)
    {
        return string.IsNullOrEmpty(value)
            ? ConsoleFormatters.Dim(NonePlaceholder)
            : value.EscapeMarkup();
    }
}
