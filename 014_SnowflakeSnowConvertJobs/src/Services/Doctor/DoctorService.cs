/*
 * Runs the doctor diagnostics. It measures local memory, CPU and disk. It probes each configured
 * partition key against the source database and runs the worker-side source prerequisite checks.
 * It then derives a thread-count recommendation. RunAsync drives the phases in order and appends
 * every DoctorCheck to one list: partition-key checks first, then prerequisite checks. The
 * reachability test for the main source credentials is shared between both phases through a lazily
 * started task. The static name builders turn probe table names into engine-specific SQL
 * references. These are SQL Server bracketed parts and BigQuery backtick-quoted project paths, and
 * they are used by both the aggregate probe query and the physical prune-column lookup.
 */
using System.Data.Common;
using System.Diagnostics.CodeAnalysis;
using System.IO.Abstractions;
using System.Text.RegularExpressions;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using Snowflake.SnowConvert.Databases.Utils;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;
using Snowflake.SnowConvert.Jobs.Services.Doctor.PhysicalKeys;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Prerequisites;
using Snowflake.SnowConvert.Jobs.Services.SourceQuery;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Doctor;

/// <summary>
/// Implementation of IDoctorService that measures system resources,
/// checks the source and its partition keys, and produces configuration recommendations.
/// </summary>
public sealed class DoctorService : IDoctorService
{
    /// <summary>
    /// Divisor that turns byte counts into the RamGb and DiskFreeGb figures, for example
    /// 17179869184 bytes / BytesPerGiB = 16.0.
    /// </summary>
    private const long BytesPerGiB = 1024L * 1024 * 1024;
    /// <summary>
    /// Upper bound applied in ComputeRecommendations, so even a large host is never advised more
    /// than this many threads.
    /// </summary>
    private const int MaxSuggestedThreads = 8;
    /// <summary>
    /// Appears only in the Warning message text; the comparison that produces the Warning uses
    /// MinRowsForPartitionFeasibility, which holds the same value.
    /// </summary>
    private const int CardinalityWarnThreshold = 1000;
    /// <summary>
    /// A measured distinct count strictly below this value makes the partition-key check Fail.
    /// </summary>
    private const int CardinalityFailThreshold = 200;
    /// <summary>
    /// Tables with fewer total rows get a Skipped check instead of NULL and cardinality evaluation.
    /// The same value is the upper bound of the cardinality Warning band.
    /// </summary>
    private const long MinRowsForPartitionFeasibility = 1000;
    /// <summary>
    /// Caps how many partition-probe queries run against the source at the same time in RunAsync.
    /// </summary>
    private const int MaxConcurrentPartitionProbes = 4;

    // Check `Section` values.
    public const string SectionPartitionKey = "Partition key";
    /// <summary>
    /// Section values are public constants, so callers can group or filter the returned checks by
    /// comparing against them.
    /// </summary>
    public const string SectionSnowflake = "Snowflake";
    public const string SectionDew = "DEW";
    public const string SectionOrchestrator = "Orchestrator";

    public const string LabelSourceConnection = "Source connection";
    public const string LabelPartitionPrune = "Partition prune";
    public const string SectionDataValidation = "Data validation";
    public const string LabelTeradataHashMd5 = "Teradata HASH_MD5";
    /// <summary>
    /// Default probe that calls HASH_MD5 without qualification, so it resolves in the worker's
    /// default Teradata database.
    /// </summary>
    public const string TeradataHashMd5ProbeSql = "SELECT HASH_MD5('test')";
    public const string TeradataHashMd5DocsUrl =
        "https://docs.snowflake.com/en/migrations/aim-for-datawarehouses/data-migration-validation/validate-teradata#hash_md5-udf";
    /// <summary>
    /// Built purely from constants, so the whole suggestion, including the documentation reference,
    /// is itself a compile-time constant.
    /// </summary>
    public const string TeradataHashMd5Suggestion =
        "Install the HASH_MD5 UDF in the Teradata database configured on the worker " +
        "([connections.source.teradata].database), or install it once and set " +
        "hashMd5Function in the validation config to DATABASE.HASH_MD5. See " +
        TeradataHashMd5DocsUrl;

    /// <summary>
    /// With no configured function name, the default unqualified probe is returned. Otherwise the
    /// configured name, possibly database-qualified, is quoted by
    /// TeradataIdentifiers.QuoteQualifiedName and called with the same literal argument.
    /// </summary>
    public static string TeradataHashMd5ProbeSqlFor(string? hashMd5Function)
    {
        return hashMd5Function is null
            ? TeradataHashMd5ProbeSql
            : $"SELECT {TeradataIdentifiers.QuoteQualifiedName(hashMd5Function)}('test')";
    }

    /// <summary>
    /// Used when a specific function name is configured, so the advice names that exact function
    /// instead of the default database.
    /// </summary>
    public static string TeradataConfiguredHashMd5Suggestion(string hashMd5Function)
    {
        return "Install HASH_MD5 as " + hashMd5Function +
               " and grant EXECUTE FUNCTION on it to the source user, or remove" +
               $" hashMd5Function to call HASH_MD5 in the worker's default database. See {TeradataHashMd5DocsUrl}";
    }

    /// <summary>Valid SQL identifier segments: letters, digits, underscore, dot.</summary>
    private static readonly Regex SafeIdentifierRegex = new(
        @"^[A-Za-z0-9_.]+$",
        RegexOptions.Compiled);
    private readonly ILogger<DoctorService> _logger;
    private readonly ISourceQueryService _sourceQueryService;
    private readonly ICredentialsManager _credentialsManager;
    /// <summary>
    /// Owned by this service and built in the constructor from the same source query service, so
    /// prerequisite checks query the source the same way as partition probes.
    /// </summary>
    private readonly SourcePrerequisiteRunner _prerequisites;

    public DoctorService(
        ILogger<DoctorService> logger,
        ISourceQueryService sourceQueryService,
        ICredentialsManager credentialsManager,
        IFileSystem fileSystem)
    {
        _logger = logger ?? throw new ArgumentNullException(nameof(logger));
        _sourceQueryService = sourceQueryService ?? throw new ArgumentNullException(nameof(sourceQueryService));
        _credentialsManager = credentialsManager ?? throw new ArgumentNullException(nameof(credentialsManager));
        // The runner receives the file system here; the other collaborators are null-checked
        // first, so a failed check throws before the runner is created.
        _prerequisites = new SourcePrerequisiteRunner(sourceQueryService, fileSystem);
    }

    /// <inheritdoc />
    public async Task<Result<DoctorResult>> RunAsync(DoctorOptions options, CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(options, nameof(options));

        // Collects checks in the order they are produced: partition-key checks first, then
        // prerequisite checks. The result exposes them in this order.
        var checks = new List<DoctorCheck>();

        // --- Measure system info ---
        var systemInfo = MeasureSystemInfo(_logger);

        // --- Reachability, checked lazily and once for the main source credentials ---
        // Other credential sets (e.g. per-table connections) are checked on each request.
        Task<string?>? sourceUnreachable = null;
        // Credentials are compared by reference, not by value. Only the exact
        // options.SourceCredentials instance is cached in sourceUnreachable, so the partition
        // phase and the prerequisite phase share one connection test. Any other credentials
        // object, even one with equal contents, is tested on every call.
        Task<string?> IdentityUnreachable(DbCredentials? credentials) =>
            !ReferenceEquals(credentials, options.SourceCredentials)
                ? IsSourceUnreachableAsync(credentials)
                : sourceUnreachable ??= IsSourceUnreachableAsync(credentials);
        // With no probes, the reachability test is not started here; it may still run later for
        // prerequisites.
        if (options.PartitionProbes.Count > 0)
        {
            _logger.LogInformation("Doctor Phase 2.5: partition key feasibility check ({Count} table(s))", options.PartitionProbes.Count);
            // Null source credentials return null here, so execution continues into the per-probe
            // path, which records a Skipped check for each probe.
            var unreachableDetail = await IdentityUnreachable(options.SourceCredentials);
            if (unreachableDetail is not null)
            {
                // In SPCS the worker has its own network path to the source, so a host-side
                // failure only yields warnings. Otherwise it is a hard Fail with every probe
                // Skipped.
                checks.AddRange(options.WorkerRunsInSpcs
                    ? UnconfirmedPartitionChecks(options.PartitionProbes, unreachableDetail)
                    : UnreachablePartitionChecks(options.PartitionProbes, unreachableDetail));
            }
            else
            {
            // Probes are independent read-only queries; run them concurrently
            // and append each table's checks in input order so the checks of
            // one table stay together.
            var probeResults = new List<DoctorCheck>[options.PartitionProbes.Count];
            // Each item carries its input index. Every task writes only its own array slot, so no
            // locking is needed and the final order does not depend on completion order.
            await Parallel.ForEachAsync(
                options.PartitionProbes.Select((p, i) => (p, i)),
                new ParallelOptions
                {
                    MaxDegreeOfParallelism = MaxConcurrentPartitionProbes,
                    CancellationToken = cancellationToken
                },
                async (item, ct) =>
                {
                    // Each probe builds a private list, because List<T> is not safe for concurrent
                    // Add calls.
                    var probeChecks = new List<DoctorCheck>();
                    await RunPartitionKeyFeasibilityAsync(
                        item.p, options.SourceCredentials, probeChecks, ct);
                    probeResults[item.i] = probeChecks;
                });
            // Flattening in index order keeps all checks for one table contiguous and in the order
            // the probes were given.
            foreach (var probeChecks in probeResults)
            {
                // Skips any slot that was never assigned.
                if (probeChecks is not null)
                {
                    checks.AddRange(probeChecks);
                }
            }
            }
        }

        // --- Phase 2.6: external source prerequisites (worker-side) ---
        // Read-only checks for staging infrastructure the worker may rely on at
        // runtime (e.g. cloud unload's external stage + storage integration).
        if (options.SourcePrerequisites is { } sourcePrerequisites)
        {
            // The with expression produces a modified copy of the record, so the worker location
            // from options overrides whatever the caller put in the context.
            sourcePrerequisites = sourcePrerequisites with
            {
                WorkerRunsInSpcs = options.WorkerRunsInSpcs
            };
            // Host reachability only matters when the worker runs in SPCS and the runner will
            // actually query the source; otherwise SourceUnreachableFromHost keeps its incoming
            // value.
            if (options.WorkerRunsInSpcs &&
                _prerequisites.QueriesSource(sourcePrerequisites))
            {
                var context = sourcePrerequisites with
                {
                    SourceUnreachableFromHost = await IdentityUnreachable(
                        sourcePrerequisites.SourceCredentials)
                };
                sourcePrerequisites = context;
            }

            var prerequisiteChecks = await RunSourcePrerequisitesAsync(
                sourcePrerequisites, cancellationToken);
            checks.AddRange(prerequisiteChecks);
        }

        // --- Phase 3: Recommendations ---
        _logger.LogInformation("Doctor Phase 3: computing recommendations");
        // Recommendations are computed from the measured system info alone; no check result
        // influences them.
        var recommendations = ComputeRecommendations(systemInfo);

        // --- Phase 4: Assemble result ---

        return Result<DoctorResult>.Success(
            new DoctorResult
            {
                Checks = checks,
                Recommendations = recommendations,
                SystemInfo = systemInfo
            });
    }

    private static DoctorSystemInfo MeasureSystemInfo(ILogger logger)
    {
        // TotalAvailableMemoryBytes is the memory the garbage collector considers available to the
        // process, which can be lower than physical RAM under container limits.
        var ramGb = GC.GetGCMemoryInfo().TotalAvailableMemoryBytes / (double)BytesPerGiB;
        var cpuCores = Environment.ProcessorCount;
        var diskFreeGb = 0.0;
        try
        {
            // Uses the drive holding the current working directory; "/" is the fallback when no
            // root can be derived.
            var root = Path.GetPathRoot(Environment.CurrentDirectory) ?? "/";
            // DriveInfo can throw for unsupported or inaccessible roots, hence the try block.
            diskFreeGb = new DriveInfo(root).AvailableFreeSpace / (double)BytesPerGiB;
        }
        catch (Exception ex)
        {
            // On failure DiskFreeGb stays 0.0; the run continues and only a debug log records the
            // cause.
            logger.LogDebug(ex, "Doctor: could not measure available disk space");
        }

        // Values are rounded to one decimal, for example 15.56 GiB becomes 15.6.
        return new DoctorSystemInfo
        {
            RamGb = Math.Round(ramGb, 1),
            CpuCores = cpuCores,
            DiskFreeGb = Math.Round(diskFreeGb, 1)
        };
    }

    /// <summary>
    /// Tests whether the source can be reached from this Doctor process.
    /// Returns null when it is reachable or no credentials were given,
    /// otherwise the failure detail.
    /// </summary>
    private async Task<string?> IsSourceUnreachableAsync(DbCredentials? sourceCredentials)
    {
        // Missing credentials count as not unreachable; callers then handle the no-credentials
        // case themselves.
        if (sourceCredentials is null)
        {
            return null;
        }

        var reachability = await _credentialsManager.TestCredentialsAsync(
            sourceCredentials);
        // A failed test with no error text still yields a non-null detail, so callers can rely on
        // null meaning reachable.
        return reachability.Ok ? null : reachability.Error ?? "Source database is unreachable";
    }

    /// <summary>
    /// Produces one Fail check for the connection, then one Skipped check per probe. The sequence
    /// is lazy and is materialised when RunAsync calls AddRange.
    /// </summary>
    private static IEnumerable<DoctorCheck> UnreachablePartitionChecks(
        IReadOnlyList<DoctorPartitionProbe> probes,
        string unreachableDetail)
    {
        yield return new DoctorCheck
        {
            Label = LabelSourceConnection,
            Status = DoctorCheckStatus.Fail,
            Detail = unreachableDetail,
            Section = SectionPartitionKey
        };
        foreach (var probe in probes)
        {
            yield return new DoctorCheck
            {
                Label = BuildProbeLabel(probe),
                Status = DoctorCheckStatus.Skipped,
                Detail = "Skipped — source database unreachable (see Source connection check)",
                Section = SectionPartitionKey
            };
        }
    }

    /// <summary>
    /// When the worker runs in SPCS it reaches the source through its own
    /// external access integration, so the host's connection failure is only
    /// reported as a warning and the partition keys are marked as not checked.
    /// </summary>
    private static IEnumerable<DoctorCheck> UnconfirmedPartitionChecks(
        IReadOnlyList<DoctorPartitionProbe> probes,
        string unreachableDetail)
    {
        // Unlike the unreachable variant, every probe here is a Warning rather than Skipped,
        // because the worker may still reach the source from SPCS.
        yield return new DoctorCheck
        {
            Label = LabelSourceConnection,
            Status = DoctorCheckStatus.Warning,
            Detail = UnreachableFromHost.ConnectionDetail(unreachableDetail),
            Suggestion = "Run doctor from a machine that can reach the source to check the " +
                         "source rows, and make sure the SPCS worker's external access " +
                         "integration allows the source host.",
            Section = SectionPartitionKey
        };
        foreach (var probe in probes)
        {
            // The detail names the conditions that remain unverified: no NULLs and enough distinct
            // values for this key on this table.
            yield return new DoctorCheck
            {
                Label = BuildProbeLabel(probe),
                Status = DoctorCheckStatus.Warning,
                Detail = UnreachableFromHost.NotChecked(
                    "see Source connection",
                    $"'{probe.PartitionKey}' on '{probe.SourceTable}' has no NULLs " +
                    "and enough distinct values"),
                Section = SectionPartitionKey
            };
        }
    }

    /// <summary>
    /// For example, a suggested probe for key id on dbo.orders gives "Partition key (suggested):
    /// dbo.orders.id"; a configured key uses the plain section name as prefix.
    /// </summary>
    private static string BuildProbeLabel(DoctorPartitionProbe probe)
    {
        var keyLabel = probe.IsSuggested ? "Partition key (suggested)" : SectionPartitionKey;
        return $"{keyLabel}: {probe.SourceTable}.{probe.PartitionKey}";
    }

    /// <summary>
    /// NotNullWhen(true) tells the compiler that sourceDatabase is non-null after a true result, so
    /// callers can use it without a null check.
    /// </summary>
    private static bool UsesDatabaseQualifiedNames(DbType dbType, [NotNullWhen(true)] string? sourceDatabase)
    {
        return dbType == DbType.SqlServer && !string.IsNullOrWhiteSpace(sourceDatabase);
    }
    /// <summary>
    /// The project prefix is applied only when the project passes the BigQuery catalog's identifier
    /// check; otherwise names are used as given.
    /// </summary>
    private static bool UsesBigQueryProjectPrefix(DbType dbType, string? sourceDatabase)
    {
        return dbType == DbType.BigQuery &&
            !string.IsNullOrWhiteSpace(sourceDatabase) &&
            BigQueryPhysicalKeyCatalog.IsSafeIdentifier(sourceDatabase);
    }
    /// <summary>
    /// Separate name parts are used only for SQL Server and only when a bare object name is
    /// supplied.
    /// </summary>
    private static bool UsesSqlServerNameParts(DbType dbType, [NotNullWhen(true)] string? sourceName)
    {
        return dbType == DbType.SqlServer && !string.IsNullOrWhiteSpace(sourceName);
    }
    /// <summary>
    /// Builds a bracketed SQL Server name. With database Sales, schema dbo and name orders it gives
    /// [Sales].[dbo].[orders]. With a database but no schema it gives [Sales]..[orders], SQL
    /// Server's default-schema form. Without a database it gives [dbo].[orders] or just [orders].
    /// </summary>
    private static string BuildBracketedSqlServerName(
        DbType dbType,
        string? sourceDatabase,
        string? sourceSchema,
        string sourceName)
    {
        var bracketedSchema = string.IsNullOrWhiteSpace(sourceSchema)
            ? string.Empty
            : Bracket(sourceSchema);
        var bracketedName = Bracket(sourceName);
        if (UsesDatabaseQualifiedNames(dbType, sourceDatabase))
        {
            return $"{Bracket(sourceDatabase!)}.{bracketedSchema}.{bracketedName}";
        }

        return bracketedSchema.Length == 0
            ? bracketedName
            : $"{bracketedSchema}.{bracketedName}";
    }
    /// <summary>
    /// Closing brackets inside a part are doubled so the part cannot end the quoted identifier
    /// early, for example a]b becomes [a]]b].
    /// </summary>
    private static string Bracket(string part)
    {
        return "[" + part.Replace("]", "]]", StringComparison.Ordinal) + "]";
    }

    /// <summary>
    /// Doubles single quotes for use inside a SQL string literal, for example O'Neil becomes
    /// O''Neil.
    /// </summary>
    private static string EscapeSqlLiteral(string value)
    {
        return value.Replace("'", "''", StringComparison.Ordinal);
    }

    /// <summary>
    /// Chooses the FROM target for the aggregate probe query. BigQuery two-part names get the
    /// project prefix first. SQL Server with a bare name uses bracketed parts. Names without
    /// database qualification pass through unchanged. Only SQL Server with a database and no bare
    /// name reaches the split below.
    /// </summary>
    internal static string BuildProbeTableReference(DoctorPartitionProbe probe, DbType dbType)
    {
        var sourceTable = probe.SourceTable;
        // For example, project p with table ds.t becomes `p.ds.t`. One-part or three-part names
        // skip this branch and are used as given.
        if (UsesBigQueryProjectPrefix(dbType, probe.SourceDatabase) &&
            sourceTable.Split('.').Length == 2)
        {
            // BigQuery: qualify dataset.table with the project when the
            // project is a safe identifier.
            return $"`{probe.SourceDatabase}.{sourceTable}`";
        }
        if (UsesSqlServerNameParts(dbType, probe.SourceName))
        {
            return BuildBracketedSqlServerName(
                dbType,
                probe.SourceDatabase,
                probe.SourceSchema,
                probe.SourceName);
        }
        if (!UsesDatabaseQualifiedNames(dbType, probe.SourceDatabase))
        {
            return sourceTable;
        }

        // The last dot-separated part is the table and the one before it the schema, so dbo.orders
        // with database Sales gives [Sales].[dbo].[orders], and orders alone gives
        // [Sales]..[orders].
        var parts = sourceTable.Split('.');
        var tableName = parts[^1];
        var schemaName = parts.Length >= 2 ? "[" + parts[^2] + "]" : string.Empty;
        return $"[{probe.SourceDatabase}].{schemaName}.[{tableName}]";
    }

    /// <summary>
    /// Builds the table name used to look up the physical prune column:
    /// SQL Server name parts are bracketed, and schema.table names get the
    /// database (SQL Server) or project (BigQuery) prefix.
    /// </summary>
    public static string BuildPruneLookupTableName(
        string sourceTable,
        string? sourceDatabase,
        DbType dbType,
        string? sourceSchema = null,
        string? sourceName = null)
    {
        if (UsesSqlServerNameParts(dbType, sourceName))
        {
            return BuildBracketedSqlServerName(dbType, sourceDatabase, sourceSchema, sourceName);
        }

        // Only two-part schema.table names get a prefix; one-part and already-qualified names are
        // returned unchanged.
        if (sourceTable.Split('.').Length != 2)
        {
            return sourceTable;
        }

        // The prefix is added without brackets or backticks, for example ds.t with BigQuery
        // project p gives p.ds.t, because PruneColumnQuery.Build receives this name, not SQL text.
        if (UsesBigQueryProjectPrefix(dbType, sourceDatabase) ||
            UsesDatabaseQualifiedNames(dbType, sourceDatabase))
        {
            return sourceDatabase + "." + sourceTable;
        }

        return sourceTable;
    }

    /// <summary>
    /// Checks that the partitioned column is date-bearing.
    /// Returns false when a check was recorded and the caller should stop,
    /// including when the column type could not be verified.
    /// </summary>
    private async Task<bool> CheckDateBearingTypeAsync(
        string column,
        DoctorPartitionProbe probe,
        DbCredentials sourceCredentials,
        string label,
        List<DoctorCheck> checks,
        CancellationToken cancellationToken)
    {
        var table = probe.SourceTable;
        string bareTableName;
        string schemaName;
        // When SQL Server name parts are supplied, they are used directly instead of splitting the
        // dotted table name.
        if (UsesSqlServerNameParts(sourceCredentials.DbType, probe.SourceName))
        {
            bareTableName = probe.SourceName;
            schemaName = probe.SourceSchema ?? string.Empty;
        }
        else
        {
            var parts = table.Split('.');
            bareTableName = parts[^1];
            schemaName = parts.Length >= 2 ? parts[^2] : string.Empty;
        }

        // Without a schema, the filter matches the table name in any schema.
        var sqlServerSchemaFilter = string.IsNullOrEmpty(schemaName)
            ? string.Empty
            : $" AND TABLE_SCHEMA = '{EscapeSqlLiteral(schemaName)}'";
        // For SQL Server with a configured database, the catalog view of that database is read
        // instead of the connection's current one.
        var metadataTable = UsesDatabaseQualifiedNames(sourceCredentials.DbType, probe.SourceDatabase)
            ? $"[{probe.SourceDatabase}].INFORMATION_SCHEMA.COLUMNS"
            : "INFORMATION_SCHEMA.COLUMNS";
        // The column is inserted as is; the caller reaches this method only after
        // SafeIdentifierRegex has accepted it.
        var typeSql = $"SELECT DATA_TYPE FROM {metadataTable} " +
                      $"WHERE TABLE_NAME = '{EscapeSqlLiteral(bareTableName)}'{sqlServerSchemaFilter} " +
                      $"AND COLUMN_NAME = '{column}'";
        var typeResult = await _sourceQueryService.ExecuteQueryAsync(
            sourceCredentials, typeSql, cancellationToken);

        // A failed query or no matching row is recorded as Skipped and also returns false, so the
        // caller stops probing rather than assuming the type is fine.
        if (!typeResult.Ok || typeResult.Data is not { Count: > 0 })
        {
            checks.Add(new DoctorCheck
            {
                Label = label,
                Status = DoctorCheckStatus.Skipped,
                Detail = $"Could not verify column type for '{column}' on '{table}' — " +
                         $"partitionByDate type check skipped.",
                Section = SectionPartitionKey
            });
            return false;
        }

        // Only the first returned row is read.
        var dataType = Cell(typeResult.Data[0], "DATA_TYPE")?.ToString();
        if (!PartitionByDateColumnTypes.HasDatePart(dataType))
        {
            // When DATA_TYPE is null, the detail reports the type as "unknown".
            checks.Add(new DoctorCheck
            {
                Label = label,
                Status = DoctorCheckStatus.Fail,
                Detail = $"partitionByDate requires a date-bearing column (DATE, TIMESTAMP, " +
                         $"DATETIME), but '{column}' has type '{dataType ?? "unknown"}'.",
                Suggestion = "Change the column to a DATE or TIMESTAMP type, or remove " +
                             "partitionByDate from the config.",
                Section = SectionPartitionKey
            });
            return false;
        }
        return true;
    }

    /// <summary>
    /// Runs cardinality, NULL, and data-prune checks against the source.
    /// </summary>
    private async Task RunPartitionKeyFeasibilityAsync(
        DoctorPartitionProbe probe,
        DbCredentials? sourceCredentials,
        List<DoctorCheck> checks,
        CancellationToken cancellationToken)
    {
        // Each early exit below records exactly one check and returns before the prune-column
        // check, so a probe yields at most two checks.
        var column = probe.PartitionKey;
        var table = probe.SourceTable;
        var label = BuildProbeLabel(probe);

        // Without source credentials we cannot query. Tell the user the config
        // would partition on the suggested column if both pass live checks.
        if (sourceCredentials is null)
        {
            // A suggested column is described with where it came from; a configured one only
            // restates the configuration.
            var detail = probe.IsSuggested
                ? $"Suggested column '{column}' on '{table}' ({SuggestionOrigin(probe)}); no source connection to validate against."
                : $"Configured as '{column}' on '{table}'";
            var unvalidatedSuggestion = probe.IsSuggested
                ? $"To use this column, add `columnNamesToPartitionBy: [\"{column}\"]` to the config entry for '{table}'. Pass --source to validate feasibility."
                : null;
            checks.Add(new DoctorCheck
            {
                Label = label,
                Status = DoctorCheckStatus.Skipped,
                Detail = detail,
                Suggestion = unvalidatedSuggestion,
                Section = SectionPartitionKey
            });
            return;
        }

        // Column and table are spliced directly into the aggregate SQL below, so any character
        // outside letters, digits, underscore and dot stops the probe with a Warning.
        if (!SafeIdentifierRegex.IsMatch(column) || !SafeIdentifierRegex.IsMatch(table))
        {
            checks.Add(new DoctorCheck
            {
                Label = label,
                Status = DoctorCheckStatus.Warning,
                Detail = "Column or table name contains unsafe characters — feasibility check skipped",
                Section = SectionPartitionKey
            });
            return;
        }

        // The database name is also embedded in the table reference and catalog query, so it gets
        // its own identifier check.
        if (UsesDatabaseQualifiedNames(sourceCredentials.DbType, probe.SourceDatabase) &&
            !PruneColumnQuery.IsSafeIdentifierPart(probe.SourceDatabase))
        {
            checks.Add(new DoctorCheck
            {
                Label = label,
                Status = DoctorCheckStatus.Warning,
                Detail = "Source database name contains unsafe characters — feasibility check skipped",
                Section = SectionPartitionKey
            });
            return;
        }

        // partitionByDate feasibility: the column must be date-bearing,
        // checked against the source before the other probes.
        if (probe.RequiresDateBearingType &&
            !await CheckDateBearingTypeAsync(
                column, probe, sourceCredentials, label, checks, cancellationToken))
        {
            return;
        }

        // Single query that returns total / null_count / cardinality in one round trip.
        var sql =
            $"SELECT COUNT(*) AS total, " +
            $"COUNT(CASE WHEN {column} IS NULL THEN 1 END) AS null_count, " +
            $"COUNT(DISTINCT {column}) AS cardinality " +
            $"FROM {BuildProbeTableReference(probe, sourceCredentials.DbType)}";

        var result = await _sourceQueryService.ExecuteQueryAsync(sourceCredentials, sql, cancellationToken);
        // A failed query or an empty result set becomes one Skipped check carrying the error
        // message.
        if (!result.Ok || result.Data is not { Count: > 0 })
        {
            checks.Add(new DoctorCheck
            {
                Label = label,
                Status = DoctorCheckStatus.Skipped,
                Detail = "Could not query '" + table + "': " + (result.Error?.Message ?? "empty result"),
                Section = SectionPartitionKey
            });
            return;
        }

        var row = result.Data[0];
        // A missing cell counts as 0. Invariant culture conversion accepts whatever numeric type
        // the provider returns.
        var total = Convert.ToInt64(Cell(row, "total") ?? 0L, System.Globalization.CultureInfo.InvariantCulture);
        var nullCount = Convert.ToInt64(Cell(row, "null_count") ?? 0L, System.Globalization.CultureInfo.InvariantCulture);
        var cardinalityRaw = Cell(row, "cardinality");
        // A null cardinality means it could not be measured; it stays null and the cardinality
        // check then counts as Pass.
        long? cardinality = cardinalityRaw is null
            ? null
            : Convert.ToInt64(cardinalityRaw, System.Globalization.CultureInfo.InvariantCulture);

        // For example, 999 rows gives a Skipped check with the row count, and 0 rows gives
        // "appears empty".
        if (total < MinRowsForPartitionFeasibility)
        {
            checks.Add(new DoctorCheck
            {
                Label = label,
                Status = DoctorCheckStatus.Skipped,
                Detail = total == 0
                    ? $"Table '{table}' appears empty"
                    : $"Table '{table}' has {total:N0} rows (< {MinRowsForPartitionFeasibility:N0}); partition key feasibility not evaluated",
                Section = SectionPartitionKey
            });
            return;
        }
        // Any NULL at all fails the key, since every NULL row would fall into the same slice.
        var nullStatus = nullCount > 0 ? DoctorCheckStatus.Fail : DoctorCheckStatus.Pass;
        var nullDetail = nullStatus == DoctorCheckStatus.Fail
            ? $"Found {nullCount:N0} NULL value(s) on '{column}'. Partition keys must not contain NULLs — " +
              $"every NULL row would land in the same slice. Choose a non-nullable column."
            : null;

        // --- Cardinality check ---
        var cardinalityStatus = DoctorCheckStatus.Pass;
        string? cardinalityDetail = null;
        if (cardinality is { } card)
        {
            // Three bands: 150 distinct values is below 200 and fails, 500 is below 1000 and
            // warns, and 1000 or more passes.
            cardinalityStatus = card < CardinalityFailThreshold
                ? DoctorCheckStatus.Fail
                : card < MinRowsForPartitionFeasibility
                    ? DoctorCheckStatus.Warning
                    : DoctorCheckStatus.Pass;
            cardinalityDetail = cardinalityStatus switch
            {
                DoctorCheckStatus.Warning =>
                    $"Cardinality of {card:N0} on '{column}' is below the recommended {CardinalityWarnThreshold:N0}. " +
                    $"Migration will still partition but slices may be unbalanced; a higher-cardinality column would improve parallelism.",
                DoctorCheckStatus.Fail =>
                    $"Cardinality of {card:N0} on '{column}' is below the minimum {CardinalityFailThreshold:N0} " +
                    $"required to partition '{table}' — slices would be too few and unbalanced. Choose a higher-cardinality column.",
                _ => null
            };
        }
        else
        {
            // Unmeasured cardinality is only logged; the status stays Pass.
            _logger.LogWarning("Doctor: could not measure cardinality of {Column} on {Table}", column, table);
        }

        // The worse of the two results wins, for example a NULL Pass and a cardinality Warning
        // give Warning.
        var finalStatus = WorseStatus(nullStatus, cardinalityStatus);
        // For example, 20 NULLs in 2,000 rows gives density 0.01, shown as 1% by the P0 format.
        var density = total > 0 ? (double)nullCount / total : 0.0;
        var detailsCore = total > 0
            ? cardinality is { } c2
                ? $"{nullCount:N0} / {total:N0} rows null ({density:P0}); {c2:N0} distinct values"
                : $"{nullCount:N0} / {total:N0} rows null ({density:P0}); cardinality unavailable"
            : $"Table '{table}' appears empty";

        // Suggested columns get a hint on how to adopt them, unless NULLs
        // already fail the check.
        var suggestion = probe.IsSuggested && nullStatus != DoctorCheckStatus.Fail
            ? $"Column '{column}' was {SuggestionOrigin(probe)}. " +
              $"To use it, add `columnNamesToPartitionBy: [\"{column}\"]` to the config entry for '{table}'."
            : null;

        // Non-null messages are joined with single spaces in the fixed order NULL, cardinality,
        // adoption. An empty result becomes a null Suggestion.
        var composedSuggestion = new[] { nullDetail, cardinalityDetail, suggestion }
            .Where(s => s is not null);
        var joinedSuggestion = string.Join(" ", composedSuggestion);
        checks.Add(new DoctorCheck
        {
            Label = label,
            Status = finalStatus,
            Detail = detailsCore,
            Suggestion = joinedSuggestion.Length > 0 ? joinedSuggestion : null,
            Section = SectionPartitionKey
        });

        // Data-level prune check (advisory): if the source exposes a physical
        // column it can skip rows on, compare it against the configured
        // first partition column.
        await AppendPruneColumnCheckAsync(probe, sourceCredentials, checks, cancellationToken);
    }

    /// <summary>
    /// Reads the physical key columns of a source table from its engine's
    /// catalog. Returns empty key columns when the engine has no mapping,
    /// the lookup fails, or no row is found.
    /// </summary>
    public async Task<PhysicalKeyColumns> ReadPhysicalKeyColumnsAsync(
        DbCredentials sourceCredentials,
        string sourceTable,
        CancellationToken cancellationToken)
    {
        // Public, so it can also be called outside RunAsync; null credentials throw immediately.
        ArgumentNullException.ThrowIfNull(sourceCredentials);

        // Serverless Synapse pools are answered without any query, with empty key columns.
        if (sourceCredentials is BaseAzureSynapseCredentials synapseCredentials &&
            synapseCredentials.PoolType == AzureSynapsePoolType.Serverless)
        {
            // Serverless Synapse has no prune-column lookup.
            _logger.LogDebug("Doctor: skipping prune-column lookup for serverless Synapse table {Table}", sourceTable);
            return new PhysicalKeyColumns(null, null, false);
        }

        // Needs both a catalog reader and a lookup query for the engine; if either is missing, the
        // engine is treated as having no physical key mapping.
        var catalog = PhysicalKeyCatalog.For(sourceCredentials.DbType);
        var sql = PruneColumnQuery.Build(sourceCredentials.DbType, sourceTable);
        if (catalog is null || sql is null)
        {
            return new PhysicalKeyColumns(null, null, false);
        }

        var query = await _sourceQueryService.ExecuteQueryAsync(
            sourceCredentials, sql, cancellationToken);
        // A failed lookup is logged as a warning but is not treated as an error; callers only see
        // empty key columns.
        if (query is null || !query.Ok)
        {
            _logger.LogWarning("Doctor: prune-column lookup failed for {Table}: {Reason}",
                sourceTable, query?.Error?.Message ?? "query failed");
            return new PhysicalKeyColumns(null, null, false);
        }

        if (query.Data is not { Count: > 0 })
        {
            _logger.LogDebug("Doctor: no physical order column for {Table}", sourceTable);
            return new PhysicalKeyColumns(null, null, false);
        }

        // Only the first row is interpreted, by the engine-specific catalog.
        return catalog.Read(query.Data[0]);
    }

    private async Task AppendPruneColumnCheckAsync(
        DoctorPartitionProbe probe,
        DbCredentials sourceCredentials,
        List<DoctorCheck> checks,
        CancellationToken cancellationToken)
    {
        // Starts from the values the probe carries; they are replaced only when the probe says
        // they were not resolved.
        var pruneColumn = probe.PruneColumn;
        var requiresPartitionFilter = probe.RequiresPartitionFilter;
        // Unresolved probes trigger a catalog lookup using the prefixed name from
        // BuildPruneLookupTableName.
        if (!probe.PruneColumnResolved)
        {
            // Look up the physical key columns when the probe does not carry them.
            var physicalKeys = await ReadPhysicalKeyColumnsAsync(
                sourceCredentials,
                BuildPruneLookupTableName(
                    probe.SourceTable,
                    probe.SourceDatabase,
                    sourceCredentials.DbType,
                    probe.SourceSchema,
                    probe.SourceName),
                cancellationToken);
            pruneColumn = physicalKeys.PruneColumn;
            requiresPartitionFilter = physicalKeys.RequiresPartitionFilter;
        }
        // No check is added when the source has no prune column or when the partition key already
        // is that column according to PruneColumnQuery.SameColumn.
        if (pruneColumn is null ||
            PruneColumnQuery.SameColumn(probe.PartitionKey, pruneColumn))
        {
            return;
        }
        // BigQuery's ingestion-time pseudo-column is matched case-insensitively, because it needs
        // different advice from an ordinary column.
        var ingestionTimePseudoColumn = string.Equals(
            pruneColumn,
            "_PARTITIONTIME",
            StringComparison.OrdinalIgnoreCase);
        // The detail separates tables whose queries are rejected without a partition filter from
        // tables that can still be read but cannot skip rows.
        var detail = requiresPartitionFilter
            ? $"'{probe.SourceTable}' requires a partition filter " +
              $"(require_partition_filter=true) and is physically ordered by " +
              $"'{pruneColumn}', but columnNamesToPartitionBy starts with " +
              $"'{probe.PartitionKey}'. Extraction queries that omit a partition " +
              "filter will be rejected."
            : $"'{probe.SourceTable}' is physically ordered by '{pruneColumn}', " +
              $"but columnNamesToPartitionBy starts with '{probe.PartitionKey}'. " +
              $"Each partition reads rows the engine cannot skip.";
        const string sourceOnlyIngestionTimePseudoColumn = "_PARTITIONTIME";
        // A real prune column is advised as the first partition column; the pseudo-column case
        // instead pairs it with a high-cardinality column and restricts the sync mode.
        var suggestion = ingestionTimePseudoColumn
            ? $"Put [\"{sourceOnlyIngestionTimePseudoColumn}\", \"<high-cardinality column>\"] in columnNamesToPartitionBy for " +
              $"'{probe.SourceTable}' and use sync `none` ({sourceOnlyIngestionTimePseudoColumn} is source-only: no checksum, " +
              "full-replace, or trackDeletions), then start a new workflow."
            : $"Put '{pruneColumn}' first in columnNamesToPartitionBy for " +
              $"'{probe.SourceTable}', then start a new workflow. Adding workers does not " +
              "fix a predicate the source cannot prune.";
        // Tables that require a partition filter Fail, because their extraction queries would be
        // rejected; otherwise the mismatch is a Warning.
        checks.Add(new DoctorCheck
        {
            Label = LabelPartitionPrune + ": " + probe.SourceTable,
            Status = requiresPartitionFilter
                ? DoctorCheckStatus.Fail
                : DoctorCheckStatus.Warning,
            Detail = detail,
            Suggestion = suggestion,
            Section = SectionPartitionKey
        });
    }

    /// <summary>
    /// Precedence is fixed: any probe prune column wins, then a distribution column equal to the
    /// key (case-insensitive), and otherwise the primary-key wording is used.
    /// </summary>
    private static string SuggestionOrigin(DoctorPartitionProbe probe)
    {
        if (!string.IsNullOrWhiteSpace(probe.PruneColumn))
        {
            return "taken from the column the source can skip rows on";
        }

        if (!string.IsNullOrWhiteSpace(probe.DistributionColumn) &&
            string.Equals(probe.PartitionKey, probe.DistributionColumn, StringComparison.OrdinalIgnoreCase))
        {
            return "taken from the table's distribution key or primary index";
        }

        return "derived from the table's primary key";
    }

    /// <summary>
    /// Delegates to DoctorResultRow.Cell so that every column lookup in this class goes through the
    /// same helper.
    /// </summary>
    private static object? Cell(IReadOnlyDictionary<string, object?> row, string key)
    {
        return DoctorResultRow.Cell(row, key);
    }

    /// <summary>
    /// Ranks Fail above Warning above Pass, with any other status at 0. On a tie the first argument
    /// is returned.
    /// </summary>
    private static DoctorCheckStatus WorseStatus(DoctorCheckStatus a, DoctorCheckStatus b)
    {
        static int Rank(DoctorCheckStatus s) => s switch
        {
            DoctorCheckStatus.Fail => 3,
            DoctorCheckStatus.Warning => 2,
            DoctorCheckStatus.Pass => 1,
            _ => 0
        };
        return Rank(a) >= Rank(b) ? a : b;
    }

    /// <summary>
    /// Public, and also called from RunAsync after the context has been adjusted for SPCS and host
    /// reachability.
    /// </summary>
    public Task<IReadOnlyList<DoctorCheck>> RunSourcePrerequisitesAsync(
        SourcePrerequisiteContext context,
        CancellationToken cancellationToken)
    {
        ArgumentNullException.ThrowIfNull(context);
        return _prerequisites.RunAsync(context, cancellationToken);
    }

    /// <summary>
    /// Thin static facades, so callers can ask these questions without creating the service.
    /// </summary>
    public static bool RequestsTeradataHashMd5(SourcePrerequisiteContext context) =>
        TeradataHashMd5PrerequisiteCheck.AppliesTo(context);

    public static bool RequestsUnload(string configContent) =>
        WorkflowPrerequisiteFacts.RequestsUnload(configContent);

    public static string? CloudExtractionStrategy(string? configContent) =>
        WorkflowPrerequisiteFacts.CloudExtractionStrategy(configContent);

    /// <summary>
    /// Worked example: 15.6 GB RAM and 12 cores gives min(7.8, 12) = 7.8, under the cap of 8,
    /// truncated to 7. With 1.5 GB and 4 cores, 0.75 truncates to 0 and the floor of 1 applies.
    /// </summary>
    private static DoctorRecommendations ComputeRecommendations(DoctorSystemInfo systemInfo)
    {
        // Suggest: min(ram_gb / 2, cpu_cores), capped at 8, with a floor of 1
        var suggestedThreads = (int)Math.Min(
            Math.Min(systemInfo.RamGb / 2.0, systemInfo.CpuCores),
            MaxSuggestedThreads);
        suggestedThreads = Math.Max(suggestedThreads, 1);

        // The advice line also adjusts "core" versus "cores" to the measured count.
        var advice = new List<string>
        {
            $"Suggested max_threads: {suggestedThreads} " +
            $"(based on {systemInfo.RamGb:F1} GB RAM, {systemInfo.CpuCores} core" +
            $"{(systemInfo.CpuCores == 1 ? "" : "s")} — " +
            $"max_threads controls the degree of parallelism during extraction; " +
            $"higher values speed up large tables but increase memory pressure)"
        };

        return new DoctorRecommendations
        {
            SuggestedMaxThreads = suggestedThreads,
            Advice = advice
        };
    }
}
