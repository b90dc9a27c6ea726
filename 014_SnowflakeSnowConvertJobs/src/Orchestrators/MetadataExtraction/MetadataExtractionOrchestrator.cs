/*
 * Runs a metadata extraction job. It loads a connection string from the credentials manager, may
 * rewrite the database in that string, and builds source database operations. It then lists
 * metadata for each requested object type that the source supports, one type after another. Each
 * type's objects are appended to one shared result, along with a success or error entry for that
 * type, so a failing type does not stop the rest. After each type it reports progress by cloning
 * the previous job state, adding the extracted count to the matching counter and recomputing the
 * percentage.
 */
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.MetadataExtraction.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.MetadataExtraction;

/// <summary>
///     Orchestrator for metadata extraction jobs in the Jobs Library.
/// </summary>
/// <remarks>
///     This orchestrator provides methods to start, stop, and retrieve
///     status and results for jobs that extract database metadata.
/// </remarks>
public class MetadataExtractionOrchestrator
    : JobOrchestratorBase<
        MetadataExtractionOptions,
        MetadataExtractionResult,
        MetadataExtractionStateData>,
    IMetadataExtractionOrchestrator
{
    /// <summary>
    /// StartJobAsync uses this factory to build source operations from the job's database type and
    /// its final connection string.
    /// </summary>
    private readonly IDatabaseOperationsFactory dbOperationsFactory;

    public MetadataExtractionOrchestrator(
        IJobManager<MetadataExtractionResult, MetadataExtractionStateData> jobManager,
        IDatabaseOperationsFactory dbOperationsFactory,
        ICredentialsManager credentialsManager,
        ITelemetryService telemetryService) : base(jobManager, credentialsManager, telemetryService)
    {
        this.dbOperationsFactory = dbOperationsFactory;
    }

    /// <summary>
    ///     Gets the job type identifier.
    /// </summary>
    public override string JobType => "Metadata Extraction";

    protected override void OnInitializeTelemetryServiceTags(string migrationProjectId,
        JobContext<MetadataExtractionStateData> jobContext, MetadataExtractionOptions options)
    {
        // Adds the database type, as the enum member's name, to the telemetry service's common
        // tags.
        TelemetryService.CommonTags["databaseType"] = options.DatabaseType.ToString();
    }

    protected override object GetTelemetryJobInitialStatePayload(
        JobContext<MetadataExtractionStateData> jobContext)
    {
        // No job-specific data is sent when the job starts; the payload is an empty anonymous
        // object.
        return new { };
    }

    protected override object GetTelemetryJobCompletedStatePayload(
        MetadataExtractionResult result)
    {
        // The completed payload carries timing, unit and error counts, the status as text and the
        // per-type entries, but not the extracted objects held in Results.
        return new
        {
            result.StartTime,
            result.EndTime,
            result.Units,
            result.Errors,
            result.ExecutionTimeInMilliseconds,
            Status = result.Status.ToString(),
            result.ObjectTypeExtractionResults
        };
    }

    protected override async Task<MetadataExtractionResult> StartJobAsync(
        MetadataExtractionOptions options,
        JobContext<MetadataExtractionStateData> jobContext)
    {
        // Credentials are looked up by their id paired with the database type.
        string connectionString =
            await CredentialsManager.LoadConnectionStringAsync(new QualifiedCredentialsId { Id = options.CredentialsId, DbType = options.DatabaseType });

        // Apply database override to connection string if specified
        if (!string.IsNullOrEmpty(options.DatabaseOverride))
        {
            // If RewriteDatabase returns null, the original connection string is kept and used as
            // is.
            connectionString = DatabaseCatalogConnectionString.RewriteDatabase(
                connectionString,
                options.DatabaseOverride,
                options.DatabaseType) ?? connectionString;
        }

        // The job's cancellation token is passed to the factory together with the type and
        // connection string.
        ISourceDatabaseOperations dbOperations =
            dbOperationsFactory.CreateSourceOperations(options.DatabaseType, connectionString, jobContext.CancellationToken);

        return await ExtractMetadata(options, dbOperations, jobContext);
    }

    /// <summary>
    ///     Extracts metadata from the database based on the specified object types.
    /// </summary>
    /// <param name="options">The options containing database configuration.</param>
    /// <param name="dbOperations">The database operations interface.</param>
    /// <param name="jobContext">The job context for reporting progress.</param>
    /// <returns>A <see cref="MetadataExtractionResult" /> containing all extracted metadata.</returns>
    private async Task<MetadataExtractionResult> ExtractMetadata(
        MetadataExtractionOptions options,
        ISourceDatabaseOperations dbOperations,
        JobContext<MetadataExtractionStateData> jobContext)
    {
        // A null ObjectTypes means every enum value; the list is then narrowed to the types the
        // source supports, keeping its order. For example, a request for Table and Macro against a
        // source that supports only Table leaves [Table], so Units is 1. An empty array leaves no
        // types, so the job finishes at once with no progress reports.
        TopLevelObjectType[] objectTypes =
            options.ObjectTypes ?? Enum.GetValues<TopLevelObjectType>();
        IReadOnlySet<TopLevelObjectType> supportedTypes = dbOperations.Metadata.SupportedObjectTypes;
        objectTypes = objectTypes.Where(ot => supportedTypes.Contains(ot)).ToArray();

        // Units counts object types, not objects, and Errors counts failed types.
        var result = new MetadataExtractionResult
        {
            Results = [],
            StartTime = DateTime.UtcNow,
            Status = JobStatus.InProgress,
            Units = objectTypes.Length,
            Errors = 0
        };

        // The count advances on success and on failure alike, so the last type's report reaches
        // 100 percent.
        int processedObjectTypes = 0;

        foreach (TopLevelObjectType objectType in objectTypes)
        {
            try
            {
                int extractedObjectsCount = await ProcessSingleObjectType(
                    objectType, options, dbOperations, result, jobContext);

                processedObjectTypes++;
                SendProgressUpdate(
                    jobContext, objectType, processedObjectTypes, objectTypes.Length, extractedObjectsCount);
            }
            catch (Exception)
            {
                // This catch handles exceptions raised after ProcessSingleObjectType returns, such
                // as from the progress report; it counts an error and reports zero objects for the
                // type.
                result.Errors++;
                processedObjectTypes++;
                SendProgressUpdate(
                    jobContext, objectType, processedObjectTypes, objectTypes.Length, 0);
            }
        }

        result.EndTime = DateTime.UtcNow;
        result.Status = JobStatus.Finished;
        // The elapsed time is truncated to whole milliseconds; a run of 1.5 seconds gives 1500.
        result.ExecutionTimeInMilliseconds = (int)result.EndTime.Subtract(result.StartTime).TotalMilliseconds;

        return result;
    }

    /// <summary>
    /// Returns the number of objects listed for one type, or 0 on failure. In either case it adds
    /// exactly one per-type entry to the result, and it increments Errors itself.
    /// </summary>
    private static async Task<int> ProcessSingleObjectType(
        TopLevelObjectType objectType,
        MetadataExtractionOptions options,
        ISourceDatabaseOperations dbOperations,
        MetadataExtractionResult result,
        JobContext<MetadataExtractionStateData> jobContext)
    {
        try
        {
            IEnumerable<ObjectMetadataDto> objectTypeResults =
                await ExtractObjectMetadataAsync(objectType, dbOperations, options);

            // Count() walks the sequence and AddRange walks it again. If the first walk throws,
            // the catch runs before any objects are appended.
            int extractedCount = objectTypeResults.Count();
            HandleObjectTypeSuccess(objectType, extractedCount, result);
            result.Results.AddRange(objectTypeResults);

            return extractedCount;
        }
        catch (Exception ex)
        {
            result.Errors++;
            HandleObjectTypeError(objectType, ex.Message, result);

            return 0;
        }
    }

    /// <summary>
    /// Records a successful type with its count and a null error message.
    /// </summary>
    private static void HandleObjectTypeSuccess(
        TopLevelObjectType objectType, int extractedCount, MetadataExtractionResult result)
    {
        var objectResult = new ObjectTypeExtractionResult
        {
            ObjectType = objectType,
            Extracted = true,
            ExtractedCount = extractedCount,
            ErrorMessage = null
        };
        result.ObjectTypeExtractionResults.Add(objectResult);
    }

    /// <summary>
    /// Records a failed type with a zero count and the exception's message.
    /// </summary>
    private static void HandleObjectTypeError(
        TopLevelObjectType objectType, string errorMessage, MetadataExtractionResult result)
    {
        var objectResult = new ObjectTypeExtractionResult
        {
            ObjectType = objectType,
            Extracted = false,
            ExtractedCount = 0,
            ErrorMessage = errorMessage
        };
        result.ObjectTypeExtractionResults.Add(objectResult);
    }

    private static Task<IEnumerable<ObjectMetadataDto>> ExtractObjectMetadataAsync(
        TopLevelObjectType objectType,
        ISourceDatabaseOperations dbOperations,
        MetadataExtractionOptions options)
    {
        // Databases and schemas are scoped by the database filters rather than by the
        // container filter, so they are still listed when the container filter matches nothing.
        ObjectContainerFilter containerFilter = ResolveObjectContainerFilter(options);
        // For every type except databases and schemas, a filter that matches nothing returns an
        // empty completed task without querying the source. That type is then recorded as a
        // success with a count of 0.
        if (containerFilter.MatchNothing && objectType is not (TopLevelObjectType.Database or TopLevelObjectType.Schema))
        {
            return Task.FromResult(Enumerable.Empty<ObjectMetadataDto>());
        }

        // Names may be null when no filter was supplied. It is passed unchanged to every listing
        // call except those for databases and schemas.
        List<string>? names = containerFilter.Names;

        // An unlisted enum value throws here, synchronously. The call sits inside
        // ProcessSingleObjectType's try, so the throw is recorded as an error for that type.
        return objectType switch
        {
            TopLevelObjectType.Database =>
                // Snowflake: databases are listed using the filter criteria.
                options.DatabaseType == DbType.Snowflake
                    ? dbOperations.Metadata.GetDatabasesWithFilterAsync(options.DatabaseFilterCriteria)
                    // Other DB types: filter by database name directly.
                    : dbOperations.Metadata.GetDatabasesAsync(options.DatabaseFilters),

            TopLevelObjectType.Schema =>
                dbOperations.Metadata.GetSchemasAsync(options.DatabaseFilters),

            TopLevelObjectType.Table => dbOperations.Metadata.GetTablesAsync(names),

            TopLevelObjectType.View => dbOperations.Metadata.GetViewsAsync(names),

            TopLevelObjectType.MaterializedView => dbOperations.Metadata.GetMaterializedViewsAsync(names),

            TopLevelObjectType.Stage =>
                dbOperations.Metadata.GetStagesAsync(names, options.DatabaseFilters),

            TopLevelObjectType.Procedure =>
                dbOperations.Metadata.GetProceduresAsync(names),

            TopLevelObjectType.Function =>
                dbOperations.Metadata.GetFunctionsAsync(names),

            TopLevelObjectType.Sequence =>
                dbOperations.Metadata.GetSequencesAsync(names),

            TopLevelObjectType.TableType =>
                dbOperations.Metadata.GetTableTypesAsync(names),

            TopLevelObjectType.AliasType =>
                dbOperations.Metadata.GetAliasTypesAsync(names),

            TopLevelObjectType.Trigger =>
                dbOperations.Metadata.GetTriggersAsync(names),

            TopLevelObjectType.Macro =>
                dbOperations.Metadata.GetMacrosAsync(names),

            TopLevelObjectType.Package =>
                dbOperations.Metadata.GetPackagesAsync(names),

            TopLevelObjectType.Synonym =>
                dbOperations.Metadata.GetSynonymsAsync(names),

            TopLevelObjectType.UserType =>
                dbOperations.Metadata.GetUserTypesAsync(names),

            TopLevelObjectType.JoinIndex =>
                dbOperations.Metadata.GetJoinIndexesAsync(names),

            TopLevelObjectType.ExternalTable =>
                dbOperations.Metadata.GetExternalTablesAsync(names),

            TopLevelObjectType.ExternalDataSource =>
                dbOperations.Metadata.GetExternalDataSourcesAsync(names),

            TopLevelObjectType.FileFormat =>
                dbOperations.Metadata.GetFileFormatsAsync(names),

            _ => throw new ArgumentOutOfRangeException(nameof(objectType), objectType, null)
        };
    }

    /// <summary>
    ///     The names used to scope object listings, and whether that scoping matches nothing.
    /// </summary>
    /// <remarks>
    ///     For SQL Server, when both database and schema filters are supplied, Names holds the
    ///     schema filters that also appear in the database filters, and MatchNothing is set when
    ///     none do. Otherwise Names holds the supplied filter and MatchNothing is false, so
    ///     "no constraint" stays distinguishable from "constrained to nothing".
    /// </remarks>
    private readonly record struct ObjectContainerFilter(List<string>? Names, bool MatchNothing);

    /// <summary>
    /// Only SQL Server intersects the two filter lists. A null or empty list counts as absent. For
    /// example, database filters ["Sales","hr"] and schema filters ["HR","dbo"] give Names ["HR"]
    /// with MatchNothing false, while schema filters ["dbo"] alone give an empty list with
    /// MatchNothing true.
    /// </summary>
    private static ObjectContainerFilter ResolveObjectContainerFilter(MetadataExtractionOptions options)
    {
        if (options.DatabaseType != DbType.SqlServer)
        {
            // Other database types scope objects by the schema filters alone, which may be null.
            return new ObjectContainerFilter(options.SchemaFilters, false);
        }

        List<string>? databaseFilters = options.DatabaseFilters;
        List<string>? schemaFilters = options.SchemaFilters;

        if (databaseFilters is not { Count: > 0 })
        {
            // With no database filters, the schema filters pass through unchanged, even if null or
            // empty.
            return new ObjectContainerFilter(schemaFilters, false);
        }

        if (schemaFilters is not { Count: > 0 })
        {
            // With only database filters, those names become the container names.
            return new ObjectContainerFilter(databaseFilters, false);
        }

        var databaseFilterSet = new HashSet<string>(databaseFilters, StringComparer.OrdinalIgnoreCase);
        // Keeps the schema filters' order, casing and duplicates, and matches them to database
        // filters without regard to case.
        var intersected = schemaFilters.Where(databaseFilterSet.Contains).ToList();
        return new ObjectContainerFilter(intersected, intersected.Count == 0);
    }

    /// <summary>
    /// Hands ReportProgress a function that builds the new state from the previous one. It works on
    /// a clone of that state and returns the clone.
    /// </summary>
    private static void SendProgressUpdate(
        JobContext<MetadataExtractionStateData> jobContext,
        TopLevelObjectType objectType,
        int processedObjectTypes,
        int totalObjectTypes,
        int extractedObjectsCount)
    {
        jobContext.ReportProgress(prevState =>
        {
            JobState<MetadataExtractionStateData> newState = prevState.Clone();

            // Only seven types have counters. Other types, such as Stage or Sequence, change only
            // the percentage.
            switch (objectType)
            {
                case TopLevelObjectType.Database:
                    newState.Data.ExtractedDatabases +=
                        extractedObjectsCount;
                    break;
                case TopLevelObjectType.Schema:
                    newState.Data.ExtractedSchemas +=
                        extractedObjectsCount;
                    break;
                case TopLevelObjectType.Table:
                    newState.Data.ExtractedTables +=
                        extractedObjectsCount;
                    break;
                case TopLevelObjectType.View:
                    newState.Data.ExtractedViews +=
                        extractedObjectsCount;
                    break;
                case TopLevelObjectType.MaterializedView:
                    newState.Data
                        .ExtractedMaterializedViews +=
                        extractedObjectsCount;
                    break;
                case TopLevelObjectType.Procedure:
                    newState.Data.ExtractedProcedures +=
                        extractedObjectsCount;
                    break;
                case TopLevelObjectType.Function:
                    newState.Data.ExtractedFunctions +=
                        extractedObjectsCount;
                    break;
            }

            // The percentage uses Math.Round's default rounding to even. Three of seven types
            // gives 42.857, which becomes 43, and one of eight gives 12.5, which becomes 12. A
            // total of zero yields 0 rather than a division by zero.
            newState.Percentage = totalObjectTypes > 0
                ? (int)Math.Round(processedObjectTypes * 100.0 /
                                  totalObjectTypes)
                : 0;

            return newState;
        });
    }


    /// <summary>
    ///     Creates the initial state for a metadata extraction job.
    /// </summary>
    /// <param name="options">The options for the job.</param>
    /// <returns>The initial state data for the job.</returns>
    public override MetadataExtractionStateData
        CreateInitialState(MetadataExtractionOptions options)
    {
        // Every counter starts at zero. The properties are required, so each must be set here.
        return new()
        {
            ExtractedDatabases = 0,
            ExtractedSchemas = 0,
            ExtractedTables = 0,
            ExtractedViews = 0,
            ExtractedMaterializedViews = 0,
            ExtractedProcedures = 0,
            ExtractedFunctions = 0
        };
    }
}
