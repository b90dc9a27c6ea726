using System.Diagnostics.CodeAnalysis;
using System.Globalization;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.Generation;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Resolves which testbed table an HTTP call's response is loaded into, and which value names a package
/// actually deserializes an answer into.
/// </summary>
/// <remarks>
/// An HTTP call and a file a script reads are each linked to the table its content is bulk copied into.
/// A link that cannot be made is explained in the diagnostics.
/// </remarks>
internal sealed class HttpAnswerSinkResolver
{
    /// <summary>
    /// The issues that say mining could not read all of what a script does with the files it reads.
    /// </summary>
    private static readonly string[] ScriptReadIssues = ["json_root_unresolved", "command_unresolved", "parameter_unresolved", "query_unresolved"];

    /// <summary>
    /// Links every HTTP call and every file a script reads to the table its content is bulk copied into.
    /// </summary>
    /// <returns>
    /// The procedures with the table each call or file loads into recorded on it, and the tables marked
    /// with the calls that answer them. The diagnostics explain a call or file whose table cannot be
    /// determined.
    /// </returns>
    public (IReadOnlyList<TestbedTableState> Tables, IReadOnlyList<TestbedConstraintSourceState> Procedures) Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        List<string> diagnostics)
    {
        // A table loaded from a JSON document is no candidate; tables whose names resolve alike are grouped.
        Dictionary<string, TestbedTableState[]> resolutionTables = tables
            .Where(table => table.JsonDocument is null)
            .GroupBy(table => TableIdentity(table.Object), StringComparer.Ordinal)
            .ToDictionary(group => group.Key, group => group.ToArray(), StringComparer.Ordinal);
        Dictionary<string, SortedSet<string>> answered = new(StringComparer.OrdinalIgnoreCase);
        ColumnTypes typed = new();
        SinkLinks sinks = new(resolutionTables, answered, typed, diagnostics);

        List<TestbedConstraintSourceState> resolvedProcedures = new();
        resolvedProcedures.AddRange(procedures
            .Select(procedure =>
            {
                // Calls are linked only when the procedure has at least one call that answers into
                // a sink. Any other procedure is returned as the same instance.
                if (procedure.HttpRequests is { Count: > 0 } requests
                    && requests.Any(request => request.AnswersIntoSink))
                {
                    // Every call is passed through Link, but Link returns a call that answers into
                    // no sink unchanged.
                    var unit = procedure with { HttpRequests = requests.Select(request => Link(procedure, request, sinks)).ToList() };
                    return unit;
                }

                return procedure;
            })
            .Select(procedure =>
            {
                if (procedure.ScriptInputFiles is { Count: > 0 } scriptInputs)
                {
                    return procedure with { ScriptInputFiles = scriptInputs.Select(file => Link(procedure, file, sinks)).ToList() };
                }

                return procedure;
            }));

        List<TestbedTableState> resolvedTables = new();
        // Tables are marked only after every procedure is linked, because Answered and Typed are
        // filled while the procedures are enumerated. AddRange on line 51 forces that enumeration
        // first. JSON-loaded tables are marked too, though no call can link to them.
        resolvedTables.AddRange(tables.Select(table => Mark(table, answered, typed, diagnostics)));
        return (resolvedTables, resolvedProcedures);
    }

    /// <summary>
    /// Links an HTTP call to the table the script it runs loads its response into, recording the call on
    /// that table and noting whether the call names the package its response is deserialized into.
    /// </summary>
    private static HttpRequestState Link(TestbedConstraintSourceState package, HttpRequestState request, SinkLinks sinks)
    {
        if (!(request.AnswersIntoSink && request.Sink is { } sink))
        {
            return request;
        }

        var label = $"HTTP call '{request.TaskRefId}' of '{package.Object}'";
        // The caller key is the package and the task reference joined with '|'. Two calls with the
        // same task reference in different packages stay apart.
        var sinkTable = sinks.Link(label, "no answer is generated for it", package.Object + "|" + request.TaskRefId, sink);
        return request with { ResponseTable = sinkTable };
    }

    /// <summary>
    /// Links one file a method writes or queries to the testbed table the script that later reads it bulk
    /// copies it into, and reports the reasons no such table could be found.
    /// </summary>
    /// <returns>
    /// The file with the table it feeds recorded on it, or with none when no such table was found. A file
    /// that needs no table is returned untouched.
    /// </returns>
    private static ScriptInputFileState Link(TestbedConstraintSourceState package, ScriptInputFileState file, SinkLinks sinks)
    {
        var label = ScriptInputFileWriter.Label(package, file);

        // This only warns. The file is still linked below, since its table may still be known.
        var readIssues = file.Issues.Where(issue => ScriptReadIssues.Contains(issue, StringComparer.Ordinal)).ToArray();
        if (readIssues.Length > 0)
        {
            sinks.Diagnostics.Add(
                $"{label}: mining could not read all of what it does with the '{file.FilePattern}' files it reads " +
                $"({string.Join(", ", readIssues.Select(issue => "'" + issue + "'"))}), " +
                $"so a file written for it may not be what it parses.");
        }

        // A file that neither names a table nor needs one is left as it is, with no diagnostic.
        if (file.Sink is null && ScriptInputFileWriter.NeedsNoSink(file))
        {
            return file;
        }

        if (file.Sink is not { } sink)
        {
            var issues = file.Issues.Count > 0
                ? " (" + string.Join(", ", file.Issues.Select(issue => "'" + issue + "'")) + ")"
                : string.Empty;
            sinks.Diagnostics.Add(
                $"{label}: mining named no table it bulk-copies the '{file.FilePattern}' files it reads into{issues}, " +
                $"so {"no file is written for it"}.");
            // The table is cleared explicitly, so a table from an earlier pass does not linger.
            return file with { SinkTable = null };
        }

        var sinkTable = sinks.Link(label, "no file is written for it", package.Object + "|" + file.TaskRefId, sink);
        return file with { SinkTable = sinkTable };
    }

    /// <summary>
    /// Records the .NET type every field that is not text is deserialized into, and reports a field whose
    /// type conflicts with its column.
    /// </summary>
    private static void TypeColumns(string label, HttpSinkState sink, TestbedTableState table, ColumnTypes typed, List<string> diagnostics)
    {
        // When the class could not be read, no field is typed at all. The columns then keep
        // drawing values from their own definition instead of from a partial guess.
        if (sink.ClrIssues is { Count: > 0 } issues)
        {
            var classClause = sink.ClrClass is null ? string.Empty : $" '{sink.ClrClass}'";
            diagnostics.Add(
                $"{label}: mining could not read the class{classClause} its answer rows are deserialized into " +
                $"({string.Join(", ", issues.Select(issue => "'" + issue + "'"))}), " +
                $"{"so its values are drawn from the column alone and the package may reject an answer"}.");
            return;
        }

        foreach (HttpSinkFieldState field in sink.Fields)
        {
            if (table.FindColumnIgnoringQuotes(field.Column) is not { } column)
            {
                continue;
            }

            ClrFieldType? clrType = ClrFieldType.Parse(field.ClrType);

            // A member missing from the class, a type that conflicts with its column, and a type
            // whose JSON values are unknown each leave the column untyped. Only a field with no
            // recorded type and no issue passes silently.
            string? conflict = field.ClrIssue switch
            {
                not null => $"the class '{sink.ClrClass}' has no member it is deserialized into ('{field.ClrIssue}')",
                null when field.ClrType is not null && clrType is not null => new ClrFieldDraw(clrType).ConflictWith(column) is { } detail
                    ? $"it is deserialized into '{field.ClrType}', and {detail}"
                    : null,
                null when field.ClrType is not null => $"it is deserialized into '{field.ClrType}', a type whose JSON values are not known here",
                _ => null,
            };

            if (conflict is not null)
            {
                diagnostics.Add(
                    $"{label}: field '{field.Field}': {conflict}, " +
                    $"{"so its values are drawn from the column alone and the package may reject an answer"}.");
                continue;
            }

            // A field deserialized into a type that is not text records that type, so its values are drawn
            // the way the package expects them.
            if (clrType is { Category: not ClrFieldCategory.Text } and not null
                && field.ClrType is { } clrTypeName)
            {
                typed.Add(table.Object, column.Name, clrTypeName);
            }
        }
    }

    /// <summary>
    /// Resolves the table a sink bulk copies into, or says why it could not.
    /// </summary>
    private static bool TryFindAnswerTable(
        HttpSinkState sink,
        IReadOnlyDictionary<string, TestbedTableState[]> tables,
        [NotNullWhen(true)] out TestbedTableState? target,
        [NotNullWhen(false)] out string? problem)
    {
        target = null;
        problem = null;
        if (sink.Issues.Count > 0)
        {
            problem = "mining could not read the table it bulk-copies its answer into (" + string.Join(", ", sink.Issues.Select(issue => "'" + issue + "'")) + ")";
        }
        else if (sink.Table is null || sink.Fields.Count == 0)
        {
            problem = "mining named no table or no field it bulk-copies its answer into";
        }
        else if (!tables.TryGetValue(TableIdentity(sink.Table), out var candidates))
        {
            problem = $"it bulk-copies its answer into '{sink.Table}', which is not a table of the testbed";
        }
        else switch (candidates.Length)
        {
            // The dictionary never holds an empty group, so "not 1" here means several tables
            // resolved to the same identity. The answer is not guessed between them.
            case not 1:
                problem = $"it bulk-copies its answer into '{sink.Table}', which matches more than one table of the testbed";
                break;
            // Only one candidate can reach this branch. The answer is linked only when every field
            // the sink copies names a column of that table.
            default:
                var missing = MissingColumns(sink, candidates[0]);
                if (missing is { Count: > 0 })
                {
                    problem = $"'{candidates[0].Object}' has no column {string.Join(", ", missing.Select(column => "'" + column + "'"))} it loads an answer field into";
                    break;
                }

                target = candidates[0];
                break;
        }

        return problem is null;
    }

    /// <summary>
    /// The identity of a bulk copy target, in which <c>DBO.test_CallDb</c> and <c>[dbo].[test_calldb]</c>
    /// are the same table, the way the database itself resolves the name.
    /// </summary>
    private static string TableIdentity(string name)
    {
        // Each part is prefixed with its length before the parts are joined, so part boundaries
        // stay distinct. "a.bc" gives "1:A2:BC" and "ab.c" gives "2:AB1:C", so the two never
        // collide. Upper-casing happens after the join, so the lengths are unaffected.
        return string.Concat(IdentifierNormalizer.SplitQualifiedName(name.Trim()).Select(part => part.Length.ToString(CultureInfo.InvariantCulture) + ":" + part)).ToUpperInvariant();
    }

    /// <summary>The fields an answer copies that the table does not have.</summary>
    private static List<string> MissingColumns(HttpSinkState sink, TestbedTableState table)
    {
        return sink.Fields.Select(field => field.Column).Where(column => table.FindColumnIgnoringQuotes(column) is null).ToList();
    }

    /// <summary>
    /// Marks a table with the calls that answer into it, and its columns with the .NET types they are
    /// deserialized into.
    /// </summary>
    private static TestbedTableState Mark(
        TestbedTableState table,
        IReadOnlyDictionary<string, SortedSet<string>> answered,
        ColumnTypes typed,
        List<string> diagnostics)
    {
        IReadOnlyList<string>? calls = answered.TryGetValue(table.Object, out var keys)
            ? keys.ToArray()
            : null;
        IReadOnlyList<string>? previous = calls;

        // When no call answers the table, any earlier call list is cleared. When calls do answer
        // it, their sorted order is compared ordinally with the stored list, so an unchanged table
        // keeps its instance.
        bool callsChanged = previous is null
            ? table.HttpAnswerCalls is not null
            : table.HttpAnswerCalls is null || !table.HttpAnswerCalls.SequenceEqual(previous, StringComparer.Ordinal);

        var columns = table.Columns.Select(column => Typed(table, column, typed, diagnostics)).ToList();
        // Typed returns the same column instance when its type is unchanged. Comparing by
        // reference therefore tells whether any column was rebuilt, and the table is copied only
        // when something really changed.
        var columnsChanged = !columns.Zip(table.Columns).All(pair => ReferenceEquals(pair.First, pair.Second));

        return callsChanged || columnsChanged ? table with { HttpAnswerCalls = previous, Columns = columns } : table;
    }

    /// <summary>
    /// Records the type a column is deserialized into, or none when the fields it is loaded from disagree
    /// on it.
    /// </summary>
    private static ColumnState Typed(TestbedTableState table, ColumnState column, ColumnTypes typed, List<string> diagnostics)
    {
        var types = typed.Of(table.Object, column.Name);
        // A column typed differently by different fields gets no type. This is reported, and the
        // column falls back to drawing from its own definition.
        if (types.Count > 1)
        {
            diagnostics.Add(
                $"Column '{column.Name}' of '{table.Object}' is loaded from HTTP answer fields deserialized into different types " +
                $"({string.Join(", ", types)}), so its values are drawn from the column alone and " +
                $"a package may reject an answer.");
        }

        string? chosen = types.Count == 1 ? types.First() : null;

        // A column loaded by no typed field has its earlier answer type cleared.
        return string.Equals(column.AnswerClrType, chosen, StringComparison.Ordinal) ? column : column with { AnswerClrType = chosen };
    }

    /// <summary>
    /// Which method deserializes an answer into which column, and through which calls.
    /// </summary>
    private sealed record SinkLinks(
        IReadOnlyDictionary<string, TestbedTableState[]> Tables,
        Dictionary<string, SortedSet<string>> Answered,
        ColumnTypes Typed,
        List<string> Diagnostics)
    {
        /// <summary>Links one HTTP call to the table its response is deserialized into.</summary>
        public string? Link(string label, string consequence, string caller, HttpSinkState sink)
        {
            if (!TryFindAnswerTable(sink, Tables, out var answer, out var problem))
            {
                Diagnostics.Add($"{label}: {problem}, so {consequence}.");
                return null;
            }

            // Answered is keyed case-insensitively by table name. Calls that reach the same table
            // under names differing only in case are gathered together.
            if (!Answered.TryGetValue(answer.Object, out var keys))
            {
                // The set is ordinal and sorted, so the calls recorded on a table come out in a
                // stable order. A call seen twice is recorded once.
                Answered[answer.Object] = keys = new SortedSet<string>(StringComparer.Ordinal);
            }

            keys.Add(caller);
            TypeColumns(label, sink, answer, Typed, Diagnostics);

            return answer.Object;
        }
    }

    /// <summary>
    /// Records the .NET types the classes an HTTP call deserializes its answer into are declared with, and
    /// the column each member loads into.
    /// </summary>
    /// <remarks>
    /// Every type a column is deserialized into is kept, so fields that disagree on it can be reported.
    /// </remarks>
    private sealed class ColumnTypes
    {
        private readonly Dictionary<string, Dictionary<string, SortedSet<string>>> _types = new(StringComparer.OrdinalIgnoreCase);

        public void Add(string table, string column, string type)
        {
            if (!_types.TryGetValue(table, out var columns))
            {
                _types[table] = columns = new Dictionary<string, SortedSet<string>>(StringComparer.Ordinal);
            }

            if (!columns.TryGetValue(column, out var types))
            {
                columns[column] = types = new SortedSet<string>(StringComparer.Ordinal);
            }

            types.Add(type);
        }

        public IReadOnlyCollection<string> Of(string table, string column)
        {
            return _types.TryGetValue(table, out var columns) && columns.TryGetValue(column, out var types)
                ? types
                : new SortedSet<string>();
        }
    }
}
