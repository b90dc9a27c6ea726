/*
 * Extracts database code to files in stages and then rebuilds the code unit registry from them.
 * PrepareExecutionAsync resolves which databases to read and the server name, and BuildOptions
 * turns the settings into job options. BuildOptions also keeps the filters and the interactive
 * state in fields that the later stages read. ExecuteWithProgressAsync handles each database in
 * turn: it fetches the catalog, narrows it to selectors, extracts the matching objects and folds
 * every outcome into one combined result. When at least one file was extracted, the raw output is
 * copied into source/ and an assessment run rebuilds the registry, which Ctrl+C or another
 * shutdown signal can abandon. HandleJobResult and PopulateCodeUnitTelemetry then read the
 * combined result and the error fields that the registry step left behind.
 */
using Microsoft.Extensions.Configuration;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.CodeUnitRegistry;
using Snowflake.SnowConvert.Cli.Console.Formatting;
using Snowflake.SnowConvert.Cli.Console.Writers;
using Snowflake.SnowConvert.Cli.Infrastructure;
using Snowflake.SnowConvert.Cli.Infrastructure.Hosting;
using Snowflake.SnowConvert.Cli.Services.Drivers;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Core.DriverLoading;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Telemetry;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.MetadataExtraction;
using Snowflake.SnowConvert.Jobs.Orchestrators.MetadataExtraction.Models;
using Snowflake.SnowConvert.Jobs.Services.CodeRegistry;
using Snowflake.SnowConvert.Jobs.Services.ConversionEngine;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Snowflake.SnowConvert.Jobs.Services.FileManagement.Models;
using Snowflake.SnowConvert.Jobs.Services.Project;
using Snowflake.SnowConvert.Jobs.Services.Project.Models;
using Snowflake.SnowConvert.Jobs.Services.Reports;
using Snowflake.SnowConvert.Results;
using Spectre.Console;

using Status = Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models.JobStatus;

namespace Snowflake.SnowConvert.Cli.Commands.Code;

/// <summary>
/// Extracts source database code to files and builds the code registry.
/// Orchestrates catalog extraction followed by code extraction and a registry update.
/// </summary>
public class CodeExtractionCommand : JobCommandBase<
    CodeExtractionOptions,
    CodeExtractionStateData,
    CodeExtractionResult,
    CodeExtractionSettings>
{
    /// <summary>
    /// Runs catalog extraction before code extraction for each database, supplying the objects that
    /// later become selectors.
    /// </summary>
    private readonly IMetadataExtractionOrchestrator metadataOrchestrator;
    private readonly IFileSystemService fileSystemService;
    private readonly ICodeWorkflowService codeWorkflowService;
    private readonly ICodeExtractionCsvReportWriter csvReportWriter;
    private readonly ICodeExtractionLogWriter logWriter;
    /// <summary>
    /// Read only by PopulateCodeUnitTelemetry to find code units updated by the registry rebuild.
    /// </summary>
    private readonly ICodeUnitRegistryProvider _registryProvider;

    /// <summary>
    /// Rebuilt after a successful registry update; its failures are only logged.
    /// </summary>
    private readonly IConversionReportsArchive _conversionReportsArchive;
    /// <summary>
    /// Stands in for a null database in summaries and message prefixes when the run is not scoped
    /// to a named database.
    /// </summary>
    private const string ConnectionDefaultDatabaseLabel = "default";
    /// <summary>
    /// Set by PrepareExecutionAsync and used by BuildOptions as the SourceId when the user gave
    /// none, so BuildOptions depends on PrepareExecutionAsync having run first.
    /// </summary>
    private string? sourceServerName;
    /// <summary>
    /// Resolved in BuildOptions and passed to the registry assessment as its SourceId; stays null
    /// when neither the settings nor the connection supply one.
    /// </summary>
    private string? resolvedSourceId;
    /// <summary>
    /// Raw --name pattern; in interactive mode it seeds the catalog selection, otherwise it narrows
    /// selectors by object name after the catalog fetch.
    /// </summary>
    private string? nameFilter;
    /// <summary>
    /// Raw --schema value, kept even when it contains wildcards, and applied as a pattern to the
    /// fetched catalog in non-interactive runs.
    /// </summary>
    private string? schemaFilter;
    /// <summary>
    /// The options built for the run, which the extraction log needs; while it is null,
    /// WriteExtractionReports writes nothing.
    /// </summary>
    private CodeExtractionOptions? currentOptions;
    /// <summary>
    /// Non-null only for interactive runs; its presence switches ExecuteWithProgressAsync and
    /// ExtractSingleDatabaseAsync from flag-based filtering to prompts.
    /// </summary>
    private InteractiveState? interactiveState;
    /// <summary>
    /// Set only by RegistryUpdateCancelled; HandleJobResult reports it in place of the generic
    /// failure, and telemetry then skips loading code units.
    /// </summary>
    private Error? registryUpdateCancelledError;
    /// <summary>
    /// Holds the full error from a failed registry rebuild so HandleJobResult can show the reason
    /// the engine gave.
    /// </summary>
    private Error? registryGenerationError;

    // Effective source extraction database list after multi-catalog parsing and fallback defaults.
    private List<string> sourceDatabases = new();

    /// <summary>
    /// Listens for the host's shutdown signals around cancellable command work.
    /// </summary>
    internal Func<CancellationToken, ShutdownSignalScope> ListenForShutdownSignals { get; set; } =
        ShutdownSignalScope.Listen;

    /// <summary>
    /// Controls how often the interactive registry update spinner refreshes its elapsed time.
    /// </summary>
    internal TimeSpan RegistryProgressRefreshInterval { get; set; } = TimeSpan.FromSeconds(1);

    /// <summary>
    /// Controls how often a redirected registry update emits a non-spinner progress heartbeat.
    /// </summary>
    internal TimeSpan NonInteractiveRegistryProgressRefreshInterval { get; set; } = TimeSpan.FromSeconds(30);

    /// <summary>
    /// Controls elapsed-time reporting for the registry update.
    /// </summary>
    internal TimeProvider TimeProvider { get; set; } = TimeProvider.System;

    /// <summary>
    /// Tells the base command to explain why Snowflake authentication is required for this command.
    /// </summary>
    protected override bool ShouldExplainSnowflakeAuthenticationRequirement => true;

    /// <summary>
    /// Turns on the progress display, which ProcessStateChanged updates through UpdateProgress.
    /// </summary>
    protected override bool ShowProgressBar => true;

    /// <summary>
    /// Extraction can run without a Snowflake connection as long as local project metadata is
    /// available.
    /// </summary>
    protected override SnowflakeConnectionRequirements SnowflakeRequirements =>
        SnowflakeConnectionRequirements.OptionalWithLocalMetadata;

    /// <summary>
    /// Dialects outside this set are reported with the code in UnsupportedLanguageError.
    /// </summary>
    protected override IReadOnlySet<SourceDialect> SupportedLanguages => DatabaseCapabilities.CodeExtractionDialects;
    protected override string UnsupportedLanguageError => "EXT0003";

    // Extraction always reads from the source database, so it needs the source credential.
    protected override bool RequiresSourceAuthentication(CodeExtractionSettings settings) => true;

    /// <summary>
    /// The driver resolver and loader cache are not kept in fields; they go to base-class
    /// properties, while the remaining services are kept for the later stages.
    /// </summary>
    public CodeExtractionCommand(
        CommandDependencies dependencies,
        ICodeExtractionOrchestrator orchestrator,
        IMetadataExtractionOrchestrator metadataOrchestrator,
        IResultWriter<CodeExtractionOptions, CodeExtractionResult> writer,
        IFileSystemService fileSystemService,
        ICodeWorkflowService codeWorkflowService,
        ICodeExtractionCsvReportWriter csvReportWriter,
        ICodeExtractionLogWriter logWriter,
        ICodeUnitRegistryProvider registryProvider,
        ISourceDriverResolver driverResolver,
        IDriverLoaderCache driverLoaderCache,
        IConversionReportsArchive conversionReportsArchive)
        : base(orchestrator, writer, dependencies)
    {
        this.metadataOrchestrator = metadataOrchestrator;
        this.fileSystemService = fileSystemService;
        this.codeWorkflowService = codeWorkflowService;
        this.csvReportWriter = csvReportWriter;
        this.logWriter = logWriter;
        _registryProvider = registryProvider;
        _conversionReportsArchive = conversionReportsArchive;
        // Assigned to base-class properties rather than fields of this class.
        DriverResolver = driverResolver;
        DriverLoaderCache = driverLoaderCache;
    }

    /// <summary>
    /// Fills sourceDatabases and sourceServerName; an empty sourceDatabases later means one
    /// unscoped pass with a null database.
    /// </summary>
    protected override async Task<Result> PrepareExecutionAsync(CodeExtractionSettings settings)
    {
        // Resolve the databases to extract and cache the connection-configured server once.
        if (!string.IsNullOrEmpty(settings.Database))
        {
            // An explicit database list is rejected when KeysFor returns null for the resolved
            // platform, and the failure names that platform.
            if (DatabaseCatalogConnectionString.KeysFor(ResolvedSourceDbType) == null)
            {
                return Result.Failure("EXT0005", ("Platform", ResolvedSourceDbType.ToString()));
            }

            // For example "SALES, hr ,sales" gives ["SALES", "hr"] because entries are trimmed and
            // duplicates are dropped ignoring case.
            sourceDatabases = ParseDatabaseList(settings.Database);
            // Input made only of commas or whitespace, such as " , ", parses to an empty list and
            // is rejected.
            if (sourceDatabases.Count == 0)
            {
                return Result.Failure("EXT0007");
            }

            // Interactive prompts handle a single database, so a list of two or more fails before
            // any extraction starts.
            if (settings.Interactive && sourceDatabases.Count > 1)
            {
                return Result.Failure("EXT0006");
            }
        }
        else
        {
            // Without --database, the database configured on the source connection is used; a
            // missing one leads to an unscoped run instead of a failure.
            string? db = await ConnectionResolver.GetDatabaseFromConnectionAsync(ResolvedSourceConnectionId, ResolvedSourceDbType);
            if (string.IsNullOrEmpty(db))
            {
                Logger.LogWarning("No database configured on the source connection. " +
                                  "Extraction will not be scoped to a specific database.");
                sourceDatabases = [];
            }
            else
            {
                sourceDatabases = new List<string>(1) { db };
            }
        }

        // The server is looked up on both branches, so BuildOptions always has a fallback SourceId
        // candidate, which may itself be null.
        string? server = await ConnectionResolver.GetServerFromConnectionAsync(
            ResolvedSourceConnectionId,
            ResolvedSourceDbType);
        sourceServerName = server;

        return Result.Success();
    }

    /// <summary>
    /// Builds the job options and records the filters for the later stages; in interactive mode the
    /// schema and object-type filtering is deferred to prompts.
    /// </summary>
    protected override Result<CodeExtractionOptions> BuildOptions(CodeExtractionSettings settings)
    {
        // Extracted files go to the project's raw source artifacts directory, which
        // RunGenerateRegistryAsync later copies into source/.
        var paths = ProjectService.GetPaths(ProjectRoot);
        string artifactsSourceRawPath = paths.ArtifactsSourceRaw;

        // Resolve SourceId: user-provided or derived from resolved connection settings
        resolvedSourceId = settings.SourceId ??
            sourceServerName;

        // Overwrite comes straight from the settings; database scope and selectors are filled in
        // later for each database.
        var jobOptions = new CodeExtractionOptions
        {
            DatabaseType = ResolvedSourceDbType,
            CredentialsId = ResolvedSourceConnectionId,
            OutputPath = artifactsSourceRawPath,
            SourceId = resolvedSourceId,
            UseLegacyPathFormat = false,
            Overwrite = settings.Overwrite
        };

        // Interactive runs keep --schema and --object-type only as defaults for the later prompts
        // and do not validate the object types here.
        if (settings.Interactive)
        {
            // Build supported types set for the interactive prompt.
            var supportedTypes = DatabaseCapabilities.GetSupportedObjectTypes(ResolvedSourceDbType);
            interactiveState = new InteractiveState(
                SchemaPreFilter: settings.Schema,
                ObjectTypePreFilter: settings.ObjectType,
                SupportedTypes: supportedTypes);
        }
        else
        {
            // Only a plain schema name is pushed into the job; a wildcard pattern such as
            // "sales_*" stays out and is applied to the fetched catalog through schemaFilter
            // instead.
            if (!string.IsNullOrEmpty(settings.Schema) &&
                !ObjectNameMatcher.HasWildcard(settings.Schema))
            {
                jobOptions.SchemaFilters = [settings.Schema];
            }
            if (!string.IsNullOrEmpty(settings.ObjectType))
            {
                // Any token that does not parse fails the command, and the failure lists every
                // invalid token joined by commas.
                if (!TopLevelObjectTypeExtensions.TryParseObjectTypes(settings.ObjectType,
                    out var parsedTypes,
                    out var invalidTokens))
                {
                    return Result<CodeExtractionOptions>.Failure(
                        "EXT0002",
                        ("ObjectType", string.Join(", ", invalidTokens)));
                }

                // A value that parses to no types leaves ObjectTypes unset, so every supported
                // type is extracted.
                if (parsedTypes.Length > 0)
                {
                    // Validate any explicit object type filter against what the platform supports.
                    var supportedTypes = DatabaseCapabilities.GetSupportedObjectTypes(ResolvedSourceDbType);
                    // For example, requesting two types where one is missing from the platform's
                    // supported set fails with that one type and the platform named.
                    var unsupported = parsedTypes.Where(t => !supportedTypes.Contains(t)).ToArray();
                    if (unsupported.Length > 0)
                    {
                        return Result<CodeExtractionOptions>.Failure(
                            "EXT0004",
                            ("ObjectType", string.Join(", ", unsupported)),
                            ("Platform", ResolvedSourceDbType.ToString()));
                    }

                    jobOptions.ObjectTypes = parsedTypes;
                }
            }
        }

        // Stored for both modes; ExtractSingleDatabaseAsync reads them after the catalog is
        // fetched.
        nameFilter = settings.Name;
        schemaFilter = settings.Schema;
        currentOptions = jobOptions;

        return Result<CodeExtractionOptions>.Success(jobOptions);
    }

    /// <summary>
    /// Runs the per-database loop, then the optional registry rebuild; a registry failure turns an
    /// otherwise successful extraction into a failed job result.
    /// </summary>
    protected override async Task<JobResult<CodeExtractionResult>> ExecuteWithProgressAsync(
        CodeExtractionOptions jobOptions)
    {
        var projectId = ProjectMetadata.ProjectId;

        if (interactiveState is not null)
        {
            // Prompts once for the whole run, before the loop, so the schema and type choices
            // apply to every database iteration.
            var preFetch = InteractiveExtractionFilter.PromptPreFetchFilters(
                Console,
                interactiveState.SchemaPreFilter,
                interactiveState.ObjectTypePreFilter,
                interactiveState.SupportedTypes);
            // A null answer means no interactive terminal is available, and the run fails as a
            // validation error.
            if (preFetch is null)
            {
                return JobResult<CodeExtractionResult>.Failure(JobErrorKind.Validation, "Interactive mode requires an interactive terminal.");
            }
            // Apply the TUI values; empty values leave all schemas / all types selected
            if (!string.IsNullOrEmpty(preFetch.Schema))
            {
                jobOptions.SchemaFilters = [preFetch.Schema];
            }
            if (preFetch.ObjectTypes.Length > 0)
            {
                jobOptions.ObjectTypes = preFetch.ObjectTypes;
            }
            Console.Spacing();
        }

        // More than one database switches on per-database summaries, "database: " message
        // prefixes, and continuing past a failed database instead of stopping.
        bool isMultiDatabaseRun = sourceDatabases.Count > 1;

        // Iterate over each requested source database (or a single iteration with
        // `null` when none is configured), accumulating per-database totals into a single result
        // so downstream reports and registry updates still operate over the combined output.
        var accumulatedResult = new CodeExtractionResult
        {
            Status = Status.Completed,
            StartTime = DateTime.UtcNow,
            EndTime = DateTime.UtcNow,
            ExtractedObjectFiles = [],
            DatabaseSummaries = isMultiDatabaseRun ? [] : null
        };

        // jobOptions is one shared object that every iteration changes, so each pass must reset
        // its database scope and selectors before extracting.
        foreach (string? database in GetDatabaseIterations())
        {
            ApplyDatabaseScope(jobOptions, database);

            string databaseLabel = database ?? ConnectionDefaultDatabaseLabel;
            // For example, database "SALES" in a multi-database run prefixes every message with
            // "SALES: ", while a single-database run adds no prefix.
            string messagePrefix = isMultiDatabaseRun ? $"{databaseLabel}: " : string.Empty;

            DatabaseExtractionOutcome outcome = await ExtractSingleDatabaseAsync(
                projectId,
                jobOptions,
                databaseLabel,
                messagePrefix);
            // DatabaseSummaries is null for single-database runs, so no summary is recorded there.
            accumulatedResult.DatabaseSummaries?.Add(outcome.Summary);

            // Result is null only for failed iterations; cancelled or empty iterations carry an
            // empty result that merges as zeros.
            if (outcome.Result is not null)
            {
                MergeExtractionResults(accumulatedResult, outcome.Result);
            }

            if (outcome.Error is not null)
            {
                // A single-database run stops at its first error and returns it as the job
                // failure, keeping its kind and details.
                if (!isMultiDatabaseRun)
                {
                    return JobResult<CodeExtractionResult>.Failure(
                        outcome.Error.Kind,
                        outcome.Error.Message,
                        outcome.Error.Details);
                }

                // In a multi-database run the error is only warned about; its summary keeps the
                // message, and that later makes HandleJobResult return exit code 1.
                Console.Warning($"{messagePrefix}{outcome.Error.Message}");
            }

            if (isMultiDatabaseRun)
            {
                Console.Spacing();
            }
        }

        accumulatedResult.EndTime = DateTime.UtcNow;

        // The registry is rebuilt only when at least one file was extracted successfully;
        // otherwise the combined result is returned as it is.
        if (!ShouldRunGenerateRegistry(accumulatedResult))
        {
            return JobResult<CodeExtractionResult>.Success(accumulatedResult);
        }

        Result generateRegistryResult = await RunGenerateRegistryAsync();
        if (!generateRegistryResult.Ok)
        {
            // Kept whole for HandleJobResult: the message alone drops the reason the engine gave.
            registryGenerationError = generateRegistryResult.Error;
            string message = generateRegistryResult.Error?.Message ?? "Registry generation failed.";
            // The job failure carries only the message, with a fallback text when the error has
            // none.
            return JobResult<CodeExtractionResult>.Failure(JobErrorKind.Validation, message);
        }

        return JobResult<CodeExtractionResult>.Success(accumulatedResult);
    }

    /// <summary>
    /// Returns the list of database iterations the command will execute against. When no
    /// database was resolved this is a single null entry: the orchestrator
    /// extracts the connection-default database.
    /// </summary>
    private IReadOnlyList<string?> GetDatabaseIterations()
    {
        // For example, ["A", "B"] yields ["A", "B"], and an empty list yields [null] so the loop
        // still runs once against the connection's default database.
        return sourceDatabases.Count > 0 ? [.. sourceDatabases.Cast<string?>()] : [null];
    }

    /// <summary>
    /// Both fields are cleared for a null or empty database so that a scope set by an earlier
    /// iteration on the shared options does not carry over.
    /// </summary>
    private static void ApplyDatabaseScope(CodeExtractionOptions jobOptions, string? database)
    {
        if (string.IsNullOrEmpty(database))
        {
            jobOptions.DatabaseOverride = null;
            jobOptions.DatabaseFilters = null;
        }
        else
        {
            jobOptions.DatabaseOverride = database;
            jobOptions.DatabaseFilters = [database];
        }
    }

    /// <summary>
    /// Returns an outcome with a null Result and an Error when a stage fails, and an empty Result
    /// without an Error when the user cancels or nothing matches.
    /// </summary>
    private async Task<DatabaseExtractionOutcome> ExtractSingleDatabaseAsync(
        string projectId,
        CodeExtractionOptions jobOptions,
        string databaseLabel,
        string messagePrefix)
    {
        JobResult<MetadataExtractionResult> metadataResult = await RunMetadataExtractionAsync(
            projectId,
            jobOptions);

        // A non-null return from HandleMetadataResult means failure; null means the catalog is
        // usable and selectors are filled.
        JobResult<CodeExtractionResult> handled = HandleMetadataResult(metadataResult, out ObjectSelector[] selectors);
        if (handled is not null)
        {
            // Falls back to a generic validation error if the failure result carries no error
            // object.
            JobError error = handled.Error ?? new JobError
            {
                Kind = JobErrorKind.Validation,
                Message = "Catalog extraction failed."
            };
            return new DatabaseExtractionOutcome(
                Result: null,
                Summary: new DatabaseExtractionSummary { Database = databaseLabel, Error = error.Message },
                Error: error);
        }

        if (interactiveState is not null)
        {
            Console.Success($"Catalog fetched: {selectors.Length} objects found");
            Console.Spacing();

            // The user picks objects from the fetched catalog, with nameFilter as the starting
            // filter.
            ObjectSelector[]? postSelected = InteractiveExtractionFilter.SelectFromCatalog(
                Console,
                selectors,
                nameFilter);

            // Cancelling the selection is not treated as an error, so in a multi-database run the
            // remaining databases still proceed.
            if (postSelected is null)
            {
                Console.Warning("Extraction cancelled by user.");
                return new DatabaseExtractionOutcome(
                    Result: CodeExtractionResult.Empty(),
                    Summary: new DatabaseExtractionSummary { Database = databaseLabel });
            }

            selectors = postSelected;
        }
        else
        {
            // The count before filtering is kept so the message can show both how many objects
            // were found and how many matched.
            int discovered = selectors.Length;
            List<string> filterLabels = [];
            if (!string.IsNullOrEmpty(schemaFilter))
            {
                // A selector with no parent schema is compared as an empty string, and the pattern
                // is also matched against the object's own name.
                selectors = selectors
                    .Where(s => ObjectNameMatcher.IsMatch(s.ParentSchema ?? string.Empty, schemaFilter)
                        || ObjectNameMatcher.IsMatch(s.ObjectName, schemaFilter))
                    .ToArray();
                filterLabels.Add($"schema='{schemaFilter}'");
            }
            if (!string.IsNullOrEmpty(nameFilter))
            {
                selectors = selectors.Where(s => ObjectNameMatcher.IsMatch(s.ObjectName, nameFilter)).ToArray();
                filterLabels.Add($"name='{nameFilter}'");
            }

            // For example, 120 objects with 8 left after --schema dbo gives "Catalog fetched: 120
            // objects found, 8 matching schema='dbo'".
            string catalogMsg = filterLabels.Count > 0
                ? $"Catalog fetched: {discovered} objects found, {selectors.Length} matching {string.Join(", ", filterLabels)}"
                : $"Catalog fetched: {selectors.Length} objects found";

            Console.Success(messagePrefix + catalogMsg);
        }

        // An empty selection ends this database with an empty result and no error, so it does not
        // count as a failure.
        if (selectors.Length == 0)
        {
            Console.Warning(messagePrefix + "No objects found matching the specified filters. Nothing to extract.");
            return new DatabaseExtractionOutcome(
                Result: CodeExtractionResult.Empty(),
                Summary: new DatabaseExtractionSummary { Database = databaseLabel });
        }

        Console.Spacing();
        Console.Separator();

        // Attach the named selectors only after every selection — interactive, post-narrowed by
        // --schema/--name, or the full catalog — so the write path below names exactly this set
        // instead of sweeping every catalog object.
        jobOptions.ObjectDefinitionSelectors = selectors;

        // The selector count is the total shown in the progress label until ProcessStateChanged
        // replaces it with the job's own counts.
        var extractionResult = await RunCodeExtractionAsync(projectId, jobOptions, selectors.Length);
        // A null, failed or data-less result is all treated as failure, and the summary still
        // records how many objects were selected.
        if (extractionResult is null || !extractionResult.Ok || extractionResult.Data is null)
        {
            JobError error = extractionResult?.Error ?? new JobError
            {
                Kind = JobErrorKind.Validation,
                Message = "Code extraction failed."
            };
            return new DatabaseExtractionOutcome(
                Result: null,
                Summary: new DatabaseExtractionSummary
                {
                    Database = databaseLabel,
                    Discovered = selectors.Length,
                    Error = error.Message
                },
                Error: error);
        }

        return new DatabaseExtractionOutcome(
            Result: extractionResult.Data,
            Summary: BuildDatabaseSummary(databaseLabel, selectors.Length, extractionResult.Data));
    }

    /// <summary>
    /// Puts each file in exactly one bucket: Success, else Skipped, else failed. For example, 10
    /// files with 7 successful, 2 skipped and 1 neither give 7, 2 and 1.
    /// </summary>
    private static DatabaseExtractionSummary BuildDatabaseSummary(
        string database,
        int discovered,
        CodeExtractionResult result)
    {
        return new DatabaseExtractionSummary
        {
            Database = database,
            Discovered = discovered,
            Extracted = result.ExtractedObjectFiles.Count(r => r.Success),
            Skipped = result.ExtractedObjectFiles.Count(r => r.Skipped),
            Failed = result.ExtractedObjectFiles.Count(r => !r.Success && !r.Skipped)
        };
    }

    /// <summary>
    /// Folds a per-database iteration's result into the running accumulator used for reports
    /// and registry generation. Object files are concatenated, unit and error counts are
    /// summed, and the start/end times widen to cover both results.
    /// </summary>
    private static void MergeExtractionResults(
        CodeExtractionResult accumulated,
        CodeExtractionResult iteration)
    {
        // Files are appended in iteration order, so reports list the databases in the order they
        // were processed.
        accumulated.ExtractedObjectFiles.AddRange(iteration.ExtractedObjectFiles);
        accumulated.Units += iteration.Units;
        accumulated.Errors += iteration.Errors;

        // The start only moves earlier and the end only moves later, so the combined window covers
        // every iteration.
        if (accumulated.StartTime == default || iteration.StartTime < accumulated.StartTime)
        {
            accumulated.StartTime = iteration.StartTime;
        }

        if (iteration.EndTime > accumulated.EndTime)
        {
            accumulated.EndTime = iteration.EndTime;
        }
    }

    /// <summary>
    /// Parses a comma-separated database list, trimming whitespace and removing duplicates
    /// case-insensitively while preserving first-occurrence order.
    /// </summary>
    private static List<string> ParseDatabaseList(string input)
    {
        List<string> result = [];
        HashSet<string> seen = new(StringComparer.OrdinalIgnoreCase);

        // For example, "a, B ,,A" splits into "a", "B" and "A" after dropping empties; "A" matches
        // "a" ignoring case, so the result is ["a", "B"].
        foreach (string entry in input.Split(',', StringSplitOptions.TrimEntries | StringSplitOptions.RemoveEmptyEntries))
        {
            if (seen.Add(entry))
            {
                result.Add(entry);
            }
        }

        return result;
    }

    /// <summary>
    /// Derives metadata options from the current code options, so it picks up the database scope
    /// already applied for this iteration.
    /// </summary>
    private async Task<JobResult<MetadataExtractionResult>> RunMetadataExtractionAsync(
        string projectId,
        CodeExtractionOptions jobOptions)
    {
        // Assigned inside the progress callback; StartAsync is awaited, so the callback has
        // finished by the time the result is returned.
        JobResult<MetadataExtractionResult>? metadataResult = null;

        var metadataOptions = MetadataExtractionOptions.FromCodeExtraction(jobOptions);
        await Console.Progress()
            .Columns(InfiniteProgressColumns)
            .StartAsync(async ctx =>
            {
                var metaTask = ctx.AddTask("Fetching catalog...");
                // Indeterminate because the number of catalog objects is not known until the fetch
                // completes.
                metaTask.IsIndeterminate = true;
                metadataResult = await RunOrchestratorAsync<
                    MetadataExtractionOptions, MetadataExtractionResult, MetadataExtractionStateData>(
                    metadataOrchestrator, projectId, metadataOptions, metaTask);
            });

        return metadataResult!;
    }

    private async Task<JobResult<CodeExtractionResult>> RunCodeExtractionAsync(
        string projectId,
        CodeExtractionOptions jobOptions,
        int totalObjects)
    {
        JobResult<CodeExtractionResult>? result = null;

        await Console.Progress()
            .Columns(IncrementalProgressColumns)
            .StartAsync(async ctx =>
            {
                // Stored in the base ProgressTask property so that ProcessStateChanged updates
                // this bar as the job reports state.
                ProgressTask = ctx.AddTask($"Extracting code (0/{totalObjects})...");
                result = await RunJobAsync(projectId, jobOptions);
            });

        return result!;
    }

    /// <summary>
    /// Returns null on success with selectors filled from the catalog, or a failure result with
    /// selectors left empty.
    /// </summary>
    private JobResult<CodeExtractionResult> HandleMetadataResult(
        JobResult<MetadataExtractionResult> metadataResult,
        out ObjectSelector[] selectors)
    {
        selectors = [];

        // Without data from the orchestrator, the error kind falls back to InternalError and the
        // message to a generic text.
        if (metadataResult is null || !metadataResult.Ok || metadataResult.Data is null)
        {
            string errorMessage = metadataResult?.Error?.Message ?? "Unknown error during catalog extraction";
            return JobResult<CodeExtractionResult>.Failure(
                kind: metadataResult?.Error?.Kind ?? JobErrorKind.InternalError,
                message: errorMessage);
        }

        // Errors for individual object types are displayed but end the run only when the catalog
        // returned no objects at all.
        var failurePhysicalResult = DisplayMetadataExtractionErrors(metadataResult.Data);
        if (failurePhysicalResult is not null)
        {
            return failurePhysicalResult;
        }

        // Each catalog entry becomes one selector.
        selectors = metadataResult.Data.Results
            .Select(ObjectSelector.FromMetadata)
            .ToArray();

        return null!;
    }

    /// <summary>
    /// For example, 30 extracted and 2 failed out of 40 gives 80% and "Extracting code (32/40)...";
    /// a total of 0 reports 0% so nothing is divided by zero.
    /// </summary>
    protected override void ProcessStateChanged(JobState<CodeExtractionStateData> state)
    {
        int processed = state.Data.ExtractedElements + state.Data.FailedElements;
        int total = state.Data.TotalElements;
        double percentage = total > 0 ? (double)processed / total * 100 : 0;
        UpdateProgress(percentage, $"Extracting code ({processed}/{total})...");

    }
    /// <summary>
    /// On success, writes the results and reports and returns exit code 1 if any file failed or any
    /// database summary has an error, otherwise 0.
    /// </summary>
    protected override int HandleJobResult(JobResult<CodeExtractionResult> result)
    {
        if (result.Ok && result.Data is not null)
        {
            var extractionLog = result.Data;
            int extracted = extractionLog.ExtractedObjectFiles.Count(r => r.Success);
            int skipped = extractionLog.ExtractedObjectFiles.Count(r => r.Skipped);
            int failed = extractionLog.ExtractedObjectFiles.Count(r => !r.Success && !r.Skipped);

            Logger.LogInformation(
                "Code extraction completed. Extracted: {Extracted}, Skipped: {Skipped}, Failed: {Failed}",
                extracted, skipped, failed);

            Writer.WriteResults(extractionLog);
            WriteExtractionReports(extractionLog);

            // Single-database runs have no summaries, so this check is false for them.
            bool hasDatabaseFailures = extractionLog.DatabaseSummaries?.Any(
                summary => !string.IsNullOrEmpty(summary.Error)) == true;

            return failed > 0 || hasDatabaseFailures ? 1 : 0;
        }

        // A cancelled registry update is checked before a failed generation, so its error is the
        // one shown when both are set.
        if ((registryUpdateCancelledError ?? registryGenerationError) is { } registryError)
        {
            // A cancelled or failed registry update reports its own error, with the reason it gave.
            DisplayAndLogError(registryError, Writer.JobTitle);
            return 1;
        }

        // Any other failure falls through to the base command's error handling.
        return base.HandleJobResult(result);
    }

    /// <summary>
    /// Writes CSV report and extraction log when extraction completes,
    /// regardless of whether registry was also generated.
    /// </summary>
    private void WriteExtractionReports(CodeExtractionResult extractionResult)
    {
        // Reports are skipped when BuildOptions never ran or there is no project root.
        if (currentOptions is null || ProjectRoot is null)
        {
            return;
        }

        var paths = ProjectService.GetPaths(ProjectRoot);

        // The CSV report goes to the reports directory and the extraction log to the logs
        // directory, both taken from the project paths.
        CommandReportHelper.WriteReports(
            "Extraction",
            paths,
            reportsDir => csvReportWriter.WriteReport(reportsDir, extractionResult),
            logsDir => logWriter.WriteLog(logsDir, extractionResult, currentOptions),
            Console,
            Logger);
    }

    /// <summary>
    /// Display/log per-object-type errors raised during metadata extraction, then escalate to a
    /// failure result if nothing was extracted successfully.
    /// Returns a failure result when nothing extracted, or null to let extraction continue.
    /// </summary>
    private JobResult<CodeExtractionResult>? DisplayMetadataExtractionErrors(MetadataExtractionResult metadataResult)
    {
        // Only types that were not extracted and have an error message are listed; a type that
        // failed without a message is not shown.
        var failedTypes = metadataResult.ObjectTypeExtractionResults
            .Where(r => !r.Extracted && !string.IsNullOrEmpty(r.ErrorMessage))
            .ToList();

        if (failedTypes.Count == 0)
        {
            return null;
        }

        var errorTable = ConsoleFormatters.CreateTable()
            .AddColumn(new TableColumn("Object Type").Centered())
            .AddColumn(new TableColumn("Error").LeftAligned());

        foreach (var failedType in failedTypes)
        {
            errorTable.AddRow(
                ConsoleFormatters.WarningColor(failedType.ObjectType.ToString()),
                ConsoleFormatters.ErrorColor(failedType.ErrorMessage!)
            );
            Logger.LogWarning(
                "Failed to extract metadata for {ObjectType}: {Error}",
                failedType.ObjectType,
                failedType.ErrorMessage);
        }

        Console.Warning("Catalog extraction completed with errors:");
        Console.Write(errorTable);
        Console.Spacing();

        // If no objects were extracted at all, treat as failure
        if (metadataResult.Results.Count == 0)
        {
            // The failure quotes the first failed type's message; the others appear only in the
            // table and the log.
            var firstError = failedTypes.First().ErrorMessage!;
            return JobResult<CodeExtractionResult>.Failure(
                JobErrorKind.Dependency,
                "Catalog extraction failed: " + firstError);
        }

        return null;
    }

    /// <summary>
    /// Success means at least one file with Success set; skipped or failed files alone do not
    /// trigger a rebuild.
    /// </summary>
    private static bool ShouldRunGenerateRegistry(CodeExtractionResult extractionResult)
    {
        return extractionResult.ExtractedObjectFiles.Any(file => file.Success);
    }

    /// <summary>
    /// Copies the raw output into source/, checks for a shutdown signal, rebuilds the registry, and
    /// on success marks the project Full and refreshes the reports archive.
    /// </summary>
    private async Task<Result> RunGenerateRegistryAsync()
    {
        SourceDialect sourceDialect = ProjectMetadata.SourceDialect;
        var projectPaths = ProjectService.GetPaths(ProjectRoot!);

        // Disposed when the method returns, which ends the signal listening for this registry
        // step.
        using var shutdown = ListenForShutdownSignals(ExecutionCancellationToken);

        Result<int> copyResult = await Console.RunWithSpinnerAsync(
            "Copying extracted code into source/...",
            () => fileSystemService.CopyDirectoryAsync(new CopyOperationParams
            {
                Source = projectPaths.ArtifactsSourceRaw,
                Destination = projectPaths.Source,
                AllowNonEmptyDestination = true
            }));
        if (!copyResult.Ok)
        {
            return Result.Failure(copyResult.Error);
        }

        int copiedFiles = copyResult.Data;
        Console.Status($"Copied {copiedFiles} extracted {(copiedFiles == 1 ? "file" : "files")} into source/");

        // A signal received during the copy stops the run before the engine starts; a null elapsed
        // time selects the log message for that case.
        if (shutdown.Token.IsCancellationRequested)
        {
            return RegistryUpdateCancelled(shutdown, engineElapsed: null);
        }

        Console.DimLine("The registry is rebuilt from every file in source/, which can take several minutes on large projects. Press Ctrl+C to cancel.");

        // The same start mark drives the spinner's elapsed time and the elapsed time logged on
        // cancellation.
        long startTimestamp = TimeProvider.GetTimestamp();
        var progress = new RegistryUpdateProgress();

        try
        {
            Result<CodeSplitExecutionResult> assessmentResult;
            try
            {
                assessmentResult = await RunRegistryAssessmentAsync(
                    new CodeAssessmentExecutionRequest(
                        SourceDialect: sourceDialect,
                        AssessmentInputPath: projectPaths.Source,
                        ProjectPaths: projectPaths,
                        SourceId: resolvedSourceId,
                        CodeConversionOnly: ProjectMetadata.IsCodeConversionOnly,
                        MidwayWorkflow: false,
                        AdditionalParameters: null,
                        Progress: progress,
                        RegistryValidationIsFatal: false),
                    progress,
                    startTimestamp,
                    shutdown.Token);
            }
            catch (OperationCanceledException) when (shutdown.Token.IsCancellationRequested)
            {
                return RegistryUpdateCancelled(shutdown, engineElapsed: TimeProvider.GetElapsedTime(startTimestamp));
            }

            if (!assessmentResult.Ok)
            {
                return Result.Failure(assessmentResult.Error);
            }

            // Changed only after a successful assessment and persisted so the project type
            // survives the run.
            ProjectMetadata.ProjectType = ProjectType.Full;
            PersistProjectType(ProjectMetadata.ProjectType, ProjectRoot);
            Console.Success("Code unit registry generated successfully.");
            RefreshConversionReportsArchive(ProjectRoot!);
            return Result.Success();
        }
        finally
        {
            // Cleans up engine output whether the assessment succeeded, failed or was cancelled;
            // the early returns before the try skip this cleanup.
            FileSystemUtils.TryCleanupEngineOutput(ProjectRoot!, Logger);
        }
    }

    /// <summary>
    /// Runs the assessment with a heartbeat spinner that surfaces how long it has been running
    /// and the progress reported by the engine.
    /// </summary>
    private Task<Result<CodeSplitExecutionResult>> RunRegistryAssessmentAsync(
        CodeAssessmentExecutionRequest request,
        RegistryUpdateProgress progress,
        long startTimestamp,
        CancellationToken cancellationToken)
    {
        // The spinner starts with a zero elapsed time, and each refresh rebuilds the text from the
        // current progress and elapsed time.
        return Console.RunWithSpinnerAsync(progress.Describe(TimeSpan.Zero), async context =>
        {
            // An interactive terminal refreshes every second by default, while redirected output
            // refreshes every 30 seconds to limit log noise.
            TimeSpan refreshInterval = Console.IsInteractiveTerminal()
                ? RegistryProgressRefreshInterval
                : NonInteractiveRegistryProgressRefreshInterval;
            Task<Result<CodeSplitExecutionResult>> pending = codeWorkflowService.RunAssessOnlyAsync(request);

            while (!pending.IsCompleted)
            {
                // Waits for either the assessment or one refresh interval; a cancelled delay also
                // finishes the wait, and the check below then throws.
                if (await Task.WhenAny(pending, Task.Delay(refreshInterval, cancellationToken)) == pending)
                {
                    break;
                }

                // Throws OperationCanceledException, which the caller catches and reports as a
                // cancellation; the pending assessment is not awaited after that.
                cancellationToken.ThrowIfCancellationRequested();
                context.UpdateSpinnerMessage(progress.Describe(TimeProvider.GetElapsedTime(startTimestamp)));
            }

            // Awaiting the completed task passes on its result, or rethrows its exception.
            return await pending;
        });
    }

    /// <summary>
    /// Records that the registry update was abandoned after a shutdown signal.
    /// Extracted code already copied into source/ stays in place.
    /// </summary>
    private Result RegistryUpdateCancelled(ShutdownSignalScope shutdown, TimeSpan? engineElapsed)
    {
        // Uses the name of the signal received, or "cancellation" when no signal was recorded.
        string signal = shutdown.ReceivedSignal?.ToString() ?? "cancellation";

        if (engineElapsed is null)
        {
            Logger.LogWarning(
                "Code unit registry update cancelled by {Signal} before the engine assessment started.",
                signal);
        }
        else
        {
            Logger.LogWarning(
                "Code unit registry update cancelled by {Signal} after {Elapsed}; " +
                "the engine assessment was abandoned.",
                signal,
                engineElapsed);
        }

        // Stored so that HandleJobResult reports it and telemetry skips the registry lookup; files
        // already copied into source/ are left in place.
        registryUpdateCancelledError = Result.CreateError("EXT0008");
        return Result.Failure(registryUpdateCancelledError);
    }

    /// <summary>
    /// Refreshes the conversion-reports archive after a successful registry update.
    /// A failure is logged but never fails the completed extraction.
    /// </summary>
    private void RefreshConversionReportsArchive(string projectRoot)
    {
        // Runs only after a successful registry rebuild; an archive failure is logged as a warning
        // and does not fail the extraction.
        Result<string> archiveResult = _conversionReportsArchive.Create(projectRoot);
        if (!archiveResult.Ok)
        {
            Logger.LogWarning(
                "Code extraction succeeded, but the conversion reports archive could not be created: {Error}",
                archiveResult.Error?.Message);
        }
    }

    /// <summary>
    /// Adds the updated registry code units and the objects that failed to extract to the
    /// telemetry payload.
    /// </summary>
    protected override void PopulateCodeUnitTelemetry(
        CodeUnitTelemetryEmitter emitter,
        JobResult<CodeExtractionResult>? result)
    {
        // After a cancelled update, the registry is not queried and an empty list is used instead.
        Result<IReadOnlyList<CodeUnit>> codeUnitsResult = registryUpdateCancelledError is null
            ? emitter.FindUpdatedCodeUnits(_registryProvider)
            : Result<IReadOnlyList<CodeUnit>>.Success([]);
        // A failure to load code units is logged, and failed objects are still reported below.
        if (!codeUnitsResult.Ok || codeUnitsResult.Data is null)
        {
            Logger.LogError(
                "Failed to load code units for extraction telemetry: {Error}",
                codeUnitsResult.Error?.Message);
        }
        else
        {
            foreach (CodeUnit codeUnit in codeUnitsResult.Data)
            {
                emitter.AddCodeUnit(
                    codeUnit,
                    CodeUnitPayloadFields.StatusCompleted,
                    codeUnit.Source?.Name ?? string.Empty,
                    codeUnit.Source?.ObjectType?.ToString() ?? string.Empty);
            }
        }

        // Objects that failed to extract are reported as unresolved.
        if (result?.Data is not null)
        {
            // Filters on Success alone, so a file without Success is reported here whether or not
            // it is marked Skipped.
            foreach (var file in result.Data.ExtractedObjectFiles.Where(f => !f.Success))
            {
                emitter.AddUnresolvedObject(
                    CodeUnitPayloadFields.StatusFailed,
                    codeUnitId: null,
                    name: file.ObjectName,
                    objectType: file.ObjectType.ToString());
            }
        }
    }

    /// <summary>
    /// Holds the --schema and --object-type values as prompt defaults, plus the object types the
    /// platform supports, for interactive runs.
    /// </summary>
    private sealed record InteractiveState(
        string? SchemaPreFilter,
        string? ObjectTypePreFilter,
        IReadOnlySet<TopLevelObjectType> SupportedTypes);

    /// <summary>
    /// A null Error means the iteration did not fail, even when Result is empty because of
    /// cancellation or no matches.
    /// </summary>
    private sealed record DatabaseExtractionOutcome(
        CodeExtractionResult? Result,
        DatabaseExtractionSummary Summary,
        JobError? Error = null);
}
