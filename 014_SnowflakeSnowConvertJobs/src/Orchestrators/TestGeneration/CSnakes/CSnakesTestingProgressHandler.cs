using System.Text.Json;
using System.Text.Json.Serialization;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common;
using Snowflake.SnowConvert.Jobs.Infrastructure.Common.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.CSnakes;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes;

/// <summary>
/// Handles progress updates from the CSnakes SCTesting runner.
/// </summary>
public class CSnakesTestingProgressHandler
{
    private readonly JobContext<TestGenerationStateData> _context;
    private readonly ILogger _logger;

    private const string CaseResultType = "case_result";
    private const string OutputType = "output";

    public CSnakesTestingProgressHandler(JobContext<TestGenerationStateData> context, ILogger logger)
    {
        _context = context;
        _logger = logger;
    }

    /// <summary>
    /// Process a progress update JSON line from the CSnakes SCTesting runner.
    /// </summary>
    /// <param name="progressJson">JSON string from stderr</param>
    public void ProcessProgress(string progressJson)
    {
        try
        {
            // Log ALL stderr output at DEBUG level (includes Python logging and program output)
            _logger.LogDebug("[Testing Orchestration Job {JobId} | CSnakes progress] {ProgressJson}", _context.JobId, progressJson);

            // A JSON literal null deserializes to null rather than throwing, so it needs the
            // separate check below. Malformed text throws JsonException instead.
            var update = JsonSerializer.Deserialize<CSnakesTestingProgressUpdate>(progressJson, CSnakesJson.ReadOptions);

            if (update == null)
            {
                _logger.LogWarning("[Testing Orchestration Job {JobId}] Received null progress update from CSnakes", _context.JobId);
                return;
            }

            // Route based on progress type
            switch (update.Type)
            {
                case CaseResultType:
                    HandleCaseResult(update);
                    break;

                case OutputType:
                    HandleOutputLine(update);
                    break;

                // Any other Type, including a missing one, counts as a processed case. An
                // unrecognized line therefore still advances ProcessedCases.
                default:
                    // Legacy format or unknown type - treat as case result
                    HandleCaseResult(update);
                    break;
            }
        }
        catch (JsonException ex)
        {
            // Only JSON errors are swallowed here. Exceptions from the handlers or ReportProgress
            // still propagate to the caller.
            _logger.LogWarning(ex, "[Testing Orchestration Job {JobId}] Failed to deserialize CSnakes progress update", _context.JobId);
            // Don't throw - continue processing other lines
        }
    }

    /// <summary>
    /// Handle a case result progress update.
    /// </summary>
    private void HandleCaseResult(CSnakesTestingProgressUpdate update)
    {
        _context.ReportProgress(prevState =>
        {
            // The update works on a clone, so the previous state passed to the callback is never
            // mutated.
            var newState = prevState.Clone();
            newState.Data.CurrentProcedure = update.Procedure;
            // This counts every case result, pass or fail, so it tracks cases seen rather than
            // cases passed.
            newState.Data.ProcessedCases++;

            // Update UI fields based on test status
            var statusEmoji = string.Equals(update.Status, "PASS", StringComparison.OrdinalIgnoreCase) ? "✅" : "❌";
            newState.Data.CurrentAction = $"{statusEmoji} {update.Procedure}";

            var outputLine = $"{statusEmoji} {update.Procedure}";
            // ErrorMessage is only assigned, never cleared. After one failure, later passing cases
            // leave the old message in place.
            if (!string.IsNullOrEmpty(update.ErrorMessage))
            {
                outputLine += $" -> {update.ErrorMessage}";
                newState.Data.ErrorMessage = update.ErrorMessage;
            }
            newState.Data.LastOutputLine = outputLine;

            return newState;
        });
    }

    /// <summary>
    /// Handle an output line progress update.
    /// </summary>
    private void HandleOutputLine(CSnakesTestingProgressUpdate update)
    {
        // A null Message becomes empty, so an output line without a message blanks LastOutputLine.
        var message = update.Message ?? "";

        // Log runner output at DEBUG level
        if (!string.IsNullOrWhiteSpace(message))
        {
            _logger.LogDebug("[Testing Orchestration Job {JobId} | runner output] {Message}", _context.JobId, message);
        }

        // Update UI
        _context.ReportProgress(prevState =>
        {
            // Only LastOutputLine changes here. Output lines never touch ProcessedCases or
            // CurrentAction.
            var newState = prevState.Clone();
            newState.Data.LastOutputLine = message;
            return newState;
        });
    }
}
