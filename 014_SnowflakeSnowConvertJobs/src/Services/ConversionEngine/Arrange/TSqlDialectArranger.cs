/*
 * Splits SQL Server and Azure Synapse source trees in process by calling a T-SQL arranger on a
 * background thread. Before the split it clears the output folder, then logs the outcome counts
 * and returns a success result with diagnostic details. Cancellation propagates as an exception.
 * Any other exception becomes an ArrangeFailed result with code ADD0035.
 */
using System;
using System.Collections.Generic;
using System.Text.Json;
using System.Threading;
using System.Threading.Tasks;
using Microsoft.Extensions.Logging;
using System.IO.Abstractions;
using Snowflake.SnowConvert.Arrange;
using Snowflake.SnowConvert.Databases.Abstractions;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.ConversionEngine.Arrange;

/// <summary>
/// Arranges T-SQL Code in process, splitting the input tree into one file per definition.
/// </summary>
public sealed class TSqlDialectArranger : IDialectArranger
{
    private readonly ITSqlCodeArranger _arranger;
    private readonly IFileSystem _fileSystem;
    private readonly ILogger<TSqlDialectArranger> _logger;

    public TSqlDialectArranger(
        ITSqlCodeArranger arranger,
        IFileSystem fileSystem,
        ILogger<TSqlDialectArranger> logger)
    {
        _arranger = arranger;
        _fileSystem = fileSystem;
        _logger = logger;
    }

    /// <inheritdoc />
    public bool Supports(SourceDialect dialect) =>
        dialect == SourceDialect.SqlServer || dialect == SourceDialect.AzureSynapse;

    /// <inheritdoc />
    public async Task<CodeSplitExecutionResult> ArrangeAsync(DialectArrangeRequest request, CancellationToken cancellationToken)
    {
        // An unsupported dialect yields a failure result rather than an exception.
        if (!Supports(request.Dialect))
        {
            return new CodeSplitExecutionResult(
                CodeSplitExecutionStage.ArrangeFailed,
                Result.Failure("ADD0035", $"{request.Dialect} is not split in process.").Error);
        }

        // Azure Synapse picks its own flavor, and every other supported dialect uses the SQL
        // Server flavor. Default-database assignment is always on.
        var options = new TSqlArrangeOptions
        {
            Flavor = request.Dialect == SourceDialect.AzureSynapse
                ? TSqlFlavor.AzureSynapse
                : TSqlFlavor.SqlServer,
            AssignDefaultDatabase = true,
        };

        try
        {
            // The existing output folder is deleted recursively, so files from an earlier split
            // cannot remain beside the new ones.
            if (_fileSystem.Directory.Exists(request.OutputPath))
            {
                _fileSystem.Directory.Delete(request.OutputPath, true);
            }

            // The synchronous arranger runs on the thread pool. The token goes to Task.Run so a
            // run can be cancelled before it starts, and also to the arranger itself.
            var outcome = await Task.Run(() =>
                _arranger.Arrange(request.InputPath, request.OutputPath, options, cancellationToken),
                cancellationToken);

            LogOutcome(outcome);

            return new CodeSplitExecutionResult(
                CodeSplitExecutionStage.Succeeded,
                null,
                BuildDetails(outcome));
        }
        catch (OperationCanceledException)
        {
            throw;
        }
        catch (Exception exception)
        {
            _logger.LogError(exception, "The SQL split of {InputPath} failed", request.InputPath);
            return new CodeSplitExecutionResult(
                CodeSplitExecutionStage.ArrangeFailed,
                Result.Failure("ADD0035", exception.Message).Error);
        }
    }

    /// <summary>
    /// Reports how many definitions the split places without a database of their own, and the
    /// default database they fall back to. Nothing is reported when there are none.
    /// The count travels internally so that a client can be diagnosed without its sources.
    /// The paths are not reported: they are names of customer objects.
    /// </summary>
    private static Dictionary<string, string> BuildDetails(TSqlArrangeOutcome outcome)
    {
        var details = new Dictionary<string, string>();

        if (outcome.DatabaseLessObjectCount == 0)
        {
            return details;
        }

        // Values in the details map are strings, so the count is serialized as JSON. For example,
        // 3 becomes "3".
        details["EngineSqlServerArrangeDatabaseLessObjectsCount"] =
            JsonSerializer.Serialize(outcome.DatabaseLessObjectCount);
        details["EngineSqlServerArrangeDatabaseLessObjectsDefaultDatabase"] =
            "defaultdb";
        // The per-database counts are stored as a single JSON string.
        details["EngineSqlServerArrangeDatabaseLessObjectsByDatabase"] =
            JsonSerializer.Serialize(outcome.DatabaseLessObjectCounts);
        return details;
    }

    private void LogOutcome(TSqlArrangeOutcome outcome) =>
        _logger.LogInformation(
            "SQL split: {ObjectCount} object(s) from {FileCount} file(s), {ScriptCount} script file(s), {ErrorCount} file(s) with errors, {ProblematicCount} set aside",
            outcome.ObjectCount, outcome.InputFileCount, outcome.ScriptFileCount,
            outcome.FileErrors.Count, outcome.ProblematicFiles.Count);
}
