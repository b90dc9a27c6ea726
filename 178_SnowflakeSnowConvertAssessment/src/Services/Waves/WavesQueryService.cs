/*
 * Answers one waves query against a project's code unit graph. Query first checks that the
 * request's flags suit its operation, without touching disk. It then merges any --ids-file ids
 * into the --id values, loads the graph through CurGraphLoader and refuses ids the graph lacks.
 * Finally it dispatches to CurGraphQueries, or for roots to WaveRootsQuery over a WaveWorkload
 * analysis of the graph. Apart from the null-request guard, every refusal comes back as a failed
 * Result rather than an exception. Local refusals carry code ASM0048, while loader and file-read
 * failures pass through as they are.
 */
using System.Text.Json;
using Snowflake.SnowConvert.Assessment.Models.Waves.Graph;
using Snowflake.SnowConvert.Assessment.Services.Waves.Coverage;
using Snowflake.SnowConvert.Assessment.Services.Waves.Graph;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Assessment.Services.Waves;

/// <summary>
/// Runs the selected waves questions against the code unit graph loaded for
/// a project, on the ids the caller names.
/// </summary>
public sealed class WavesQueryService : IWavesQueryService
{
    private readonly CurGraphLoader _loader;
    private readonly IFileSystemService _fileSystem;

    /// <summary>
    /// Builds the query service from the code unit registry and the file
    /// system.
    /// </summary>
    public WavesQueryService(ICodeUnitRegistryProvider registryProvider, IFileSystemService fileSystem)
    {
        ArgumentNullException.ThrowIfNull(registryProvider);
        ArgumentNullException.ThrowIfNull(fileSystem);

        // The loader and ReadIds share the same file system service.
        _loader = new CurGraphLoader(registryProvider, fileSystem);
        _fileSystem = fileSystem;
    }

    /// <inheritdoc/>
    public Result<WavesQueryResponse> Query(WavesQueryRequest request)
    {
        // Only a null request throws; every other problem becomes a failed Result.
        ArgumentNullException.ThrowIfNull(request);

        // Flag checks need no disk or graph, so a bad combination fails before any file is read.
        var invalid = Validate(request);
        if (invalid is not null)
        {
            return Invalid(invalid);
        }

        // A --ids-file gives the ids that would overflow a CLI argument;
        // together with the --id values, its ids are what the operation closes over.
        var ids = request.Ids;
        // Validate admits --ids-file only for closure, so this merge happens only for that
        // operation.
        if (request.IdsFile is not null)
        {
            if (!ReadIds(request.ProjectRoot, request.IdsFile).TryRead(out var fromFile, out var readFailure))
            {
                return Result<WavesQueryResponse>.Failure(readFailure);
            }

            // The --id values come first and file ids follow, with repeats dropped in first-seen
            // order. For example, --id a with a file of [b, a] gives [a, b].
            ids = ids.Concat(fromFile).Distinct(StringComparer.Ordinal).ToList();
            // This is reachable only when no --id was given and the file yielded nothing.
            if (ids.Count == 0)
            {
                return Invalid($"--ids-file '{request.IdsFile}' holds no ids.");
            }
        }

        // The graph is loaded only after the ids are settled, so a missing or bad ids file fails
        // without a load.
        if (!_loader.Load(request.ProjectRoot).TryRead(out var graph, out var loadFailure))
        {
            return Result<WavesQueryResponse>.Failure(loadFailure);
        }

        // Ids are checked against the graph: a made-up id gets a pointed
        // refusal here, never a silent empty answer out of the operations.
        var unknownId = ids.FirstOrDefault(id => !graph.Units.ContainsKey(id));
        // Only the first unknown id is named, even when several are unknown.
        if (unknownId is not null)
        {
            return Invalid($"No code unit has id '{unknownId}'. Look one up with the 'find' operation.");
        }

        var queries = new CurGraphQueries(graph);
        // Indexing ids[0] is safe because Validate requires exactly one id for relations,
        // upstream, downstream and flow. An absent --max-downstream reaches Sinks as 0.
        object? result = request.Operation switch
        {
            WavesQueryOperation.Schemas => queries.Schemas(request.Limit),
            WavesQueryOperation.Sinks => queries.Sinks(request.Tier, request.MaxDownstream ?? 0, request.Limit),
            WavesQueryOperation.Relations => queries.Relations(ids[0], request.Limit),
            WavesQueryOperation.Find => queries.Find(request.Name ?? string.Empty, request.Limit),
            WavesQueryOperation.Upstream => queries.Upstream(ids[0], request.Limit),
            WavesQueryOperation.Downstream => queries.Downstream(ids[0], request.Limit),
            WavesQueryOperation.Flow => queries.Flow(ids[0], request.Limit),
            WavesQueryOperation.Closure => queries.Closure(ids, request.Limit),
            WavesQueryOperation.Roots => WaveRootsQuery.Page(
                WaveWorkload.Analyze(graph),
                request.Name,
                request.Tier,
                request.Schema,
                request.Offset,
                request.Limit),
            _ => null,
        };

        // This covers an enum value with no arm above, and equally any arm that yields null.
        if (result is null)
        {
            return Invalid($"Unsupported waves query operation '{request.Operation}'.");
        }

        // The response names the operation in lowercase, so Closure becomes "closure".
        return Result<WavesQueryResponse>.Success(new WavesQueryResponse
        {
            Operation = request.Operation.ToString().ToLowerInvariant(),
            Result = result,
        });
    }

    // 5000 is the roots operation's upper limit; every other operation
    // allows at most 500.
    private static string? Validate(WavesQueryRequest request)
    {
        // For example, a limit of 600 is accepted for roots and refused for find.
        var limit = request.Operation == WavesQueryOperation.Roots ? 5000 : 500;
        if (request.Limit < 1 || request.Limit > limit)
        {
            return $"--limit must be between 1 and {limit}.";
        }

        switch (request.Operation)
        {
            case WavesQueryOperation.Relations:
            case WavesQueryOperation.Upstream:
            case WavesQueryOperation.Downstream:
            case WavesQueryOperation.Flow:
                if (request.Ids.Count != 1)
                {
                    return "'" + Name(request) + "' needs exactly one --id.";
                }

                break;
            case WavesQueryOperation.Closure:
                // An ids file alone is enough here, since its ids are merged later in Query.
                if (request.Ids.Count == 0 && request.IdsFile is null)
                {
                    return "'closure' needs at least one --id or an --ids-file.";
                }

                break;
            case WavesQueryOperation.Find:
                if (string.IsNullOrWhiteSpace(request.Name))
                {
                    return "'find' needs --name.";
                }

                break;
            // A null tier skips the vocabulary check.
            case WavesQueryOperation.Sinks or WavesQueryOperation.Roots:
                // One vocabulary over both operations.
                if (request.Tier is not null
                    && !WaveCandidateTiers.InOrder.Contains(request.Tier))
                {
                    return "--tier must be one of: " + string.Join(", ", WaveCandidateTiers.InOrder) + ".";
                }

                // A null MaxDownstream compares as false here, so leaving the flag out passes.
                if (request.Operation == WavesQueryOperation.Sinks && request.MaxDownstream < 0)
                {
                    return "--max-downstream must not be negative.";
                }

                break;
        }

        // The checks from here on refuse flags the operation would ignore. Only the first mismatch
        // is returned, in this order.
        if (!string.IsNullOrWhiteSpace(request.Name) && request.Operation is not WavesQueryOperation.Find and not WavesQueryOperation.Roots)
        {
            return "--name applies only to 'find' and 'roots'.";
        }

        if (request.Tier is not null && request.Operation is not WavesQueryOperation.Sinks and not WavesQueryOperation.Roots)
        {
            return "--tier applies only to 'sinks' and 'roots'.";
        }

        if (request.MaxDownstream is not null && request.Operation != WavesQueryOperation.Sinks)
        {
            return "--max-downstream applies only to 'sinks'.";
        }

        if (request.Schema is not null && request.Operation != WavesQueryOperation.Roots)
        {
            return "--schema applies only to 'roots'.";
        }

        // A negative offset on a non-roots operation is caught here first, since it is also
        // nonzero.
        if (request.Offset != 0 && request.Operation != WavesQueryOperation.Roots)
        {
            return "--offset applies only to 'roots'.";
        }

        if (request.Offset < 0)
        {
            return "--offset must not be negative.";
        }

        if (request.IdsFile is not null && request.Operation != WavesQueryOperation.Closure)
        {
            return "--ids-file applies only to 'closure'.";
        }

        return null;
    }

    private Result<IReadOnlyList<string>> ReadIds(string projectRoot, string idsFile)
    {
        // Relative paths are resolved against the project root, while rooted paths are used
        // unchanged.
        var full = Path.IsPathRooted(idsFile) ? idsFile : Path.GetFullPath(Path.Combine(projectRoot, idsFile));
        if (!_fileSystem.FileExists(full))
        {
            return Result<IReadOnlyList<string>>.Failure(
                "ASM0048",
                $"--ids-file '{full}' does not exist.");
        }

        var lines = _fileSystem.ReadAllLines(full);
        // The lines are rejoined so the JSON parser sees the whole file as one text.
        var text = string.Join('\n', lines);

        // A JSON array of id strings (leading whitespace tolerated), otherwise
        // one id per line, with '#' comments.
        if (text.TrimStart().StartsWith('['))
        {
            try
            {
                // Blank entries are dropped and the rest trimmed, so [" a ", ""] yields ["a"]. A
                // non-string element or malformed JSON raises JsonException, which becomes a
                // failure below.
                var fromJson = JsonSerializer.Deserialize<List<string>>(text) ?? [];
                return Result<IReadOnlyList<string>>.Success(
                    [.. fromJson.Where(id => !string.IsNullOrWhiteSpace(id)).Select(id => id.Trim())]);
            }
            catch (JsonException exception)
            {
                return Result<IReadOnlyList<string>>.Failure(
                    "ASM0048",
                    $"--ids-file '{full}' is not a JSON array of ids: {exception.Message}");
            }
        }

        // In line mode each line is trimmed, and blank and '#' lines are skipped. A '#' after an
        // id stays part of that line. Repeats are left for Query to remove.
        return Result<IReadOnlyList<string>>.Success(
            [.. lines
                .Select(line => line.Trim())
                .Where(line => line.Length > 0 && !line.StartsWith('#'))]);
    }

    /// <summary>
    /// This matches the lowercase operation name used in the response.
    /// </summary>
    private static string Name(WavesQueryRequest request) =>
        request.Operation.ToString().ToLowerInvariant();

    /// <summary>
    /// Every local refusal shares the code ASM0048, so callers tell cases apart by the message.
    /// </summary>
    private static Result<WavesQueryResponse> Invalid(string message) =>
        Result<WavesQueryResponse>.Failure("ASM0048", message);
}
