using System.Text;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment;

/// <summary>
/// Splits the <c>ENABLE TRIGGER</c> / <c>DISABLE TRIGGER</c> statements (and their
/// <c>ALTER TABLE … ENABLE|DISABLE TRIGGER</c> form) out of a SQL Server table definition, so the
/// table is created first and the trigger states are set once every object exists: a trigger
/// named there is created by another object of the same deployment.
/// </summary>
public static class SourceTriggerStateDeferral
{
    private static readonly Regex TriggerStateStatement = new(
        @"^(?:ENABLE|DISABLE)\s+TRIGGER\b|^ALTER\s+TABLE\b[\s\S]*?\b(?:ENABLE|DISABLE)\s+TRIGGER\b",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

    private static readonly Regex UseStatement = new(
        @"^USE\b",
        RegexOptions.Compiled | RegexOptions.CultureInvariant | RegexOptions.IgnoreCase);

    /// <summary>
    /// Separates the trigger-state statements out of <paramref name="sql"/>. The rest of the text
    /// is returned in <see cref="Split.CreateSql"/> as it was written; with no such statement the
    /// text comes back unchanged and the list is empty.
    /// </summary>
    /// <param name="sql">The table's definition.</param>
    /// <param name="databaseSelected">
    /// True when the deployment runs in a selected database. Otherwise the definition's leading
    /// <c>USE</c> statements are put in front of each deferred statement, so it runs in the
    /// database the definition names.
    /// </param>
    public static Split SplitTriggerStates(string sql, bool databaseSelected)
    {
        var unsplit = new Split(sql ?? string.Empty, Array.Empty<TriggerState>());
        if (string.IsNullOrWhiteSpace(sql))
        {
            return unsplit;
        }

        var statements = Statements(sql);
        var states = new List<(int Start, int End, string Text)>();
        var context = new StringBuilder();
        var seenOther = false;
        foreach (var (start, end) in statements)
        {
            var text = sql[start..end];
            var code = StripLeadingComments(text).Trim().TrimEnd(';').Trim();
            if (code.Length == 0)
            {
                continue;
            }
            if (!seenOther && UseStatement.IsMatch(code))
            {
                context.Append(code).Append(";\n");
                continue;
            }
            if (TriggerStateStatement.IsMatch(code))
            {
                states.Add((start, end, code));
                continue;
            }
            seenOther = true;
        }

        if (states.Count == 0)
        {
            return unsplit;
        }

        var createSql = new StringBuilder(sql);
        // Cut from the last statement back, so the earlier offsets stay valid.
        foreach (var (start, end, _) in states.OrderByDescending(state => state.Start))
        {
            createSql.Remove(start, end - start);
        }

        var preamble = databaseSelected ? string.Empty : context.ToString();
        var deferred = states
            .Select(state => new TriggerState(preamble + state.Text + ";", Collapse(state.Text)))
            .ToList();
        return new Split(createSql.ToString(), deferred);
    }

    /// <summary>One deferred statement and the short text reports name it by.</summary>
    public sealed record TriggerState(string Statement, string Description);

    /// <summary>
    /// Result of <see cref="SplitTriggerStates"/>: the definition without the trigger-state
    /// statements, and those statements in the order they were written.
    /// </summary>
    public sealed record Split(string CreateSql, IReadOnlyList<TriggerState> TriggerStates);

    /// <summary>
    /// The statements of the text as [start, end) spans, each ending after its semicolon (or at
    /// the end of the text). Semicolons inside comments, quoted literals and bracketed names do
    /// not end a statement.
    /// </summary>
    private static List<(int Start, int End)> Statements(string sql)
    {
        var spans = new List<(int, int)>();
        var start = 0;
        var i = 0;
        while (i < sql.Length)
        {
            var c = sql[i];
            if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
            {
                var end = sql.IndexOf('\n', i);
                i = end < 0 ? sql.Length : end;
                continue;
            }
            if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
            {
                var end = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? sql.Length : end + 2;
                continue;
            }
            if (c is '\'' or '"' or '[')
            {
                var close = c == '[' ? ']' : c;
                var j = i + 1;
                while (j < sql.Length && !(sql[j] == close && !(j + 1 < sql.Length && sql[j + 1] == close)))
                {
                    j += sql[j] == close ? 2 : 1;
                }
                i = Math.Min(j + 1, sql.Length);
                continue;
            }
            if (c == ';')
            {
                spans.Add((start, i + 1));
                start = i + 1;
            }
            i++;
        }
        if (start < sql.Length)
        {
            spans.Add((start, sql.Length));
        }
        return spans;
    }

    private static string StripLeadingComments(string text)
    {
        var i = 0;
        while (i < text.Length)
        {
            if (char.IsWhiteSpace(text[i]))
            {
                i++;
            }
            else if (text[i] == '-' && i + 1 < text.Length && text[i + 1] == '-')
            {
                var end = text.IndexOf('\n', i);
                i = end < 0 ? text.Length : end + 1;
            }
            else if (text[i] == '/' && i + 1 < text.Length && text[i + 1] == '*')
            {
                var end = text.IndexOf("*/", i + 2, StringComparison.Ordinal);
                i = end < 0 ? text.Length : end + 2;
            }
            else
            {
                break;
            }
        }
        return text[i..];
    }

    private static string Collapse(string text) =>
        string.Join(' ', text.Split((char[]?)null, StringSplitOptions.RemoveEmptyEntries));
}
