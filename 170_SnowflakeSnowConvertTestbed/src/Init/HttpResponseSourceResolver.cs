using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Init;

/// <summary>
/// Works out which table's JSON document the answer to a procedure's HTTP call is taken from.
/// </summary>
/// <remarks>
/// A call is linked to the top-level JSON document whose file path matches the file the call's
/// answer is written to, comparing path segments from the end and ignoring case. Without an exact
/// match, the document sharing the most trailing segments is taken, provided at least
/// <see cref="MinimumSharedSegments"/> segments match and no other document matches as well.
/// </remarks>
internal sealed class HttpResponseSourceResolver
{
    internal const int MinimumSharedSegments = 2;

    public IReadOnlyList<TestbedConstraintSourceState> Apply(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> procedures,
        List<string> diagnostics)
    {
        List<ReadDocument> documents = [];
        // Ordinal ordering by table name keeps the document order, and so the order of names in
        // tie diagnostics, the same from run to run.
        foreach (TestbedTableState table in tables.OrderBy(table => table.Object, StringComparer.Ordinal))
        {
            JsonDocumentState? body = table.JsonDocument;
            // Only top-level documents with a path are candidates; nested documents are skipped.
            if (body is
                {
                    FilePath.Length: > 0,
                    ParentObject: null
                })
            {
                documents.Add(new ReadDocument(table, body.View, body.FilePath, Segments(body.FilePath)));
            }
        }

        // Nothing to link and no calls to report on, so the input list is returned as it is.
        if (documents.Count == 0 && !procedures.Any(procedure => procedure.HttpRequests is { Count: > 0 }))
        {
            return procedures;
        }

        return [.. procedures.Select(procedure => procedure.HttpRequests is { Count: > 0 }
            ? procedure with { HttpRequests = [.. procedure.HttpRequests.Select(request => Link(procedure, request, documents, diagnostics))] }
            : procedure)];
    }

    /// <summary>
    /// Links the request to the table whose document reads the file its answer is written to;
    /// returns the request unchanged when no single table can be chosen.
    /// </summary>
    private static HttpRequestState Link(
        TestbedConstraintSourceState package,
        HttpRequestState request,
        List<ReadDocument> documents,
        List<string> diagnostics)
    {
        string subject = $"HTTP call '{request.TaskRefId}' of '{package.Object}'";
        if (request.Issues is { Count: > 0 } issues)
        {
            diagnostics.Add($"{subject}: mining reported {string.Join(", ", issues.Select(issue => $"'{issue}'"))}.");
        }

        // Calls whose answer goes to a sink are expected to lack a file, so they pass without a
        // diagnostic.
        if (request.ReadFile is not { Length: > 0 } written)
        {
            if (!request.AnswersIntoSink)
            {
                diagnostics.Add($"{subject}: the file its answer is written to was not mined, so no answer is generated for it.");
            }

            return request;
        }

        string[] writtenSegments = Segments(written);
        List<(ReadDocument Document, int Shared)> scored = documents
            .Select(document => (document, Shared: SharedTrailingSegments(writtenSegments, document.Segments)))
            .ToList();

        // A match counts as exact only when every segment of both paths agrees, so "a\b.json" and
        // "x\a\b.json" share 2 segments but are not exact.
        List<ReadDocument> sharing = scored
            .Where(match => match.Shared == writtenSegments.Length && match.Shared == match.Document.Segments.Length)
            .Select(match => match.Document)
            .ToList();
        if (sharing.Count == 1)
        {
            return request with { ResponseTable = sharing[0].Table.Object };
        }

        // With no documents at all, best stays 0 and the minimum check below reports the call as
        // unmatched.
        int best = scored.Count == 0 ? 0 : scored.Max(match => match.Shared);
        // Several exact matches tie; they are reported together instead of falling back to the
        // best partial score.
        List<ReadDocument> closest = sharing.Count > 1
            ? sharing
            : scored.Where(match => match.Shared == best).Select(match => match.Document).ToList();

        // For example, "out\resp.json" against "in\resp.json" shares only 1 segment, which is
        // below the minimum, so nothing is linked.
        if (best < MinimumSharedSegments && sharing.Count == 0)
        {
            diagnostics.Add($"{subject}: no view reads '{written}', the file its answer is written to, so no answer is generated for it.");
            return request;
        }

        if (closest.Count > 1)
        {
            diagnostics.Add($"{subject}: views {string.Join(", ", closest.Select(document => document.View))} read files sharing as " +
                            $"much of '{written}' as each other, so no answer is generated for it.");
            return request;
        }

        // Reached only with exactly one document at the best score, which is at least the minimum.
        ReadDocument chosen = closest[0];
        diagnostics.Add($"{subject}: its answer is shaped by '{chosen.View}', which reads '{chosen.FilePath}' " +
                        $"rather than '{written}' (the last {best} path segments match).");
        return request with { ResponseTable = chosen.Table.Object };
    }

    private static string[] Segments(string path)
    {
        // Both separator styles are treated alike, and empty segments from doubled or leading
        // separators are dropped.
        return path.Replace('/', '\\').Split('\\', StringSplitOptions.RemoveEmptyEntries);
    }

    private static int SharedTrailingSegments(string[] left, string[] right)
    {
        int shared = 0;
        // Compares from the last segment backwards and stops at the first mismatch or at the end
        // of the shorter path.
        while (shared < left.Length && shared < right.Length
               && string.Equals(left[^(shared + 1)], right[^(shared + 1)], StringComparison.OrdinalIgnoreCase))
        {
            shared++;
        }

        return shared;
    }

    private sealed record ReadDocument(TestbedTableState Table, string View, string FilePath, string[] Segments);
}
