using System.Globalization;
using System.IO.Abstractions;
using System.Text;
using System.Text.RegularExpressions;
using Snowflake.SnowConvert.Testbed.Emit;
using Snowflake.SnowConvert.Testbed.State;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Answers the web calls of HttpRequest-sourced packages with JSON files built from the generated rows, and writes the
/// JSON documents the packages read over OPENROWSET, each with its manifest entry.
///
/// A call whose URL takes one loop variable is answered once per value the loop takes, the rows of its response table
/// split among those answers. A token call is answered with a fixed bearer token body. A call that cannot be answered,
/// or whose URL a run cannot point at the answers, is named in a warning.
/// </summary>
internal sealed partial class JsonResponseWriter(
    IFileSystem fileSystem,
    Func<string, byte[], CancellationToken, Task>? writeFile = null)
{
    /// <summary>
    /// The body the token endpoint is answered with, through a file of its own: a fixed bearer token that expires in
    /// an hour.
    /// </summary>
    internal const string TokenBody =
        "{\"access_token\":\"testbed-access-token\",\"token_type\":\"Bearer\",\"expires_in\":3600,"
        + "\"refresh_token\":\"testbed-refresh-token\"}";

    /// <summary>
    /// The Content-Type each answer is served under.
    /// </summary>
    internal const string JsonContentType = "application/json";

    /// <summary>The phrase a call that could not be answered is reported with.</summary>
    internal const string UnansweredPhrase = "no answer is generated for it";

    /// <summary>The most values one loop is answered for.</summary>
    internal const int MaxLoopValues = 100;

    private const string HttpResponseSegment = "httpResponse";
    private const string HttpSubdirectory = "http";
    private const string TokenSuffix = "token";
    private const string TokenMethod = "POST";
    private const string DefaultMethod = "GET";
    private const string PackageExtension = ".dtsx";
    private const string RunDateFormat = "yyyy-MM-dd";

    private readonly IFileSystem _fileSystem = fileSystem;
    private readonly Func<string, byte[], CancellationToken, Task> _writeFile = writeFile
                                                                                ?? ((path, contents, token) =>
                                                                                    fileSystem.File
                                                                                        .WriteAllBytesAsync(
                                                                                            path,
                                                                                            contents,
                                                                                            token));

    /// <summary>
    /// Answers the HttpRequest-sourced packages with JSON and writes each generated document its package reads over
    /// OPENROWSET. A column a call's answers pin is pinned the same way in the document of its table.
    /// </summary>
    public async Task<JsonResponseWriteResult> WriteAsync(
        IReadOnlyList<TestbedTableState> tables,
        IReadOnlyList<TestbedConstraintSourceState> packages,
        IReadOnlyDictionary<string, TableData> generated,
        DateOnly runDate,
        string projectRoot,
        CancellationToken cancellationToken)
    {
        var rowSets = new List<JsonDocumentRenderer.RowSet>();
        // Tables and packages are walked in ordinal order so files, warnings and manifest entries
        // come out the same on every run.
        foreach (var table in tables.OrderBy(table => table.Object, StringComparer.Ordinal))
        {
            if (table.JsonDocument is null
                || !generated.TryGetValue(table.Object, out var data))
            {
                continue;
            }

            rowSets.Add(new JsonDocumentRenderer.RowSet(table, data));
        }

        var renderer = new JsonDocumentRenderer(rowSets);
        var entries = new List<ManifestEntry>();
        var warnings = new List<string>();
        var pins = new Dictionary<string, Pin>(StringComparer.OrdinalIgnoreCase);
        var scope = new AnswerScope(
            rowSets,
            renderer,
            tables,
            generated,
            runDate,
            projectRoot,
            pins,
            warnings);

        foreach (var package in packages
                     .Where(package => package.HttpRequests is { Count: > 0 })
                     .OrderBy(package => package.Object, StringComparer.Ordinal))
        {
            var answered = new PackageAnswers();
            foreach (var request in (package.HttpRequests ?? []).OrderBy(
                         request => request.TaskRefId,
                         StringComparer.Ordinal))
            {
                if (request.ResponseTable is null)
                {
                    continue;
                }

                await AnswerAsync(
                    package,
                    request,
                    scope,
                    answered,
                    cancellationToken);
            }

            entries.AddRange(answered.Entries);
        }

        // Documents are written after every call has been answered, because the pins the answers
        // set must be known before a table's document is rendered.
        foreach (var rowSet in rowSets)
        {
            // Only top-level documents with an artifacts path are written here; a document with a
            // parent object is left to its parent's rendering.
            if (rowSet.Document.ParentObject is not null
                || rowSet.Table.ArtifactsPath is not { } artifactsPath)
            {
                continue;
            }

            entries.Add(await WriteDocumentAsync(
                rowSet,
                artifactsPath,
                renderer,
                pins.GetValueOrDefault(rowSet.Table.Object),
                projectRoot,
                warnings,
                cancellationToken));
        }

        return new JsonResponseWriteResult(entries, warnings);
    }

    /// <summary>
    /// Writes one answer per value the call's loop takes, and the answer of its token call when it has one. Warns
    /// where it could not answer.
    /// </summary>
    private async Task AnswerAsync(
        TestbedConstraintSourceState package,
        HttpRequestState request,
        AnswerScope scope,
        PackageAnswers answered,
        CancellationToken cancellationToken)
    {
        var warnings = scope.Warnings;
        var label = $"HTTP call '{request.TaskRefId}' of '{package.Object}'";
        var (rowSet, renderer) = RowSetOf(request, scope);
        if (rowSet is not { } responseRows
            || request.UrlTemplate is not { } urlTemplate
            || package.ArtifactsPath is not { } artifactsPath)
        {
            // The reasons are checked in the same order as the conditions above, so the first
            // missing piece is the one named.
            var reason = rowSet is null
                ? $"the rows of '{request.ResponseTable}' were not generated this run"
                : request.UrlTemplate is null
                    ? "its URL was not mined"
                    : "the package has no artifacts path";
            warnings.Add($"{label}: {reason}; {UnansweredPhrase}.");
            return;
        }

        if (!TryAnswers(request, urlTemplate, responseRows, scope.Generated, scope.RunDate,
                out var answers, out var problem))
        {
            warnings.Add($"{label}: {problem}; {UnansweredPhrase}.");
            return;
        }

        if (problem is not null)
        {
            warnings.Add(label + ": " + problem + ".");
        }

        // Answers are still written when the base URL cannot be repointed; the warning only says a
        // run will not reach them.
        if (request.BaseUrlParameter is null)
        {
            warnings.Add(
                label
                + ": its URL starts with "
                + NotRepointable(request.BaseUrlVariable)
                + ", so a run cannot point it at the answers.");
        }

        if (string.Equals(request.AuthKind, TokenSuffix, StringComparison.OrdinalIgnoreCase)
            && request.AuthUrlParameter is null)
        {
            warnings.Add(
                label
                + ": its token URL starts with "
                + NotRepointable(request.AuthUrlVariable)
                + ", so a run cannot point its token call at the answers.");
        }

        var sink = request.AnswersIntoSink ? request.Sink : null;

        var pin = PinOf(urlTemplate, responseRows, answers, sink?.Fields);

        // The first call to pin a table keeps it; a later call renders with that earlier pin so
        // its answers and the table's OPENROWSET document agree on the pinned column.
        if (pin is not null && !scope.Pins.TryAdd(responseRows.Table.Object, pin))
        {
            warnings.Add($"{label}: another call already sets '{pin.Column}' of '{responseRows.Table.Object}'; "
                         + "its answers keep that call's values.");
            // The earlier pin's row-to-value map is what this call's bodies and rejected-value
            // checks use from here on.
            pin = scope.Pins[responseRows.Table.Object];
        }

        if (sink is not null)
        {
            ReportRejectedValues(sink, responseRows, answers, pin, label, warnings);
        }

        var folder = _fileSystem.Path.Combine(scope.ProjectRoot, artifactsPath, "testbed", HttpSubdirectory);
        // Each call takes its name before its answers are written, so a repeated task name is
        // suffixed ".2", ".3" and so on instead of overwriting files.
        var task = answered.NameFor(TaskName(request));
        foreach (var answer in answers)
        {
            var http = new ManifestHttp(
                request.BaseUrl,
                request.BaseUrlParameter,
                JsonContentType,
                request.Method ?? DefaultMethod,
                answer.Parameters,
                answer.Url,
                request.UrlTemplate);
            // Routes are claimed per package by method and path, so two calls or loop values that
            // resolve to the same route write only the first answer.
            if (!answered.ClaimRoute(http))
            {
                warnings.Add($"{label}: another call of the package already answers {http.Method} "
                             + $"'{answer.Url}'; this answer is not written.");
                continue;
            }

            var body = renderer.Render(
                responseRows.Table.Object,
                answer.Rows,
                pin is null ? null : pin.Overrides);
            answered.Entries.Add(
                await WriteAnswerAsync(
                    package,
                    folder,
                    scope.ProjectRoot,
                    answer.Value is null ? task : task + "." + answer.Value,
                    http,
                    body,
                    answer.Rows.Count,
                    cancellationToken));
        }

        if (string.Equals(request.AuthKind, TokenSuffix, StringComparison.OrdinalIgnoreCase)
            && request.AuthUrl is { } authUrl)
        {
            var http = new ManifestHttp(
                authUrl,
                request.AuthUrlParameter,
                JsonContentType,
                TokenMethod,
                null,
                authUrl,
                null);
            // A token route already claimed is skipped silently, so several calls sharing one
            // token URL produce a single token file.
            if (answered.ClaimRoute(http))
            {
                answered.Entries.Add(
                    await WriteAnswerAsync(
                        package,
                        folder,
                        scope.ProjectRoot,
                        task + ".token",
                        http,
                        TokenBody,
                        0,
                        cancellationToken));
            }
        }
    }

    /// <summary>
    /// Warns of each value the answers give a sink field that the type the package deserializes it into rejects.
    /// </summary>
    private static void ReportRejectedValues(
        HttpSinkState sink,
        JsonDocumentRenderer.RowSet rowSet,
        IReadOnlyList<Answer> answers,
        Pin? pin,
        string label,
        List<string> warnings)
    {
        var rows = answers.SelectMany(answer => answer.Rows);
        foreach (var (sinkField, targetKind, value) in BulkCopySinkRows.RejectedValues(
                     sink,
                     rowSet,
                     rows,
                     row => pin?.Overrides(row)))
        {
            warnings.Add($"{label}: its answers give field '{sinkField.Field}' the value '{value ?? "null"}', which "
                         + $"the '{targetKind}' the package deserializes it into rejects, so the package fails on "
                         + "that answer.");
        }
    }

    /// <summary>
    /// The table the call's answers are built from, and the renderer that encodes their values. A call that answers
    /// into a sink lays its table out as the sink persists it, with a renderer of its own.
    /// </summary>
    private static (JsonDocumentRenderer.RowSet? Rows, JsonDocumentRenderer Renderer) RowSetOf(
        HttpRequestState request,
        AnswerScope scope)
    {
        // A call that does not answer into a sink reuses the shared row set and renderer; one that
        // does gets its table relaid out as the sink persists it, so its bodies carry the sink's
        // fields.
        if (!(request.AnswersIntoSink && request.Sink is { } sink))
        {
            return (
                scope.RowSets.FirstOrDefault(
                    candidate => string.Equals(
                        candidate.Table.Object,
                        request.ResponseTable,
                        StringComparison.OrdinalIgnoreCase)),
                scope.Renderer);
        }

        var table = scope.Tables.FirstOrDefault(
            candidate => string.Equals(candidate.Object, request.ResponseTable, StringComparison.OrdinalIgnoreCase));
        // A response table with no generated rows gives a null row set, which AnswerAsync reports
        // as not generated this run.
        if (table is null || !scope.Generated.TryGetValue(table.Object, out var data))
        {
            return (null, scope.Renderer);
        }

        var rowSet = new JsonDocumentRenderer.RowSet(
            table with{JsonDocument = BulkCopySinkRows.Layout(table, sink)},
            data);
        return (rowSet, new JsonDocumentRenderer([rowSet]));
    }

    /// <summary>
    /// The tables, by unqualified name, that the packages' web calls read loop bounds from, answer into sinks, or that
    /// script input files sink into.
    /// </summary>
    internal static IReadOnlySet<string> TablesAnswersRead(IReadOnlyList<TestbedConstraintSourceState> packages)
    {
        var requests = packages.SelectMany(package => package.HttpRequests ?? []);
        // Both loop bounds of every parameter count, and missing table names drop out through
        // OfType before names are unqualified and compared case-insensitively.
        return requests
            .SelectMany(request => request.Parameters)
            .SelectMany(parameter => new[]{parameter.Low?.Table, parameter.High?.Table})
            .Concat(requests.Where(request => request.AnswersIntoSink).Select(request => request.ResponseTable))
            .Concat((packages.SelectMany(package => package.ScriptInputFiles ?? []).Select(file => file.SinkTable)))
            .OfType<string>()
            .Select(IdentifierNormalizer.StripQualifiedName)
            .ToHashSet(StringComparer.OrdinalIgnoreCase);
    }

    /// <summary>
    /// Answers one call with one body per value its single loop variable takes, the rows split among the bodies
    /// round-robin. A call without a loop variable gets one body with every row. A loop the writer cannot walk is
    /// reported, not guessed at.
    /// </summary>
    private static bool TryAnswers(
        HttpRequestState request,
        string urlTemplate,
        JsonDocumentRenderer.RowSet rowSet,
        IReadOnlyDictionary<string, TableData> generated,
        DateOnly runDate,
        out IReadOnlyList<Answer> answers,
        out string? problem)
    {
        var allRows = new List<int>();
        allRows.AddRange(Enumerable.Range(0, rowSet.Data.Rows.Count));

        answers = [];
        problem = null;
        if (request.Parameters.Count == 0)
        {
            // A call with no loop variable carries every row in one answer with no value, which
            // later keeps its file name free of a value suffix and keeps PinOf from pinning.
            answers = [new Answer(null, urlTemplate, null, allRows)];
            return true;
        }

        if (request.Parameters.Count > 1)
        {
            problem = $"its URL takes {request.Parameters.Count} loop variables and only one is answered";
            return false;
        }

        var parameter = request.Parameters[0];
        // The high bound is read only when the low one succeeds, and whichever fails first sets
        // the problem reported.
        if (!TryBound(parameter.Low, generated, runDate, out var low, out problem)
            || !TryBound(parameter.High, generated, runDate, out var high, out problem))
        {
            return false;
        }

        var least = low.Least;
        var most = high.Most;
        // When a bound read from table rows spans several values, the note of the first such bound
        // is kept; it is reported as a warning, not as a failure, since every value in between is
        // still answered.
        var spread = low.Spread ?? high.Spread;
        var step = parameter.Step is > 0 ? parameter.Step.Value : 1;
        // A step of zero, negative or unset is taken as 1. Example: least 3, most 10, step 3 gives
        // (10 - 3) / 3 + 1 = 3 values: 3, 6, 9; most below least gives 0.
        var count = most < least ? 0 : (most - least) / step + 1;
        // A loop taking no value, or more than MaxLoopValues, is reported rather than answered, so
        // no call writes an unbounded number of files.
        if (count == 0 || count > MaxLoopValues)
        {
            problem = $"its loop over '{parameter.Variable}' runs from {least} to {most}, "
                      + (count == 0
                          ? "which takes no value"
                          : $"more than the {MaxLoopValues} values answered");
            return false;
        }

        var placeholder = "{" + parameter.Variable + "}";
        var built = new List<Answer>();
        built.AddRange(Enumerable.Range(0, (int)count).Select(index =>
        {
            // The multiplication is done in long so a large index times step cannot overflow int
            // before least is added.
            var value = (least + (long)index * step).ToString(CultureInfo.InvariantCulture);
            // The placeholder is matched case-insensitively, so "{Page}" in the template is filled
            // for a variable named "page".
            var url = urlTemplate.Replace(placeholder, value, StringComparison.OrdinalIgnoreCase);
            SortedDictionary<string, string> parameters = new(StringComparer.Ordinal){[parameter.Variable] = value};
            var share = new List<int>();
            // Rows are dealt round-robin by index modulo the value count: with 7 rows and 3
            // values, the first answer gets rows 0, 3, 6, the second 1, 4, the third 2, 5. Every
            // row lands in exactly one answer.
            share.AddRange(allRows.Where(row => row % count == index));
            return new Answer(value, url, parameters, share);
        }));
        answers = built;

        // A non-null problem with a true return is a note the caller adds as a warning without
        // dropping the answers.
        problem = spread is null ? null : $"{spread}, so every value from {least} to {most} is answered";
        return true;
    }

    /// <summary>
    /// Reads one bound of the loop the request steps by: the value it writes, or the values the bound's column holds
    /// in the rows of its table whose filter column is the run date.
    /// </summary>
    private static bool TryBound(
        HttpParameterBoundState? bound,
        IReadOnlyDictionary<string, TableData> generated,
        DateOnly runDate,
        out BoundRead read,
        out string? problem)
    {
        read = default;
        problem = null;
        if (bound is null)
        {
            problem = "a bound of its loop was not mined";
            return false;
        }

        if (bound.Value is { } written)
        {
            // A bound written as a literal is both the least and the most value, with no spread
            // note.
            read = new BoundRead(written, written, null);
            return true;
        }

        var tableName = IdentifierNormalizer.StripQualifiedName(bound.Table ?? string.Empty);
        // Generated tables are matched by unqualified name; when several schemas share that name,
        // the ordinally first key wins so the choice is the same every run.
        var data = generated
            .Where(pair => string.Equals(
                IdentifierNormalizer.StripQualifiedName(pair.Key),
                tableName,
                StringComparison.OrdinalIgnoreCase))
            .OrderBy(pair => pair.Key, StringComparer.Ordinal)
            .Select(pair => pair.Value)
            .FirstOrDefault();
        var column = data is not null && bound.Column is not null
            ? IndexOf(data, bound.Column)
            : -1;
        var filter = data is not null && bound.FilterColumn is not null
            ? IndexOf(data, bound.FilterColumn)
            : -1;
        // A bound is read only when its filter compares against the run date; any other filter
        // kind is reported as ungenerated rather than guessed at.
        if (data is null || column < 0 || filter < 0 || !string.Equals(bound.FilterValueKind, "run_date", StringComparison.Ordinal))
        {
            problem = $"its loop bound reads '{bound.Column}' of '{bound.Table}', which was not generated this run";
            return false;
        }

        // The rows whose filter column starts with the run date, written as yyyy-MM-dd, are the rows the bound is
        // read from.
        var day = runDate.ToString(RunDateFormat, CultureInfo.InvariantCulture);
        // A null filter cell never matches, and only values parseable as integers take part; rows
        // with other text in the bound column are skipped.
        var rows = data.Rows.Where(candidate => candidate[filter]?.StartsWith(day, StringComparison.Ordinal) == true)
            .ToList();
        var values = new List<long>();
        foreach (var row in rows)
        {
            if (long.TryParse(row[column], NumberStyles.Integer, CultureInfo.InvariantCulture, out var parsed))
            {
                values.Add(parsed);
            }
        }

        if (values.Count == 0)
        {
            problem = $"its loop bound reads '{bound.Column}' of the '{bound.Table}' row whose "
                      + $"'{bound.FilterColumn}' is the run "
                      + $"date {day}, and the generated data has {(rows.Count == 0 ? "no such row" : "no integer there")}";
            return false;
        }

        // The bound spans every value those rows hold, from the least to the most.
        var least = values.Min();
        var most = values.Max();
        var distinct = least == most
            ? null
            : $"{rows.Count} '{bound.Table}' rows are the run date {day} with '{bound.Column}' values "
              + string.Join(", ", values.Distinct().Order().Select(value => value.ToString(CultureInfo.InvariantCulture)));
        // The offset shifts both ends alike. Example: rows holding 4 and 9 with offset 1 give a
        // loop from 5 to 10.
        read = new BoundRead(least + bound.Offset, most + bound.Offset, distinct);
        return true;
    }

    private static int IndexOf(TableData data, string column)
    {
        var wanted = IdentifierNormalizer.StripPart(column);
        for (var index = 0; index < data.Columns.Count; index++)
        {
            if (string.Equals(IdentifierNormalizer.StripPart(data.Columns[index]), wanted, StringComparison.OrdinalIgnoreCase))
            {
                return index;
            }
        }

        return -1;
    }

    /// <summary>
    /// Pins the column named by the path segment before the URL's placeholder to the loop value of the answer each
    /// row is sent in.
    /// </summary>
    private static Pin? PinOf(
        string urlTemplate,
        JsonDocumentRenderer.RowSet rowSet,
        IReadOnlyList<Answer> answers,
        IReadOnlyList<HttpSinkFieldState>? sinkFields)
    {
        var before = SegmentBeforePlaceholder().Match(urlTemplate);
        var name = before.Groups["name"].Value;
        // For a sink, the URL segment names a sink field, and the column that field persists to is
        // the one pinned; without a sink field of that name the segment is taken as the column
        // itself.
        var column = sinkFields
                         ?.FirstOrDefault(
                             field => string.Equals(field.Field, name, StringComparison.OrdinalIgnoreCase))?.Column
                     ?? name;
        // The column is looked up even when the match failed; an unmatched template yields an
        // empty name, and the Success check still stops the pin.
        if (!before.Success || rowSet.Column(column) is not { } information)
        {
            return null;
        }

        Dictionary<int, string> valueByRow = [];
        foreach (var answer in answers)
        {
            // One answer without a loop value means there is nothing to pin per row, so no pin is
            // made at all.
            if (answer.Value is not { } written)
            {
                return null;
            }

            foreach (var row in answer.Rows)
            {
                valueByRow[row] = written;
            }
        }

        return new Pin(information.Name, valueByRow);
    }

    private async Task<ManifestEntry> WriteAnswerAsync(
        TestbedConstraintSourceState package,
        string folder,
        string projectRoot,
        string name,
        ManifestHttp http,
        string body,
        int rows,
        CancellationToken cancellationToken)
    {
        _fileSystem.Directory.CreateDirectory(folder);
        var path = _fileSystem.Path.Combine(folder, name + ".json");
        // Bodies are written as UTF-8 without a byte order mark.
        await _writeFile(path, new UTF8Encoding(false).GetBytes(body), cancellationToken);
        return Entry(
            $"{PackageKey(package)}.{HttpResponseSegment}.{name}",
            PosixPath.RelativeTo(_fileSystem.Path, projectRoot, path),
            "http_response",
            rows,
            new ManifestDelivery(null, null, null, http, null));
    }

    private async Task<ManifestEntry> WriteDocumentAsync(
        JsonDocumentRenderer.RowSet rowSet,
        string artifactsPath,
        JsonDocumentRenderer renderer,
        Pin? pin,
        string projectRoot,
        List<string> warnings,
        CancellationToken cancellationToken)
    {
        var folder = _fileSystem.Path.Combine(projectRoot, artifactsPath, "testbed");
        _fileSystem.Directory.CreateDirectory(folder);
        var name = TestbedGenerator.SafeFileName(rowSet.Document.FilePath)
                   ?? IdentifierNormalizer.StripQualifiedName(rowSet.Table.Object).Replace('$', '_') + ".json";
        var path = _fileSystem.Path.Combine(folder, name);
        var json = renderer.Render(
            rowSet.Table.Object,
            null,
            pin is null ? null : pin.Overrides);
        // Unlike answers, documents are encoded by the renderer according to the document's file
        // option.
        await _writeFile(path, JsonDocumentRenderer.Encode(json, rowSet.Document.FileOption), cancellationToken);
        // The document is still written and entered in the manifest when it has no path; only the
        // warning marks it as unread.
        if (rowSet.Document.FilePath is null)
        {
            warnings.Add($"JSON document of '{rowSet.Table.Object}' has no path its view reads; it is written, and "
                         + "nothing points at it.");
        }

        return Entry(
            rowSet.Data.Name,
            PosixPath.RelativeTo(_fileSystem.Path, projectRoot, path),
            "json_file",
            rowSet.Data.Rows.Count,
            new ManifestDelivery(null, rowSet.Document.FilePath, null, null, null));
    }

    private static ManifestEntry Entry(
        string objectName,
        string path,
        string kind,
        int rows, ManifestDelivery delivery) =>
        new(
            null,
            [],
            -1,
            [],
            path,
            delivery,
            null, false, kind, 0, objectName, rows,
            null, null, null, null, null, null, false, null);

    private static string NotRepointable(string? variable) => variable is null
        ? "no parameter a run can set"
        : $"'{variable}', which no parameter a run can set";

    private static string TaskName(HttpRequestState request) => BulkCopySinkRows.TaskName(request.TaskRefId);

    private static string PackageKey(TestbedConstraintSourceState package)
    {
        // The package key comes from the first call with a package path, with backslashes made
        // forward slashes and a trailing .dtsx dropped, so entry names are the same on any
        // platform.
        var source = (package.HttpRequests?.FirstOrDefault(request => request.PackagePath is not null)
                      ?.PackagePath ?? package.Object).Replace('\\', '/');
        return source.EndsWith(PackageExtension, StringComparison.OrdinalIgnoreCase)
            ? source[..^PackageExtension.Length]
            : source;
    }

    /// <summary>
    /// The column a call's body stamps its own loop variable from: the path segment the placeholder appears after.
    /// </summary>
    [GeneratedRegex("/(?<name>[A-Za-z_][A-Za-z0-9_]*)/+\\{[^}]+\\}")]
    private static partial Regex SegmentBeforePlaceholder();

    [GeneratedRegex("/+")]
    private static partial Regex RepeatedSlashes();

    /// <summary>
    /// The answers one package has written: the names its files take, the routes it answers, and its manifest
    /// entries.
    /// </summary>
    private sealed class PackageAnswers
    {
        private readonly HashSet<string> _names = new(StringComparer.OrdinalIgnoreCase);
        private readonly HashSet<string> _routes = new(StringComparer.OrdinalIgnoreCase);

        public List<ManifestEntry> Entries {get;} = [];

        /// <summary>
        /// Names a call's answers within the package, suffixing a name the package repeats so no file is written
        /// twice.
        /// </summary>
        public string NameFor(string task)
        {
            var name = task;
            var suffix = 2;
            // Add fails for a name already taken, case ignored, and the suffix climbs until a free
            // one is found.
            while (!_names.Add(name))
            {
                name = $"{task}.{suffix}";
                suffix++;
            }

            return name;
        }

        /// <summary>
        /// Reserves the route a body is answered at, false when the package already answers that method and path.
        /// Repeated slashes in the path count as one.
        /// </summary>
        public bool ClaimRoute(ManifestHttp http)
        {
            // Only the path of an absolute URL enters the route, so the same path under different
            // hosts or query strings counts as one route; a URL that does not parse is used as it
            // stands.
            var path = Uri.TryCreate(http.Url, UriKind.Absolute, out var url) ? url.AbsolutePath : http.Url;
            var collapsed = @RepeatedSlashes().Replace(path, "/");
            return _routes.Add(http.Method + " " + collapsed);
        }
    }

    /// <summary>
    /// What the answers of every call of one write share.
    /// </summary>
    private sealed record AnswerScope(
        IReadOnlyList<JsonDocumentRenderer.RowSet> RowSets,
        JsonDocumentRenderer Renderer,
        IReadOnlyList<TestbedTableState> Tables,
        IReadOnlyDictionary<string, TableData> Generated,
        DateOnly RunDate,
        string ProjectRoot,
        Dictionary<string, Pin> Pins,
        List<string> Warnings);

    /// <summary>
    /// One answer: the value a loop's variable takes, the URL it is issued at, the loop parameters it is issued
    /// with, and the rows it carries.
    /// </summary>
    private sealed record Answer(
        string? Value,
        string Url,
        IReadOnlyDictionary<string, string>? Parameters,
        IReadOnlyList<int> Rows);

    /// <summary>
    /// The least and most values a loop bound reads, and a note when the rows it reads hold more than one value.
    /// </summary>
    private readonly record struct BoundRead(long Least, long Most, string? Spread);

    /// <summary>
    /// The column a body is stamped from, and the value it writes for each row the body is sent for.
    /// </summary>
    private sealed record Pin(
        string Column,
        IReadOnlyDictionary<int, string> ValueByRow)
    {
        public IReadOnlyDictionary<string, string>? Overrides(int row)
        {
            // A row the pin holds no value for renders without overrides.
            return ValueByRow.TryGetValue(row, out var value)
                ? new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase) { [Column] = value }
                : null;
        }
    }
}
