using System;
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// The bulk-copy sink's row values: the draw in the CLR type the destination field must
/// parse as, and the layout of the document it becomes.
/// </summary>
internal static partial class BulkCopySinkRows
{
    /// <summary>
    /// For each sink field whose column carries a parseable answer CLR type, the first
    /// written row value that type does not accept. Nothing when no sink field matches a
    /// declared column.
    /// </summary>
    internal static IEnumerable<(HttpSinkFieldState Field, string Type, string Value)> RejectedValues(
        HttpSinkState sink,
        JsonDocumentRenderer.RowSet rowSet,
        IEnumerable<int> rows,
        Func<int, IReadOnlyDictionary<string, string>> overrides)
    {
        foreach (var field in sink.Fields)
        {
            // A sink field whose column is missing from the row set, has no answer type, or has a
            // type that does not parse is skipped, so it is never reported.
            var column = rowSet.Column(field.Column);
            if (column?.AnswerClrType is not { } answer)
                continue;
            if (ClrFieldType.Parse(answer) is not { } type)
                continue;
            // Take(1) stops the lazy sequence at the first rejection, so overrides and Written run
            // only up to that row for each field.
            var rejected = rows
                .Select(row => rowSet.Written(column.Name, row, overrides(row)))
                .Where(value => !type.Accepts(value))
                .Take(1)
                .ToList();
            // First rejected value per compatible field, in one pass.
            if (rejected.Count > 0)
                yield return (field, answer, rejected[0]);
        }
    }

    /// <summary>
    /// Column order follows the sink's field order, not the table's.
    /// </summary>
    internal static JsonDocumentState Layout(TestbedTableState table, HttpSinkState sink) =>
        new()
        {
            Columns = sink.Fields.Select(field => new JsonDocumentColumnState
            {
                // Normalize identifier casing; the path still selects the rendered
                // table's mixed-case field name. A field the declared table doesn't
                // carry keeps its own name.
                Name = table.FindColumnIgnoringQuotes(field.Column)?.Name ?? field.Column,
                Path = "$.\"" + field.Field.Replace("\\", "\\\\", StringComparison.Ordinal)
                    .Replace("\"", "\\\"", StringComparison.Ordinal) + "\"",
            }).ToList(),
        };

    /// <summary>
    /// A flat task name from a reference key: the part after the last back-slash with
    /// every non-identifier character replaced, or "task" when nothing remains.
    /// </summary>
    internal static string TaskName(string taskRefId)
    {
        var reference = taskRefId ?? string.Empty;
        // Without a back-slash LastIndexOf gives -1, so the whole reference is kept. A trailing
        // back-slash leaves an empty stem, and that becomes "task".
        var stem = reference[(reference.LastIndexOf('\\') + 1)..];
        // Dots and underscores are trimmed from the ends, so "\\.._" becomes "task" and "a\\b c"
        // becomes "b_c".
        var sanitized = UnsafeNameCharacters().Replace(stem, "_").Trim('_', '.');
        return sanitized.Length == 0 ? "task" : sanitized;
    }

    /// <summary>
    /// Letters, digits, dot, underscore and hyphen survive, and every other character becomes one
    /// underscore.
    /// </summary>
    [GeneratedRegex(@"[^A-Za-z0-9._\-]")]
    private static partial Regex UnsafeNameCharacters();
}
