using System.Text.Json;
using CSnakes.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Services.Etl.Platforms;

/// <summary>
/// Probes an ETL platform connection in the embedded Python runtime
/// (<c>tof_dotnet_api.probe_etl_connection</c>), which loads the connection the way the extractor
/// does and answers with one JSON <see cref="EtlConnectionProbeResult"/>. A probe that cannot run
/// at all (no Python runtime, the module missing, an unreadable answer) is CNX0043; a probe that
/// ran and found the connection unusable is a successful call with <c>Ok = false</c>.
/// </summary>
public sealed class CSnakesEtlConnectionProbe(IServiceProvider serviceProvider, ILogger<CSnakesEtlConnectionProbe> logger) : IEtlConnectionProbe
{
    private static readonly JsonSerializerOptions ResultOptions = new() { PropertyNameCaseInsensitive = true };

    public Task<Result<EtlConnectionProbeResult>> ProbeAsync(
        string platform,
        string? connectionName,
        string projectRoot,
        CancellationToken cancellationToken) =>
        // The Python call blocks, so it runs off the caller's thread.
        Task.Run(() => Probe(platform, connectionName ?? string.Empty, projectRoot), cancellationToken);

    private Result<EtlConnectionProbeResult> Probe(string platform, string connectionName, string projectRoot)
    {
        string answer;
        try
        {
            var pythonEnvironment = serviceProvider.GetRequiredService<IPythonEnvironment>();
            answer = pythonEnvironment.TofDotnetApi().ProbeEtlConnection(platform, connectionName, projectRoot);
        }
        catch (Exception exception) when (exception is not OperationCanceledException)
        {
            logger.LogError(exception, "The {Platform} connection probe could not run", platform);
            return Unavailable(platform, exception.Message);
        }

        try
        {
            var result = JsonSerializer.Deserialize<EtlConnectionProbeResult>(answer, ResultOptions);
            if (result is null)
            {
                return Unavailable(platform, "the probe returned no result");
            }

            return Result<EtlConnectionProbeResult>.Success(result with { Steps = result.Steps ?? [] });
        }
        catch (JsonException exception)
        {
            logger.LogError(exception, "The {Platform} connection probe returned an unreadable result", platform);
            return Unavailable(platform, $"unreadable probe result: {exception.Message}");
        }
    }

    private static Result<EtlConnectionProbeResult> Unavailable(string platform, string message) =>
        Result<EtlConnectionProbeResult>.Failure(
            ScErrors.Connection.EtlProbeUnavailable,
            ("Platform", platform),
            ("Error Message", message));
}
