/*
 * Asks the input builder for isolation-doctor testing input. A failure there is returned as it is.
 * The input is serialized, and the blocking Python run is moved onto the thread pool. Each
 * "finding" yield is collected, a "result" yield is kept, and anything else is logged at debug
 * level. Cancelling the token asks Python to stop, and then throws once the yields run out. A
 * result with success false becomes the IsolationDoctorFailed error. A run with no result counts
 * as success with the findings gathered so far.
 */
using System.Text.Json;
using CSnakes.Runtime;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using Snowflake.SnowConvert.Jobs.Orchestrators.CSnakes;
using Snowflake.SnowConvert.Jobs.Orchestrators.IsolationDoctor.Models;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes;
using Snowflake.SnowConvert.Jobs.Orchestrators.TestGeneration.CSnakes.Models;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Jobs.Orchestrators.IsolationDoctor;

/// <summary>
/// Runs the "isolation-doctor" mode of the testing runtime (tof_dotnet_api.run_testing) against the
/// project's Snowflake connection: each "finding" yield is one finding; a failed "result" fails the
/// check (TST0022).
/// </summary>
public sealed class CSnakesIsolationDoctorRunner(
    ICSnakesTestingInputBuilder inputBuilder,
    IServiceProvider serviceProvider,
    ILogger<CSnakesIsolationDoctorRunner> logger) : IIsolationDoctorRunner
{
    private const string FindingTypeMarker = "finding";

    public async Task<Result<IReadOnlyList<IsolationDoctorFinding>>> RunAsync(
        string projectRoot,
        QualifiedCredentialsId target,
        CancellationToken cancellationToken)
    {
        var input = await inputBuilder.BuildIsolationDoctorInputAsync(projectRoot, target);
        if (!input.TryRead(out var testingInput, out var inputError))
        {
            return Result<IReadOnlyList<IsolationDoctorFinding>>.Failure(inputError);
        }

        var inputJson = JsonSerializer.Serialize(testingInput, CSnakesJson.WriteOptions);
        // If the token is already cancelled, Task.Run never starts Run and the returned task is
        // cancelled.
        return await Task.Run(() => Run(inputJson, cancellationToken), cancellationToken);
    }

    private Result<IReadOnlyList<IsolationDoctorFinding>> Run(string inputJson, CancellationToken cancellationToken)
    {
        var findings = new List<IsolationDoctorFinding>();
        CSnakesTestingResult? result = null;
        var tofApi = serviceProvider.GetRequiredService<IPythonEnvironment>().TofDotnetApi();
        using var run = tofApi.RunTesting(inputJson);
        // The callback is registered only after the run exists, and is unregistered when Run
        // returns. Its exceptions are logged rather than thrown, so the code that cancels the
        // token does not receive Python errors.
        using var cancel = cancellationToken.Register(() =>
        {
            try
            {
                tofApi.RequestTestingCancel();
            }
            catch (Exception exception)
            {
                logger.LogWarning(exception, "Could not ask the isolation check to stop");
            }
        });

        foreach (var yielded in run)
        {
            switch (CSnakesJson.ReadYieldType(yielded))
            {
                case FindingTypeMarker:
                    // A finding that deserializes to null is skipped instead of added.
                    if (JsonSerializer.Deserialize<IsolationDoctorFinding>(yielded, CSnakesJson.ReadOptions) is { } finding)
                    {
                        findings.Add(finding);
                    }
                    break;
                case CSnakesJson.ResultTypeMarker:
                    // If several result yields arrive, the last one wins.
                    result = JsonSerializer.Deserialize<CSnakesTestingResult>(yielded, CSnakesJson.ReadOptions);
                    break;
                default:
                    logger.LogDebug("Isolation check: {Yield}", yielded);
                    break;
            }
        }

        // Cancellation throws here instead of returning the partial list of findings as a success.
        cancellationToken.ThrowIfCancellationRequested();
        // Only an explicit failure fails the check. A null result, with no result yield or one
        // that deserialized to null, falls through to success.
        if (result is { Success: false })
        {
            return Result<IReadOnlyList<IsolationDoctorFinding>>.Failure(
                ScErrors.Testing.IsolationDoctorFailed,
                ("details", result.ErrorMessage ?? "the isolation check reported a failure"));
        }

        return Result<IReadOnlyList<IsolationDoctorFinding>>.Success(findings);
    }
}
