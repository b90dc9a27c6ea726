/*
 * Serializes the lineage input to JSON and walks the Python generator's yields on the calling
 * thread. A yield typed as the result is kept as the outcome, and a later one replaces an earlier
 * one. Every other yield goes to onOutput as progress text. Cancellation, a caught exception or a
 * missing result each end in a failed EtlLineageRunResult.
 */
using System.Text.Json;
using CSnakes.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.CSnakes;
using Snowflake.SnowConvert.Jobs.Orchestrators.EtlLineage.Models;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.EtlLineage;

/// <summary>
/// Runs the ETL lineage derivation in the embedded Python runtime (tof_dotnet_api.run_etl_lineage).
/// Each yield is either a progress line, relayed to the caller, or the final "result" message.
/// </summary>
public sealed class CSnakesLineageRunner(IServiceProvider serviceProvider, ILogger<CSnakesLineageRunner> logger) : ILineageRunner
{
    /// <summary>
    /// Case-insensitive matching lets "Success" or "success" fill the same property. The explicit
    /// snake_case names still apply.
    /// </summary>
    private static readonly JsonSerializerOptions ResultOptions = new() { PropertyNameCaseInsensitive = true };

    public EtlLineageRunResult Run(CSnakesEtlLineageInput input, Action<string> onOutput, CancellationToken cancellationToken)
    {
        var inputJson = JsonSerializer.Serialize(input);
        LineageResultMessage? result = null;
        try
        {
            var pythonEnvironment = serviceProvider.GetRequiredService<IPythonEnvironment>();
            // Disposing the run also covers the early return on cancellation.
            using var run = pythonEnvironment.TofDotnetApi().RunEtlLineage(inputJson);
            foreach (var yielded in run)
            {
                // The token is checked only between yields, so a yield already in progress in
                // Python runs to its end first.
                if (cancellationToken.IsCancellationRequested)
                {
                    return new EtlLineageRunResult(false, null, "The lineage run was cancelled.");
                }

                if (CSnakesJson.ReadYieldType(yielded) == CSnakesJson.ResultTypeMarker)
                {
                    result = JsonSerializer.Deserialize<LineageResultMessage>(yielded, ResultOptions);
                    continue;
                }

                onOutput(ProgressText(yielded));
            }
        }
        catch (Exception exception) when (exception is not OperationCanceledException)
        {
            // OperationCanceledException is kept out by the filter and reaches the caller as an
            // exception. Every other failure becomes a failed result carrying its message.
            logger.LogError(exception, "The ETL lineage run failed");
            return new EtlLineageRunResult(false, null, exception.Message);
        }

        if (result is null)
        {
            return new EtlLineageRunResult(false, null, "The lineage run ended without a result.");
        }

        // A result of {"success": true} with no output_path reports input.Output as the path and
        // no error. The error message is passed on only when success is false.
        return new EtlLineageRunResult(result.Success, result.OutputPath ?? input.Output, result.Success ? null : result.ErrorMessage);
    }

    /// <summary>A JSON progress message shows its "message"; any other yield is shown as it is.</summary>
    private static string ProgressText(string yielded)
    {
        // Text that is not JSON throws JsonException, which is swallowed, so the raw yield is
        // shown instead.
        try
        {
            using var document = JsonDocument.Parse(yielded);
            if (document.RootElement.ValueKind == JsonValueKind.Object &&
                document.RootElement.TryGetProperty("message", out var message) &&
                message.ValueKind == JsonValueKind.String)
            {
                // For example, {"message":"Parsing"} shows "Parsing". An object whose "message" is
                // a number, or that has no "message", falls through to the raw text.
                return message.GetString() ?? string.Empty;
            }
        }
        catch (JsonException)
        {
        }

        return yielded;
    }

    private sealed class LineageResultMessage
    {
        [System.Text.Json.Serialization.JsonPropertyName("success")]
        public bool Success { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("output_path")]
        public string? OutputPath { get; set; }

        [System.Text.Json.Serialization.JsonPropertyName("error_message")]
        public string? ErrorMessage { get; set; }
    }
}
