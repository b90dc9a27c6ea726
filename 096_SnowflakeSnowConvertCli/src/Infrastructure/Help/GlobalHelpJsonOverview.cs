/*
 * Keeps one array of command names that return a structured result and exposes it both as a list
 * and as formatted help text. Both public properties read the same private array, so the two help
 * forms cannot disagree. The text form places up to four names on one line in English list style.
 * Longer lists put the first four on the first line and all the rest on a second line.
 */
namespace Snowflake.SnowConvert.Cli.Infrastructure.Help;

/// <summary>
/// Single source for the names of commands that return a structured result, used by
/// both the JSON and the human-oriented help.
/// </summary>
public static class GlobalHelpJsonOverview
{
    /// <summary>
    /// Full command names that return a structured result.
    /// </summary>
    public static IReadOnlyList<string> StructuredEnvelopeResultPhrases => StructuredEnvelopeResultCommands;

    /// <summary>
    /// Human-readable lines listing the commands that return a structured result.
    /// </summary>
    public static string StructuredEnvelopeCommandsHelpLines => FormatStructuredEnvelopeCommandsHelpLines();

    /// <summary>
    /// For example, with names a to f the result is "  With result: a, b, c, d," then a newline and
    /// "  e and f." with a final newline. With exactly five names the second line is just "  e.".
    /// </summary>
    private static string FormatStructuredEnvelopeCommandsHelpLines()
    {
        var names = StructuredEnvelopeResultCommands;
        // An empty array produces no line at all, not an empty "With result" line.
        if (names.Length == 0)
        {
            return string.Empty;
        }

        if (names.Length <= 4)
        {
            return $"  With result: {JoinEnglishCommaAnd(names)}.\n";
        }

        // The first four names are comma-joined without "and", because the list continues on the
        // next line.
        var front = string.Join(", ", names.Take(4));
        var last = JoinEnglishCommaAnd(names.Skip(4).ToArray());
        return $"  With result: {front},\n  {last}.\n";
    }

    /// <summary>
    /// Three or more items use a serial comma: "a, b, and c". Two items give "a and b", and one
    /// item is returned as is.
    /// </summary>
    private static string JoinEnglishCommaAnd(IReadOnlyList<string> items)
    {
        return items.Count switch
        {
            0 => string.Empty,
            1 => items[0],
            2 => $"{items[0]} and {items[1]}",
            _ => string.Join(", ", items.Take(items.Count - 1)) + $", and {items[^1]}"
        };
    }

    /// <summary>
    /// Joins with a single space so generated entries match the literal ones below.
    /// </summary>
    private static string BranchCommand(string branch, string command) => $"{branch} {command}";

    /// <summary>
    /// Array order is the order used in both help forms. "code sync --continue" is listed as its
    /// own phrase, flag included.
    /// </summary>
    private static readonly string[] StructuredEnvelopeResultCommands =
    [
        BranchCommand("code", "extract"),
        BranchCommand("code", "convert"),
        BranchCommand("code", "deploy"),
        BranchCommand("code", "add"),
        BranchCommand("code", "resync"),
        BranchCommand("code", "find"),
        BranchCommand("code", "sync"),
        "code sync --continue",
        "query",
        "connection list",
        "connection test",
        "project info",
        "project status",
        "settings list",
        "settings get",
        "settings set",
        "settings unset",
        "data migrate create-workflow",
        "data migrate status",
        "data migrate list",
        "data migrate generate-config",
        "data migrate pause",
        "data migrate resume",
        "data migrate cancel",
        "data validate create-workflow",
        "data validate status",
        "data validate list",
        "data validate generate-config",
        "data validate pause",
        "data validate resume",
        "data validate cancel",
        "data orchestrator setup",
        "data orchestrator update",
        "data orchestrator start",
        "data orchestrator stop",
        "data orchestrator status",
        "data worker setup",
        "data worker update",
        "data worker start",
        "data worker stop",
        "data worker status",
        "data worker generate-config",
        "versions",
        "versions remove",
        "test seed",
        "test capture",
        "test validate",
        "test etl-validate",
        "test doctor",
        "test lineage",
    ];
}
