using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Services.Etl;

/// <summary>
/// One <c>CREATE OR REPLACE TASK</c> statement of a translated SSIS package, as
/// <see cref="SsisTaskGraphParser"/> reads it: its name and key, the tasks it waits for
/// (<c>AFTER</c>), its other header lines (the <c>CREATE</c> line first, then the parameters,
/// <c>CONFIG</c> among them) and its body. A task written with the header, <c>AS</c> and the body on
/// their own lines is editable; the linker may change its waits, body and CONFIG, and the task is
/// then rendered again from those parts. Any other task keeps its original text.
/// </summary>
internal sealed class SsisTaskNode
{
    private static readonly Regex WhenLineRegex = new(
        @"^\s*WHEN\b",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

    private static readonly Regex LeadingWhitespaceRegex = new(
        @"^\s*",
        RegexOptions.Compiled | RegexOptions.CultureInvariant);

    /// <param name="qualifiedName">The task name as written, with its qualifiers and quotes.</param>
    /// <param name="key">The canonical key of the name (see <see cref="SsisPackageNaming.TaskKey"/>).</param>
    /// <param name="after">The tasks the task waits for, in the order the AFTER clause lists them.</param>
    /// <param name="afterLine">The AFTER line as written; null when the task has none or is inline.</param>
    /// <param name="headerLines">The header lines other than AFTER, from the CREATE line up to the line before AS.</param>
    /// <param name="bodyLines">The body lines after AS, through the line that ends the statement.</param>
    /// <param name="hasConfig">Whether the header sets CONFIG.</param>
    /// <param name="editable">Whether the task is written as header, AS and body on their own lines.</param>
    /// <param name="configLine">The index in <paramref name="headerLines"/> where CONFIG starts, when it does.</param>
    public SsisTaskNode(
        string qualifiedName,
        string key,
        List<SsisTaskReference> after,
        string? afterLine,
        List<string> headerLines,
        List<string> bodyLines,
        bool hasConfig,
        bool editable,
        int? configLine)
    {
        QualifiedName = qualifiedName;
        Key = key;
        After = after;
        AfterLine = afterLine;
        HeaderLines = headerLines;
        BodyLines = bodyLines;
        HasConfig = hasConfig;
        Editable = editable;
        ConfigLine = configLine;
    }

    public string QualifiedName { get; }

    public string Key { get; }

    /// <summary>The tasks this task waits for.</summary>
    public List<SsisTaskReference> After { get; set; }

    /// <summary>The AFTER line as first read; its indentation is kept when the waits are rewritten.</summary>
    public string? AfterLine { get; }

    public List<string> HeaderLines { get; private set; }

    public List<string> BodyLines { get; set; }

    public bool HasConfig { get; private set; }

    public bool Editable { get; }

    public int? ConfigLine { get; private set; }

    /// <summary>The line break the file uses.</summary>
    public string Newline { get; set; } = "\n";

    /// <summary>The statement exactly as the file holds it, including its last line break.</summary>
    public string OriginalText { get; set; } = string.Empty;

    /// <summary>The text between the previous statement (or the file start) and this one.</summary>
    public string Preamble { get; set; } = string.Empty;

    /// <summary>Whether the task was changed and must be rendered from its parts.</summary>
    public bool Dirty { get; set; }

    /// <summary>
    /// Reads the CONFIG literal (<c>$$…$$</c> or a single-quoted string) and the header lines
    /// that remain without it. False when the task has no CONFIG or the literal does not close.
    /// </summary>
    public bool TryReadConfig(out string raw, out List<string> headerWithoutConfig)
    {
        raw = string.Empty;
        headerWithoutConfig = HeaderLines;
        if (!HasConfig || ConfigLine is not { } configLine || configLine >= HeaderLines.Count)
        {
            return false;
        }

        var header = string.Join("\n", HeaderLines);
        var lineStarts = new List<int>(HeaderLines.Count);
        var offset = 0;
        foreach (var line in HeaderLines)
        {
            lineStarts.Add(offset);
            offset += line.Length + 1;
        }

        if (!SsisTaskGraphConfig.TryReadClause(header, lineStarts[configLine], out var end, out var value))
        {
            return false;
        }

        // The lines from CONFIG through the one holding the closing delimiter go; text after the
        // delimiter on that line stays as a line of its own.
        var lastLine = lineStarts.FindLastIndex(start => start < end);
        var remainder = end - lineStarts[lastLine] < HeaderLines[lastLine].Length
            ? HeaderLines[lastLine][(end - lineStarts[lastLine])..]
            : string.Empty;
        var kept = new List<string>(HeaderLines.Count);
        kept.AddRange(HeaderLines.Take(configLine));
        if (!string.IsNullOrWhiteSpace(remainder))
        {
            kept.Add(LeadingWhitespaceRegex.Match(HeaderLines[configLine]).Value + remainder.TrimStart());
        }
        kept.AddRange(HeaderLines.Skip(lastLine + 1));

        raw = value;
        headerWithoutConfig = kept;
        return true;
    }

    /// <summary>Drops CONFIG, keeping the given header lines (see <see cref="TryReadConfig"/>).</summary>
    public void RemoveConfig(List<string> headerWithoutConfig)
    {
        HeaderLines = headerWithoutConfig;
        HasConfig = false;
        ConfigLine = null;
        Dirty = true;
    }

    /// <summary>The statement: the original text when unchanged or not editable, otherwise rebuilt from its parts.</summary>
    public string Render()
    {
        if (!Dirty || !Editable)
        {
            return OriginalText;
        }

        var text = Compose(HeaderLines, After, BodyLines);
        return EndsWithLineBreak(OriginalText) ? text + Newline : text;
    }

    /// <summary>
    /// A stand-in statement with this task's header, waiting for <paramref name="after"/> and
    /// running <paramref name="body"/> instead of the task's own body.
    /// </summary>
    public string RenderPlaceholder(IEnumerable<SsisTaskReference> after, IReadOnlyList<string> body) =>
        Compose(HeaderLines, after.ToList(), body) + Newline;

    /// <summary>The state the linker may change, for rolling an edit back.</summary>
    public State Capture() => new(After.ToList(), HeaderLines.ToList(), BodyLines.ToList(), HasConfig, ConfigLine, Dirty);

    public void Restore(State state)
    {
        After = state.After.ToList();
        HeaderLines = state.HeaderLines.ToList();
        BodyLines = state.BodyLines.ToList();
        HasConfig = state.HasConfig;
        ConfigLine = state.ConfigLine;
        Dirty = state.Dirty;
    }

    public override string ToString() => QualifiedName;

    private string Compose(IReadOnlyList<string> headerLines, IReadOnlyList<SsisTaskReference> after, IReadOnlyList<string> body)
    {
        var lines = headerLines.ToList();
        if (after.Count > 0)
        {
            var indent = AfterLine is null ? string.Empty : LeadingWhitespaceRegex.Match(AfterLine).Value;
            var afterLine = indent + "AFTER " + string.Join(", ", after.Select(reference => reference.Text));
            // Snowflake takes AFTER before WHEN, so the clause goes ahead of a WHEN line.
            var when = lines.FindIndex(1, line => WhenLineRegex.IsMatch(line));
            lines.Insert(when < 0 ? lines.Count : when, afterLine);
        }
        lines.Add("AS");
        lines.AddRange(body);

        var builder = new StringBuilder();
        for (var index = 0; index < lines.Count; index++)
        {
            if (index > 0)
            {
                builder.Append(Newline);
            }
            builder.Append(lines[index]);
        }
        return builder.ToString();
    }

    private static bool EndsWithLineBreak(string text) => text.EndsWith('\n') || text.EndsWith('\r');

    /// <summary>What <see cref="Capture"/> records.</summary>
    internal sealed record State(
        IReadOnlyList<SsisTaskReference> After,
        IReadOnlyList<string> HeaderLines,
        IReadOnlyList<string> BodyLines,
        bool HasConfig,
        int? ConfigLine,
        bool Dirty);
}
