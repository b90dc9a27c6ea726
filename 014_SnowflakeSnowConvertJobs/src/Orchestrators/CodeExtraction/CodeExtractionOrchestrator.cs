/*
 * Runs a code-extraction job: it loads a connection string from stored credentials, can point it
 * at another database, builds source-database operations, then fetches each selected object's
 * definition and writes it to a file under OutputPath. Selectors are handled one at a time, in
 * order. Each one adds an ObjectFileResult to the job result and a progress update to the shared
 * job state. Existing files are skipped when Overwrite is false, and per-object failures become
 * error entries. Processing stops at the first failure unless ContinueOnError is set.
 */
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Databases.Abstractions.Models;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Databases.Core.Identifiers;
using Snowflake.SnowConvert.Databases.Core.Operations;
using Snowflake.SnowConvert.Databases.Factory;
using Snowflake.SnowConvert.Jobs.Infrastructure.Abstractions;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.FileManagement;
using Miberia.Common.TelemetryMonitor.Interfaces;
using Snowflake.SnowConvert.Jobs.Services.Project;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeExtraction;

[ExcludeFromCodeCoverage]
public class CodeExtractionOrchestrator(
    IJobManager<CodeExtractionResult, CodeExtractionStateData> jobManager,
    IDatabaseOperationsFactory dbOperationsFactory,
    IObjectDefinitionFileManager fileManager,
    ICredentialsManager credentialsManager,
    ITelemetryService telemetryService,
    IProjectService projectService,
    ILogger<CodeExtractionOrchestrator>? logger = null)
    : JobOrchestratorBase<CodeExtractionOptions, CodeExtractionResult, CodeExtractionStateData>(jobManager, credentialsManager, telemetryService, logger), ICodeExtractionOrchestrator
{
    private readonly IObjectDefinitionFileManager fileManager = fileManager;
    private readonly IDatabaseOperationsFactory dbOperationsFactory = dbOperationsFactory;
    private readonly IProjectService projectService = projectService;
    /// <summary>
    /// Telemetry event name, sent only when a job has no selectors.
    /// </summary>
    private const string EmptyCodeExtraction = "EmptyCodeExtraction";

    public override string JobType => "Code Extraction";

    /// <summary>
    /// Status is sent as its enum name rather than its numeric value.
    /// </summary>
    protected override object GetTelemetryJobCompletedStatePayload(CodeExtractionResult result)
    {
        return new
        {
            StartTime = result.StartTime,
            EndTime = result.EndTime,
            Units = result.Units,
            Errors = result.Errors,
            ExecutionTimeInMilliseconds = result.ExecutionTimeInMilliseconds,
            Status = result.Status.ToString()
        };
    }

    protected override async Task<CodeExtractionResult> StartJobAsync(CodeExtractionOptions options, JobContext<CodeExtractionStateData> jobContext)
    {
        try
        {
            // Credentials are looked up by the pair of id and database type, so the same id under
            // another DbType is a different entry.
            var connectionString = await CredentialsManager.LoadConnectionStringAsync(new QualifiedCredentialsId
            {
                Id = options.CredentialsId,
                DbType = options.DatabaseType
            });

            if (!string.IsNullOrEmpty(options.DatabaseOverride))
            {
                // When the rewrite yields null, the original connection string is kept rather than
                // failing the job.
                connectionString = DatabaseCatalogConnectionString.RewriteDatabase(
                    connectionString,
                    options.DatabaseOverride,
                    options.DatabaseType) ?? connectionString;
            }

            var dbOperations = dbOperationsFactory.CreateSourceOperations(
                options.DatabaseType, 
                connectionString,
                jobContext.CancellationToken);

            // Exceptions from credential loading, connection rewriting, operations creation or a
            // missing OutputPath reach the catch below. Per-object exceptions do not, because
            // ProcessSingleObjectDefinition turns them into error results.
            var result = await ExtractObjectDefinitions(options, dbOperations, jobContext);
            return result;
        }
        catch(Exception e)
        {
            // The failure is reported to the job context before rethrowing, so the caller still
            // sees the exception.
            jobContext.ReportFailure(e.Message);
            throw;
        }
    }

    /// <summary>
    /// This orchestrator does nothing after a local job completes.
    /// </summary>
    protected override Task OnLocalJobCompletedAsync(CodeExtractionResult result, CodeExtractionOptions options, JobContext<CodeExtractionStateData> jobContext)
    {
        return Task.CompletedTask;
    }

    private async Task<CodeExtractionResult> ExtractObjectDefinitions(
        CodeExtractionOptions options,
        ISourceDatabaseOperations dbOperations,
        JobContext<CodeExtractionStateData> jobContext)
    {
        // StartTime is stamped here, so ExecutionTimeInMilliseconds covers directory preparation
        // and every selector.
        var result = InitializeExtractionResult(options.ObjectDefinitionSelectors);

        // An empty selector list finishes at once and never checks OutputPath, so an empty job
        // without an output path still succeeds.
        if (options.ObjectDefinitionSelectors.Length == 0)
        {
            FinalizeExtractionResult(result);
            TelemetryService.TrackEvent(EmptyCodeExtraction, result, jobContext.JobTags);
            return result;
        }

        // Runs before any selector, so a missing OutputPath fails the whole job instead of failing
        // each object.
        await PrepareObjectDefinitionExtraction(options);
        
        await ProcessObjectDefinitionSelectors(options, dbOperations, result.ExtractedObjectFiles, jobContext);
        // Skipped entries are not errors. Only entries that neither succeeded nor were skipped
        // count here.
        result.Errors = result.ExtractedObjectFiles.Count(r => !r.Success && !r.Skipped);
        if(result.Errors > 0)
        {
            TelemetryService.TrackMetric("jobErrors", result.Errors, jobContext.JobTags);
        }
        FinalizeExtractionResult(result);
        return result;
    }

    private async Task ProcessObjectDefinitionSelectors(
        CodeExtractionOptions options,
        ISourceDatabaseOperations dbOperations,
        List<ObjectFileResult> results,
        JobContext<CodeExtractionStateData> jobContext)
    {
        foreach (var selector in options.ObjectDefinitionSelectors)
        {
            var result = await ProcessSingleObjectDefinition(selector, options, dbOperations);
            results.Add(result);

            // Breaking here means the selector that stopped the loop gets no progress update,
            // although its result is already in the list.
            if (!result.Success && !result.Skipped && !options.ContinueOnError)
            {
                break;
            }

            SendProgressUpdate(jobContext, result.Success);
        }
    }

    private async Task PrepareObjectDefinitionExtraction(CodeExtractionOptions options)
    {
        if (string.IsNullOrWhiteSpace(options.OutputPath))
        {
            throw new ArgumentException("OutputPath is required for object definition extraction");
        }

        await fileManager.EnsureDirectoryStructureAsync(options.OutputPath);
    }

    private async Task<ObjectFileResult> ProcessSingleObjectDefinition(
        ObjectSelector selector,
        CodeExtractionOptions options,
        ISourceDatabaseOperations dbOperations)
    {
        // PrepareObjectDefinitionExtraction has already rejected a null or blank path. This check
        // gives a non-nullable local and sits outside the try, so it would throw instead of
        // becoming an error entry.
        var outputPath = options.OutputPath ?? 
            throw new InvalidOperationException("OutputPath is required for object definition extraction.");

        try
        {
            // Check skip-if-exists: if file exists and Overwrite is false, skip extraction
            if (!options.Overwrite)
            {
                // The expected path depends on UseLegacyPathFormat. It must match the path
                // WriteObjectDefinitionToFileAsync would use, or the skip check misses existing
                // files.
                var existingFilePath = fileManager.GetExpectedFilePath(selector, outputPath, options.UseLegacyPathFormat);
                if (System.IO.File.Exists(existingFilePath))
                {
                    // The definition is not queried at all for a skipped object.
                    return CreateSkippedResult(selector, existingFilePath, options.DatabaseType);
                }
            }

            var definitionResult = await dbOperations.ObjectDefinitions.GetObjectDefinitionAsync(selector);

            if (!definitionResult.Success)
            {
                // A definition lookup that fails without throwing is recorded with the message
                // from the database layer.
                return CreateErrorResult(
                    selector,
                    outputPath,
                    definitionResult.ErrorMessage,
                    options.DatabaseType,
                    options.UseLegacyPathFormat);
            }

            var result = await fileManager.WriteObjectDefinitionToFileAsync(
                definitionResult,
                outputPath,
                options.DatabaseType,
                options.IncludeUseDatabasePrefix,
                options.UseLegacyPathFormat);
            
            return result;
        }
        catch (Exception e)
        {
            // Any exception from the file check, the lookup or the write is turned into an error
            // entry, so the loop can go on when ContinueOnError is set.
            return CreateErrorResult(selector, outputPath, e.Message, options.DatabaseType, options.UseLegacyPathFormat);
        }
    }

    private ObjectFileResult CreateErrorResult(
        ObjectSelector selector,
        string outputPath,
        string? errorMessage,
        DbType dbType,
        bool useLegacyPathFormat = true)
    {
        // FilePath is the path the file would have had, even though nothing was written there.
        // Selector is left unset, unlike in skipped entries.
        return new ObjectFileResult
        {
            ObjectName = SqlIdentifiers.GetFullyQualifiedName(selector, dbType),
            ObjectType = selector.ObjectType,
            FilePath = fileManager.GetExpectedFilePath(selector, outputPath, useLegacyPathFormat),
            Success = false,
            ErrorMessage = errorMessage,
        };
    }

    private static ObjectFileResult CreateSkippedResult(
        ObjectSelector selector,
        string filePath,
        DbType dbType)
    {
        // Success is false and Skipped is true, which keeps these entries out of the Errors count.
        return new ObjectFileResult
        {
            ObjectName = SqlIdentifiers.GetFullyQualifiedName(selector, dbType),
            ObjectType = selector.ObjectType,
            FilePath = filePath,
            Selector = selector,
            Success = false,
            Skipped = true,
        };
    }

    private static CodeExtractionResult InitializeExtractionResult(ObjectSelector[] selectors)
    {
        // Units is the number of requested selectors, not the number actually processed. For
        // example, with 5 selectors and a stop after the 2nd failure, Units stays 5.
        return new CodeExtractionResult
        {
            ExtractedObjectFiles = [],
            StartTime = DateTime.UtcNow,
            Units = selectors.Length,
            Errors = 0,
            Status = JobStatus.InProgress
        };
    }

    private static void FinalizeExtractionResult(CodeExtractionResult result)
    {
        result.EndTime = DateTime.UtcNow;
        result.Status = JobStatus.Finished;
        // The cast truncates fractional milliseconds, for example 1234.7 ms becomes 1234.
        result.ExecutionTimeInMilliseconds = (int)result.EndTime.Subtract(result.StartTime).TotalMilliseconds;
    }

    private static void SendProgressUpdate(
        JobContext<CodeExtractionStateData> jobContext,
        bool successfullyExtracted)
    {
        jobContext.ReportProgress(prevState =>
        {
            // The previous state is cloned and the clone is changed, so the earlier state object
            // is left untouched.
            var state = prevState.Clone();

            // Any result with Success false, including a skipped one, is counted in
            // FailedElements.
            if (successfullyExtracted)
            {
                state.Data.ExtractedElements++;
            }
            else
            {
                state.Data.FailedElements++;
            }

            var processed = state.Data.ExtractedElements + state.Data.FailedElements;
            // The guard avoids dividing by zero when no total is known.
            if (state.Data.TotalElements > 0)
            {
                // Math.Round rounds midpoints to even. For example, 1 processed of 8 gives 12.5,
                // which becomes 12, and 3 of 8 gives 37.5, which becomes 38.
                state.Percentage = (int)Math.Round(processed * 100.0 / state.Data.TotalElements);
            }
            else
            {
                state.Percentage = 0;
            }

            return state;
        });
    }

    public override CodeExtractionStateData CreateInitialState(CodeExtractionOptions options)
    {
        return new CodeExtractionStateData
        {
            ExtractedElements = 0,
            FailedElements = 0,
            TotalElements = options.ObjectDefinitionSelectors?.Length ?? 0,
        };
    }
}
