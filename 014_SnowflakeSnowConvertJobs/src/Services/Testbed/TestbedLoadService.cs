using System.Globalization;
using System.Text.Json;
using System.Text.Json.Serialization;
using CSnakes.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Orchestrators.DataValidation.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Testbed;

/// <summary>
/// Runs the bundled <c>ssc load_source</c> Python command behind the
/// <c>TestbedLoadDotnetApi</c> seam and turns its JSONL stdout into a
/// <see cref="SourceLoadSummary"/>.
/// </summary>
public class TestbedLoadService : ITestbedLoadService
{
    public const string SourceClockFormat = "yyyy-MM-dd'T'HH:mm:ss";

    /// <summary>
    /// The accepted forms of a source clock: whole seconds, or up to seven fractional digits.
    /// </summary>
    private static readonly string[] SourceClockFormats =
    [
        "yyyy-MM-dd'T'HH:mm:ss",
        "yyyy-MM-dd'T'HH:mm:ss.FFFFFFF"
    ];

    /// <summary>
    /// Shared by requests and answer parsing: camelCase names, and null members are not written.
    /// </summary>
    private static readonly JsonSerializerOptions SerializeOptions = new()
    {
        PropertyNamingPolicy = JsonNamingPolicy.CamelCase,
        DefaultIgnoreCondition = JsonIgnoreCondition.WhenWritingNull
    };

    /// <summary>
    /// The failure log is written once per run and read by people, so it is indented. Kept apart
    /// from <see cref="SerializeOptions"/> so the request wire format is untouched.
    /// </summary>
    private static readonly JsonSerializerOptions FailureLogOptions = new(SerializeOptions)
    {
        WriteIndented = true
    };

    /// <summary>
    /// The wire shape of one source's clock. The dialect travels as a string.
    /// </summary>
    private sealed record SourceClockRequest(
        string SourceDialect,
        IReadOnlyDictionary<string, object> SourceConnection);

    /// <summary>
    /// The wire shape of one connection check's answer. <see cref="Component"/> is the tag itself
    /// ("driver_manager", "driver" or "connection").
    /// </summary>
    private sealed record SourceCheckAnswer(
        bool? Ok,
        string? SourceClock,
        string? Component,
        string? Library,
        string? Detail);

    private readonly ITomlCredentialsManager _credentialsManager;
    private readonly IFileSystemService _fileSystem;
    private readonly IScaiLogger? _logger;
    private readonly Lazy<IPythonEnvironment> _pythonEnvironment;

    public TestbedLoadService(
        IServiceProvider serviceProvider,
        ITomlCredentialsManager credentialsManager,
        IFileSystemService fileSystem,
        IScaiLogger? logger = null)
    {
        _credentialsManager = credentialsManager;
        _fileSystem = fileSystem;
        _logger = logger;
        // The Python environment is resolved on first use, so building this service does not start
        // it and credential or dialect failures return before it is needed.
        _pythonEnvironment = new Lazy<IPythonEnvironment>(() =>
            serviceProvider.GetRequiredService<IPythonEnvironment>());
    }

    public async Task<Result<SourceLoadSummary>> LoadSourceAsync(
        string projectRoot,
        SourceDialect sourceDialect,
        string? snowflakeConnectionId,
        string? snowflakeDatabase,
        string? sourceConnectionName,
        int? maxWorkers,
        bool sourceOnly,
        bool skipClear,
        ICollection<string>? whereObjectNames,
        IReadOnlyDictionary<string, string>? targetDatabaseBindings,
        IReadOnlyDictionary<string, string>? sourceDatabaseBindings,
        IProgress<SourceLoadProgress>? progress,
        IProgress<SourceMigrateResult>? migrateProgress,
        IProgress<SourceLoadTableResult>? tableResults,
        CancellationToken cancellationToken,
        bool expandFkClusters = false,
        bool allowExistingData = false)
    {
        var sourceConnectionResult = await ResolveSourceConnectionAsync(
            sourceDialect, sourceConnectionName, sourceDatabaseBindings);
        if (!sourceConnectionResult.Ok)
        {
            return Result<SourceLoadSummary>.Failure(sourceConnectionResult.Error);
        }

        var request = new TestbedLoadRequest(
            ProjectRoot: projectRoot,
            SourceDialect: sourceDialect.ToOrchestratorSourceType(),
            SourceConnection: sourceConnectionResult.Data,
            SnowflakeConnectionName: snowflakeConnectionId,
            MaxWorkers: maxWorkers,
            SourceOnly: sourceOnly,
            SkipClear: skipClear,
            // A source-only load migrates nothing, so it carries no destination.
            SnowflakeDatabase: sourceOnly ? null : snowflakeDatabase,
            WhereObjectNames: whereObjectNames,
            TargetDatabaseBindings: targetDatabaseBindings,
            SourceDatabaseBindings: sourceDatabaseBindings,
            ExpandFkClusters: expandFkClusters,
            AllowExistingData: allowExistingData);

        try
        {
            // Cancellation is rethrown unchanged so callers see it as cancellation rather than a
            // TBD0020 failure.
            return RunLoader(request, progress, migrateProgress, tableResults, cancellationToken);
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception ex)
        {
            // The exception is logged for diagnostics; only its message reaches the result.
            _logger?.Error("scai testbed load: the source loader failed to run", ex);
            return Result<SourceLoadSummary>.Failure("TBD0020",
                "The source loader could not be run: " + ex.Message);
        }
    }

    public async Task<Result<DateTime>> ReadSourceClockAsync(
        SourceDialect sourceDialect,
        string? sourceConnectionName,
        IReadOnlyDictionary<string, string>? sourceDatabaseBindings,
        CancellationToken cancellationToken)
    {
        var sourceConnectionResult = await ResolveSourceConnectionAsync(
            sourceDialect, sourceConnectionName, sourceDatabaseBindings);
        if (!sourceConnectionResult.TryRead(out var fields, out var sourceError))
        {
            return Result<DateTime>.Failure(sourceError);
        }

        // Cancellation is checked only after credentials resolve and before the Python call; the
        // call itself is not cancelled by the token.
        cancellationToken.ThrowIfCancellationRequested();

        var request = new SourceClockRequest(sourceDialect.ToOrchestratorSourceType(), fields);
        var requestJson = JsonSerializer.Serialize(request, SerializeOptions);

        string text;
        try
        {
            text = ReadSourceClockText(requestJson);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger?.Error("scai testbed load: the source clock could not be read", ex);
            return Result<DateTime>.Failure("TBD0020",
                "The source's clock could not be read: " + ex.Message);
        }

        // Both accepted forms carry no offset, so the clock is the source's wall time as it
        // stands; marking it Unspecified keeps later code from shifting it as if it were local or
        // UTC. "2024-05-01T10:20:30" and "2024-05-01T10:20:30.1234567" parse; a trailing "Z" or
        // offset fails.
        return DateTime.TryParseExact(text, SourceClockFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var clock)
            ? Result<DateTime>.Success(DateTime.SpecifyKind(clock, DateTimeKind.Unspecified))
            : Result<DateTime>.Failure("TBD0020",
                $"The source's clock read as '{text}', which is not a timestamp.");
    }

    /// <summary>
    /// The clock read, behind the seam. Virtual so a unit test drives the routing and the
    /// re-wrap without a real source behind it.
    /// </summary>
    protected virtual string ReadSourceClockText(string requestJson)
    {
        var api = _pythonEnvironment.Value.TestbedLoadDotnetApi();
        return api.SourceNow(requestJson);
    }

    /// <summary>
    /// Validates the source connection by connecting, behind the same seam — so the setup being
    /// checked is exactly the one a load records against, through the same Python path.
    /// </summary>
    public async Task<Result<SourceConnectionCheck>> CheckSourceConnectionAsync(
        SourceDialect sourceDialect,
        string? sourceConnectionName,
        IReadOnlyDictionary<string, string>? sourceDatabaseBindings,
        CancellationToken cancellationToken)
    {
        var sourceConnectionResult = await ResolveSourceConnectionAsync(
            sourceDialect, sourceConnectionName, sourceDatabaseBindings);
        if (!sourceConnectionResult.TryRead(out var fields, out var sourceError))
        {
            return Result<SourceConnectionCheck>.Failure(sourceError);
        }

        cancellationToken.ThrowIfCancellationRequested();

        var request = new SourceClockRequest(sourceDialect.ToOrchestratorSourceType(), fields);
        var requestJson = JsonSerializer.Serialize(request, SerializeOptions);

        string text;
        try
        {
            text = CheckSourceText(requestJson);
        }
        catch (Exception ex) when (ex is not OperationCanceledException)
        {
            _logger?.Error("scai testbed load: the source connection check could not run", ex);
            // The innermost exception carries the provider's stated reason, so it is the one
            // reported.
            var cause = ex;
            // Walks to the last InnerException; with no inner exception the top-level message is
            // used as is.
            while (cause.InnerException is not null)
            {
                cause = cause.InnerException;
            }

            return Result<SourceConnectionCheck>.Failure("TBD0033",
                "The source connection check could not run: " + cause.Message);
        }

        return ParseSourceConnectionCheck(text);
    }

    /// <summary>
    /// The connection check, behind the seam. Virtual so a unit test drives the
    /// routing without a real source behind it.
    /// </summary>
    protected virtual string CheckSourceText(string requestJson)
    {
        var api = _pythonEnvironment.Value.TestbedLoadDotnetApi();
        return api.CheckSource(requestJson);
    }

    /// <summary>
    /// Decodes the loader's answer. Anything that is not a recognised answer is a failure rather
    /// than an empty success.
    /// </summary>
    private static Result<SourceConnectionCheck> ParseSourceConnectionCheck(string text)
    {
        SourceCheckAnswer? answer;
        try
        {
            answer = JsonSerializer.Deserialize<SourceCheckAnswer>(text, SerializeOptions);
        }
        catch (JsonException)
        {
            answer = null;
        }

        // A success needs both Ok true and a clock in one of the accepted forms; Ok true with a
        // missing or malformed clock falls through and ends as the unreadable-answer failure
        // below.
        if (answer is { Ok: true } && DateTime.TryParseExact(answer.SourceClock,
                SourceClockFormats, CultureInfo.InvariantCulture, DateTimeStyles.None, out var clock))
        {
            return Result<SourceConnectionCheck>.Success(new SourceConnectionCheck(
                DateTime.SpecifyKind(clock, DateTimeKind.Unspecified), null, null, null));
        }

        var parsedPart = answer?.Component switch
        {
            "driver_manager" => SourceConnectionPart.DriverManager,
            "driver" => SourceConnectionPart.Driver,
            "connection" => SourceConnectionPart.Connection,
            _ => (SourceConnectionPart?)null
        };
        // A failed check is only reported as such when Ok is false and the component is one of the
        // three known tags; any other shape, including Ok null, is treated as an answer scai
        // cannot read.
        if (answer is not { Ok: false } || parsedPart is not { } part)
        {
            return Result<SourceConnectionCheck>.Failure("TBD0022",
                $"The source connection check answered '{text}', which scai cannot read.");
        }

        // A failed check is still a successful result: the connection answered with a named
        // failing part, so the caller gets the part, library and detail instead of an error. A
        // missing detail becomes empty, never null.
        return Result<SourceConnectionCheck>.Success(
            new SourceConnectionCheck(null, part, answer.Library, answer.Detail ?? string.Empty));
    }

    /// <summary>
    /// Resolves the source connection fields from the stored credentials.
    /// </summary>
    private async Task<Result<IReadOnlyDictionary<string, object?>>> ResolveSourceConnectionAsync(
        SourceDialect sourceDialect,
        string? sourceConnectionName,
        IReadOnlyDictionary<string, string>? sourceDatabaseBindings)
    {
        var dbType = sourceDialect.ToDbType();
        if (!dbType.HasValue)
        {
            // A dialect with no database type fails before any credential lookup.
            return Result<IReadOnlyDictionary<string, object?>>.Failure(
                "DMG0017",
                ("dialect", sourceDialect.ToString()),
                ("supportedDialects", SourceDialectExtensions.GetStartWorkerSupportedDialects()));
        }

        DbCredentials? credentials = null;
        if (!string.IsNullOrEmpty(sourceConnectionName))
        {
            credentials = await _credentialsManager.LoadCredentialsAsync(
                new QualifiedCredentialsId(dbType.Value, sourceConnectionName));
        }
        // A named connection that does not load falls back to the dialect's default credentials
        // rather than failing, so an unknown name can silently use the default.
        credentials ??= await _credentialsManager.GetDefaultCredentials(dbType.Value);

        if (credentials == null)
        {
            return Result<IReadOnlyDictionary<string, object?>>.Failure(
                "DMG0015",
                ("dbType", dbType.Value.ToString()));
        }

        // Credentials that load but cannot serve as a data validation source are reported under
        // the same code as missing credentials.
        if (credentials is not IDataValidationSourceConnection sourceConnection)
        {
            return Result<IReadOnlyDictionary<string, object?>>.Failure(
                "DMG0015",
                "The credential class must implement IDataValidationSourceConnection to be loaded into.");
        }

        var connectionResult = await sourceConnection.ToDataValidationSourceAsync();
        // Support for the CSnakes path is checked only after the conversion succeeds; either
        // failure ends the resolve with that failure's error.
        if (connectionResult.Ok)
        {
            connectionResult = connectionResult.Data.RequireCSnakesSupported();
        }

        if (!connectionResult.Ok)
        {
            return Result<IReadOnlyDictionary<string, object?>>.Failure(connectionResult.Error);
        }

        // The single distinct non-blank value among the source bindings, when there is one,
        // replaces the credential's default database; several distinct values leave the
        // default intact.
        string? boundDatabase = null;
        // Take(2) is enough to tell one distinct value from several. Bindings of "A", "a" and " "
        // yield one value, "A", since blanks are dropped and case is ignored; "A" and "B" yield
        // two, so no database is bound.
        if (sourceDatabaseBindings is { Count: > 0 })
        {
            var distinct = sourceDatabaseBindings.Values
                .Where(v => !string.IsNullOrWhiteSpace(v))
                .Distinct(StringComparer.OrdinalIgnoreCase)
                .Take(2)
                .ToList();
            boundDatabase = distinct.Count == 1 ? distinct[0] : null;
        }

        return Result<IReadOnlyDictionary<string, object?>>.Success(
            ToConnectionFields(connectionResult.Data, boundDatabase));
    }

    private static IReadOnlyDictionary<string, object?> ToConnectionFields(
        SourceConnection connection,
        string? boundDatabase)
    {
        var connectionFields = new Dictionary<string, object?>(StringComparer.Ordinal)
        {
            ["database"] = boundDatabase ?? connection.Database,
            ["host"] = connection.Host,
            ["port"] = connection.Port,
            ["username"] = connection.Username,
            ["trust_server_certificate"] = connection.TrustServerCertificate,
            ["encrypt"] = connection.Encrypt
        };

        // Windows authentication carries no password, only its marker. Every other mode passes
        // a non-empty password through, and LDAP is flagged as such.
        if (string.Equals(connection.AuthMethod, WindowsAuthMethod, StringComparison.OrdinalIgnoreCase))
        {
            connectionFields["authentication"] = WindowsAuthValue;
        }
        else
        {
            if (string.Equals(connection.AuthMethod, LdapAuthMethod, StringComparison.OrdinalIgnoreCase))
            {
                connectionFields["authentication"] = "LDAP";
            }

            if (!string.IsNullOrEmpty(connection.Password))
            {
                connectionFields["password"] = connection.Password;
            }
        }

        return connectionFields;
    }

    private const string WindowsAuthMethod = "windows";
    private const string WindowsAuthValue = "windows_auth";
    private const string LdapAuthMethod = "ldap";

    private const string SourceSide = "source";
    private const string SnowflakeSide = "snowflake";

    /// <summary>
    /// Diagnostic lines returned for the modal. Enough to show where the hang or failure happened,
    /// few enough to keep the request/response envelope small.
    /// </summary>
    private const int MaxDiagnosticLines = 5;

    /// <summary>
    /// Named failures serialised into the result context. A very broken load could fail thousands
    /// of tables and would balloon the response envelope; past this only a count goes over the
    /// wire while the disk log keeps every entry.
    /// </summary>
    private const int MaxListedFailures = 20;

    private Result<SourceLoadSummary> RunLoader(
        TestbedLoadRequest request,
        IProgress<SourceLoadProgress>? progress,
        IProgress<SourceMigrateResult>? migrateProgress,
        IProgress<SourceLoadTableResult>? tableResults,
        CancellationToken cancellationToken)
    {
        var requestJson = JsonSerializer.Serialize(request, SerializeOptions);
        var diagnostics = new List<string>();
        var diagnosticsOverflow = 0;
        // Each failed table is kept with its own stated reason, so the modal, the log and the
        // failure file all name exactly which tables a load failed on.
        var failedTables = new List<FailedLoadTable>();
        var failedMigrations = new List<FailedLoadTable>();
        var result = LoadSourceOutputParser.Parse(
            LinesWithCancellation(),
            p => progress?.Report(p),
            t =>
            {
                tableResults?.Report(t);
                if (!t.Loaded)
                {
                    failedTables.Add(new FailedLoadTable(t.Table, SourceSide, t.Category.ToString(), t.Error));
                    _logger?.Warning(
                        $"scai testbed load: {t.Table} failed to load [{t.Category}]: {t.Error}");
                }
            },
            m =>
            {
                if (m.Phase == MigratePhase.Failed)
                {
                    failedMigrations.Add(new FailedLoadTable(
                        m.Table, SnowflakeSide, Category: null, m.Error));
                    _logger?.Warning(
                        $"scai testbed load: {m.Table} failed to migrate into Snowflake: {m.Error}");
                }
                else if (m.Phase == MigratePhase.Loaded && !string.IsNullOrEmpty(m.Error))
                {
                    // Loaded with rows skipped counts as success, but the loader's reason is
                    // logged so it is not mistaken for a clean load.
                    _logger?.Warning(
                        $"scai testbed load: {m.Table} migrated into Snowflake with rows skipped: {m.Error}");
                }
                migrateProgress?.Report(m);
            });

        // The diagnostics are filled while the parser enumerates the stream, so they are complete
        // only after Parse returns.
        if (!result.Ok)
        {
            var joined = Join(diagnostics, diagnosticsOverflow);
            if (string.IsNullOrEmpty(joined))
            {
                return result; // JSONL parser already produced the NoSummary error.
            }

            // The "Details" entry is dropped from the context because the loader output is folded
            // into the message itself.
            return Result<SourceLoadSummary>.Failure(
                result.Error.Code,
                result.Error.Message + " Loader output: " + joined,
                result.Error.Context.Where(entry => entry.Key != "Details")
                    .Select(entry => (entry.Key, entry.Value)).ToArray());
        }

        var summary = result.Data;
        // A load with failed tables is returned as a failure even though a summary exists; the
        // summary counts travel in the context instead.
        if (summary.TablesFailed > 0 || summary.TablesMigrateFailed > 0)
        {
            // Distinct codes tell a source-side miss apart from a migrate-only miss.
            var failureCode = summary.TablesFailed > 0 ? "TBD0020" : "TBD0021";
            // ProjectRoot is taken as non-null here; the log write is best-effort and returns null
            // on any error, so the failure result is still produced.
            var failureLog = WriteFailureLog(request.ProjectRoot!, failedTables, failedMigrations);
            var context = new List<(string, object?)>(8)
            {
                ("tablesTotal", summary.TablesTotal),
                ("tablesLoaded", summary.TablesLoaded),
                ("tablesFailed", summary.TablesFailed),
                ("tablesSkipped", summary.TablesSkipped),
                ("rowsLoaded", summary.RowsLoaded),
                ("tablesMigrated", summary.TablesMigrated),
                ("tablesMigrateFailed", summary.TablesMigrateFailed),
                ("rowsMigrated", summary.RowsMigrated)
            };
            AddFailureList(context, "failedTables", failedTables);
            AddFailureList(context, "failedMigrations", failedMigrations);
            if (failureLog is not null)
            {
                context.Add(("logFile", failureLog));
            }

            return Result<SourceLoadSummary>.Failure(
                failureCode,
                BuildFailureDetails(summary, diagnostics, diagnosticsOverflow,
                    Math.Min(failedTables.Count, MaxListedFailures),
                    Math.Min(failedMigrations.Count, MaxListedFailures), failureLog),
                context.ToArray());
        }

        return Result<SourceLoadSummary>.Success(summary);

        // Wraps the seam stream with a cancellation poll and a bounded capture of the lines
        // that are not JSON.
        IEnumerable<string> LinesWithCancellation()
        {
            // The token is polled once per loader line, so cancellation takes effect only when the
            // next line arrives; a loader that goes silent is not interrupted here.
            foreach (var line in StreamLoaderLines(requestJson))
            {
                cancellationToken.ThrowIfCancellationRequested();
                // Any line not starting with '{' after leading spaces counts as diagnostic output.
                // Only the first five are kept; each later one only raises the overflow count, so
                // eight such lines give five kept and "(+3 more)".
                if (!line.TrimStart().StartsWith('{'))
                {
                    if (diagnostics.Count < MaxDiagnosticLines)
                    {
                        diagnostics.Add(line.Trim());
                    }
                    else
                    {
                        diagnosticsOverflow++;
                    }
                }
                // Every line, diagnostic or not, still goes to the parser, which decides what it
                // can read.
                yield return line;
            }
        }
    }

    /// <summary>
    /// The bundled loader's stdout, one line per <c>IEnumerable&lt;string&gt;</c> element,
    /// behind the <c>TestbedLoadDotnetApi</c> seam. Virtual so a unit test can
    /// drive the parse-and-map path with a fake stream instead of a real source and target.
    /// </summary>
    protected virtual IEnumerable<string> StreamLoaderLines(string requestJson)
    {
        var api = _pythonEnvironment.Value.TestbedLoadDotnetApi();
        foreach (var line in api.Load(requestJson))
        {
            yield return line;
        }
    }

    private static string Join(IReadOnlyList<string> diagnostics, int overflow)
    {
        if (diagnostics.Count == 0)
        {
            return string.Empty;
        }

        var suffix = overflow > 0 ? $" (+{overflow} more)" : string.Empty;
        return string.Join(" | ", diagnostics) + suffix;
    }

    private static string BuildFailureDetails(
        SourceLoadSummary summary,
        IReadOnlyList<string> diagnostics,
        int diagnosticsOverflow,
        int namedTables,
        int namedMigrations,
        string? failureLog)
    {
        // A zero table total is treated as a load that stopped before reporting, whatever the
        // failure counts say.
        if (summary.TablesTotal == 0)
        {
            var joined = Join(diagnostics, diagnosticsOverflow);
            return string.IsNullOrEmpty(joined)
                ? "Testbed load failed before it could report a summary."
                : "Testbed load failed before it could report a summary. Loader output: " + joined;
        }

        var parts = new List<string>
        {
            $"source: {summary.TablesLoaded:N0} of {summary.TablesTotal:N0} table(s) loaded"
        };
        if (summary.TablesFailed > 0)
        {
            parts.Add($"{summary.TablesFailed:N0} failed");
        }
        if (summary.TablesSkipped > 0)
        {
            parts.Add($"{summary.TablesSkipped:N0} skipped");
        }
        // The Snowflake part is shown only when something migrated or failed to migrate, so a
        // source-only load reports just the source side.
        if (summary.TablesMigrated > 0 || summary.TablesMigrateFailed > 0)
        {
            parts.Add($"Snowflake: {summary.TablesMigrated:N0} migrated");
            if (summary.TablesMigrateFailed > 0)
            {
                parts.Add($"{summary.TablesMigrateFailed:N0} failed");
            }
        }

        var details = "Testbed load finished with failures — " + string.Join(", ", parts) + ".";
        if (namedTables + namedMigrations > 0)
        {
            details += " The failed tables and their reasons are listed in the details";
            var total = summary.TablesFailed + summary.TablesMigrateFailed;
            // With 20 source failures listed of 35 and no migrate failures, this reads "(20 of 35
            // failures named)", since context lists cap at MaxListedFailures.
            details += namedTables + namedMigrations == total
                ? "."
                : $" ({namedTables + namedMigrations:N0} of {total:N0} failures named).";
        }

        return failureLog is null
            ? details
            : details + " Every failed table is in " + failureLog + ".";
    }

    /// <summary>
    /// The name every failure log file begins with.
    /// </summary>
    private const string FailureLogFilePrefix = "testbed-load-failures-";

    /// <summary>
    /// Writes every failed table to a JSON file under the project's <c>.scai/logs</c> folder.
    /// Best-effort: a failed log must not mask the load's own failure.
    /// </summary>
    private string? WriteFailureLog(
        string projectRoot,
        List<FailedLoadTable> failedTables,
        List<FailedLoadTable> failedMigrations)
    {
        if (failedTables.Count == 0 && failedMigrations.Count == 0)
        {
            return null;
        }

        try
        {
            var logsDir = _fileSystem.CombinePath(projectRoot, ".scai", "logs");
            _fileSystem.CreateDirectory(logsDir);
            var path = _fileSystem.CombinePath(
                logsDir,
                $"{FailureLogFilePrefix}{DateTime.UtcNow:yyyyMMddTHHmmssfff}-{Guid.NewGuid():N}.json");
            _fileSystem.WriteAllText(
                path,
                JsonSerializer.Serialize(
                    new { failedTables, failedMigrations }, FailureLogOptions));
            return path;
        }
        catch (Exception ex)
        {
            _logger?.Warning(
                "scai testbed load: could not write the failed-table list",
                new Dictionary<string, object>
                {
                    ["projectRoot"] = projectRoot,
                    ["exception"] = ex.ToString()
                });
            return null;
        }
    }

    /// <summary>
    /// Adds up to <see cref="MaxListedFailures"/> failures under <paramref name="key"/>, and the
    /// count of the rest under a "NotListed" key.
    /// </summary>
    private static void AddFailureList(
        List<(string, object?)> context,
        string key,
        List<FailedLoadTable> failures)
    {
        if (failures.Count == 0)
        {
            return;
        }

        // Only the first MaxListedFailures entries are listed; 27 failures give 20 entries plus a
        // "NotListed" count of 7.
        context.Add((key, failures.Take(MaxListedFailures).ToList()));
        if (failures.Count > MaxListedFailures)
        {
            context.Add((key + "NotListed", failures.Count - MaxListedFailures));
        }
    }

    private sealed record TestbedLoadRequest(
        string? ProjectRoot,
        string SourceDialect,
        IReadOnlyDictionary<string, object?> SourceConnection,
        string? SnowflakeConnectionName,
        int? MaxWorkers,
        bool SourceOnly,
        bool SkipClear,
        string? SnowflakeDatabase,
        ICollection<string>? WhereObjectNames,
        IReadOnlyDictionary<string, string>? TargetDatabaseBindings,
        IReadOnlyDictionary<string, string>? SourceDatabaseBindings,
        bool ExpandFkClusters,
        bool AllowExistingData);
}
