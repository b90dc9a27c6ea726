using System.Text;
using System.Text.Json;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Testbed.Emit;

/// <summary>
/// Writes the execution log (<c>exec_log.csv</c>): a header naming its one column, <c>statement</c>, then one rendered
/// call per row, quoted where the text holds a comma, a quote or a line break, so a CSV query-log reader finds the
/// statement column by name.
/// </summary>
internal static class ExecLogWriter
{
    internal const string StatementColumn = "statement";

    /// <summary>The log holding the rendered statements in order.</summary>
    internal static string WriteRendered(IReadOnlyList<string> statements)
    {
        var builder = new StringBuilder(StatementColumn).Append('\n');
        foreach (var statement in statements)
        {
            builder.Append(Encode(statement)).Append('\n');
        }

        return builder.ToString();
    }

    private static string Encode(string statement) =>
        statement.IndexOfAny([',', '"', '\r', '\n']) < 0
            ? statement
            : "\"" + statement.Replace("\"", "\"\"", StringComparison.Ordinal) + "\"";
}

/// <summary>Reads the statements of an execution log <see cref="ExecLogWriter"/> wrote.</summary>
internal static class ExecLogReader
{
    /// <summary>
    /// The log's statements in order, failing with <c>TBD0027</c> when the text is not an execution log: no
    /// <c>statement</c> header, or an unterminated quoted field.
    /// </summary>
    internal static Result<IReadOnlyList<string>> Read(string raw, string execLogPath)
    {
        var fields = new List<string>();
        var field = new StringBuilder();
        var quoted = false;
        var atFieldStart = true;
        var rows = new List<List<string>>();
        for (var index = 0; index < raw.Length; index++)
        {
            var character = raw[index];
            if (quoted)
            {
                if (character == '"' && index + 1 < raw.Length && raw[index + 1] == '"')
                {
                    field.Append('"');
                    index++;
                }
                else if (character == '"')
                {
                    quoted = false;
                }
                else
                {
                    field.Append(character);
                }

                continue;
            }

            switch (character)
            {
                case '"' when atFieldStart:
                    quoted = true;
                    atFieldStart = false;
                    break;
                case ',':
                    fields.Add(field.ToString());
                    field.Clear();
                    atFieldStart = true;
                    break;
                case '\r' when index + 1 < raw.Length && raw[index + 1] == '\n':
                    break;
                case '\n' or '\r':
                    fields.Add(field.ToString());
                    field.Clear();
                    rows.Add(fields);
                    fields = [];
                    atFieldStart = true;
                    break;
                default:
                    field.Append(character);
                    atFieldStart = false;
                    break;
            }
        }

        if (quoted)
        {
            return Failure(execLogPath, "a quoted statement is not closed");
        }

        if (field.Length > 0 || fields.Count > 0)
        {
            fields.Add(field.ToString());
            rows.Add(fields);
        }

        if (rows.Count == 0 || rows[0].Count == 0
            || !string.Equals(rows[0][0].Trim(), ExecLogWriter.StatementColumn, StringComparison.OrdinalIgnoreCase))
        {
            return Failure(execLogPath, $"its first line is not the '{ExecLogWriter.StatementColumn}' header");
        }

        IReadOnlyList<string> statements = [.. rows.Skip(1)
            .Where(row => row.Count > 0 && !string.IsNullOrWhiteSpace(row[0]))
            .Select(row => row[0])];
        return Result<IReadOnlyList<string>>.Success(statements);
    }

    private static Result<IReadOnlyList<string>> Failure(string execLogPath, string reason) =>
        Result<IReadOnlyList<string>>.Failure(
            "TBD0027",
            $"The existing testbed execution log '{execLogPath}' could not be read: {reason}. Existing CSVs were not " +
            "rewritten; run a whole-project 'scai testbed generate' to rewrite it.");
}

/// <summary>Writes the execution-log coverage report (<c>exec_log_coverage.json</c>).</summary>
internal sealed class ExecLogCoverageWriter
{
    private static readonly JsonSerializerOptions Options = new() { WriteIndented = true };

    public string Write(ExecLogCoverageDocument document) =>
        JsonSerializer.Serialize(document, Options).ReplaceLineEndings("\n") + "\n";
}

/// <summary>The report's spelling of an <see cref="ExecCallKind"/>, as the test seeder reads it.</summary>
internal static class ExecCallKindText
{
    internal static string ToToken(ExecCallKind kind) => kind switch
    {
        ExecCallKind.Base => "base",
        ExecCallKind.Witness => "witness",
        ExecCallKind.Sampled => "sampled",
        ExecCallKind.BranchLiteral => "branch_literal",
        ExecCallKind.PairWindow => "pair_window",
        ExecCallKind.Pairwise => "pairwise",
        ExecCallKind.Boundary => "boundary",
        ExecCallKind.NotFound => "not_found",
        ExecCallKind.Null => "null",
        _ => throw new ArgumentOutOfRangeException(nameof(kind)),
    };
}
