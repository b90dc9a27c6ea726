/*
 * Probes a sandbox service's engine without running a statement. The command needs resolved
 * Snowflake credentials and a target database, schema and service name. It passes these to the
 * sandbox service's probe call, then either sets the outcome as the JSON envelope result or prints
 * it as labelled fields. Each failed step returns at once, so the probe never runs without both
 * credentials and a target.
 */
namespace Snowflake.SnowConvert.Cli.Commands.Sandbox;

using System;
using System.Globalization;
using System.Threading;
using System.Threading.Tasks;
using Services.Sandbox;
using Spectre.Console.Cli;
using Results;

/// <summary>
/// Tells whether the service's engine answers, without running a statement.
/// </summary>
/// <param name="dependencies">Command services.</param>
/// <param name="sandboxService">The guest command path of the sandbox.</param>
public sealed class SandboxInstanceProbeCommand(
    CommandDependencies dependencies,
    ISandboxInstanceService sandboxService)
    : SandboxInstanceCommandBase<SandboxInstanceProbeSettings>(dependencies)
{
    private readonly ISandboxInstanceService sandboxInstanceService = sandboxService;

    /// <inheritdoc />
    protected override string CommandName => "SandboxInstanceProbe";

    /// <inheritdoc />
    protected override async Task<Result> ExecuteCommandAsync(
        CommandContext context,
        SandboxInstanceProbeSettings settings,
        CancellationToken cancellationToken)
    {
        var credentials = ResolvedSnowflakeCredentials;
        if (credentials is null)
        {
            return Invalid(SnowflakeConnectionRequired);
        }

        // When this returns false, the out failure becomes the command's result, and the target is
        // not used.
        if (!TryResolveTarget(settings, out var target, out var failure))
        {
            return failure!;
        }

        // The --base option, which may be null, is passed as the engine, and no record root is
        // given.
        var probed = await sandboxInstanceService.ProbeAsync(
            credentials,
            target.Database,
            target.Schema,
            target.Name,
            engine: settings.Base,
            recordRoot: null,
            cancellationToken).ConfigureAwait(false);
        if (!probed.TryRead(out var outcome, out var callFailure))
        {
            return Result.Failure(callFailure!);
        }

        // In JSON mode, the outcome object becomes the envelope result and nothing is printed.
        if (JsonEnvelope.IsActive)
        {
            JsonEnvelope.SetResult(outcome!);
            return Result.Success();
        }

        // Ports are formatted with the invariant culture so the output does not change with
        // locale, and the package proxy port may be empty.
        WriteFields(
            "Sandbox probe",
            ("Service", outcome!.Service),
            ("Engine", outcome.Engine),
            ("Port", outcome.Port.ToString(CultureInfo.InvariantCulture)),
            ("Package proxy", outcome.SsisPort?.ToString(CultureInfo.InvariantCulture)),
            ("Status", outcome.Status),
            ("Result", outcome.Result),
            ("Record", outcome.RecordPath));

        return Result.Success();
    }
}
