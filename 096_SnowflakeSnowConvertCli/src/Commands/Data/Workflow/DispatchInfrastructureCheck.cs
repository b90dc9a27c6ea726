/*
 * RunAsync runs the same verdict routine twice, first for the orchestrator and then for the
 * worker, each with its own label, section, noun and suggested commands. For each component, the
 * local processes are checked first. SPCS is probed only when no local process claims the
 * workflow. The probe is passed in as a delegate, and SpcsProbe folds either a service status or a
 * list of deployed workers into running affinities plus an optional status for the message.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using Snowflake.SnowConvert.Databases.Abstractions.Operations;
using Snowflake.SnowConvert.Jobs.Services.Credentials.Models;
using Snowflake.SnowConvert.Jobs.Services.Data;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Work out whether a freshly-created workflow has a running consumer it can be dispatched to:
/// either on SPCS for the target connection, or as a local orchestrator/worker process on this
/// machine (a local consumer is scoped by affinity — one that would not claim this workflow is
/// no consumer at all).
/// </summary>
internal static class DispatchInfrastructureCheck
{
    /// <summary>
    /// These labels are public because DispatchReadinessWarnings switches on them to choose a
    /// warning code per component.
    /// </summary>
    public const string OrchestratorServiceLabel = "Orchestrator";
    public const string WorkerServiceLabel = "Worker";

    /// <summary>
    /// Verdicts for the two runtimes a bare create-workflow dispatches through. Never blocks:
    /// a missing consumer only yields a warning.
    /// </summary>
    public static async Task<IReadOnlyList<DoctorCheck>> RunAsync(
        IOrchestratorSnowflakeService orchestratorService,
        IWorkerSnowflakeService workerService,
        BaseSnowflakeCredentials credentials,
        string? workflowAffinity,
        IReadOnlyList<string> localOrchestratorAffinities,
        IReadOnlyList<string> localWorkerAffinities,
        CancellationToken cancellationToken)
    {
        // The orchestrator uses its label as the section too, and its SPCS probe reads only the
        // single service status.
        var orchestrator = await ComponentVerdictAsync(
            OrchestratorServiceLabel,
            OrchestratorServiceLabel, "orchestrator",
            "scai data orchestrator start --local",
            "scai data orchestrator setup",
            "scai data orchestrator start",
            async () => SpcsProbe.FromStatus(
                await orchestratorService.GetStatusAsync(credentials, cancellationToken)),
            localOrchestratorAffinities,
            workflowAffinity);

        // The lambda defers the SPCS calls, so they run only when no local worker claims the
        // workflow.
        var worker = await ComponentVerdictAsync(
            WorkerServiceLabel,
            "DEW", "Data Exchange Worker",
            "scai data worker start --local",
            "scai data worker setup",
            "scai data worker start",
            () => ProbeSpcsWorkersAsync(workerService, credentials, cancellationToken),
            localWorkerAffinities,
            workflowAffinity);

        // The list order is fixed: the orchestrator verdict comes first, then the worker verdict.
        return [orchestrator, worker];
    }

    /// <summary>
    /// Both conditions must hold: a status of "running" in any letter case counts, but only when ok
    /// is true. "RUNNING" with ok false is not running.
    /// </summary>
    private static bool IsRunning(bool ok, string status)
        => ok && string.Equals(status, "RUNNING", StringComparison.OrdinalIgnoreCase);

    /// <remarks>
    /// Running deployed workers are used first; only when none is running does the service status
    /// describe what the service looks like.
    /// </remarks>
    private static async Task<SpcsProbe> ProbeSpcsWorkersAsync(
        IWorkerSnowflakeService workerService,
        BaseSnowflakeCredentials credentials,
        CancellationToken cancellationToken)
    {
        var deployedWorkers = await workerService.ListDeployedWorkersAsync(credentials, cancellationToken);
        // Deployed workers carry no separate ok flag, so true is passed and only the status
        // decides.
        var runningAffinities = deployedWorkers
            .Where(w => IsRunning(true, w.Status))
            .Select(w => w.DeployedAffinity)
            .ToList();

        if (runningAffinities.Count > 0)
        {
            return new SpcsProbe(runningAffinities, null);
        }

        // When no deployed worker is running, the result has no running affinities from the list.
        // The service status is kept as DefaultStatus for the message.
        return SpcsProbe.FromStatus(
            await workerService.GetStatusAsync(credentials, null, cancellationToken));
    }

    private static async Task<DoctorCheck> ComponentVerdictAsync(
        string label,
        string section,
        string noun,
        string startLocalCommand,
        string setupCommand,
        string startCommand,
        Func<Task<SpcsProbe>> probeSpcs,
        IReadOnlyList<string> localAffinities,
        string? workflowAffinity)
    {
        // When a local process claims the workflow, the result is a Pass straight away and SPCS is
        // never queried.
        if (localAffinities.Any(a => WorkflowAffinity.Claims(a, workflowAffinity)))
        {
            return DoctorCheck.Pass(label, $"A local {noun} is running for this connection.", section);
        }

        var probe = await probeSpcs();
        // Usable consumers are all local affinities, including ones that do not claim this
        // workflow, plus the SPCS affinities that are running.
        var usable = new List<string>(localAffinities);
        usable.AddRange(probe.RunningAffinities);

        // When nothing is running anywhere, the status decides the wording. Ok true means the
        // service exists but is not running, so the message suggests resuming it. Ok false means
        // the service is not set up, so the message suggests setup and then start.
        if (usable.Count == 0 && probe.DefaultStatus is { } defaultStatus)
        {
            return defaultStatus.Ok
                ? DoctorCheck.Warning(
                    label,
                    $"No {noun} is running for this connection: the SPCS service is {defaultStatus.Status} " +
                    $"and no local {noun} was detected. The workflow will be created but stay Pending " +
                    $"until one starts.",
                    $"Resume the SPCS service with '{startCommand}', or run one locally with " +
                    $"'{startLocalCommand}'. Or re-run with --skip-doctor to dispatch anyway.",
                    section)
                : DoctorCheck.Warning(
                    label,
                    $"No {noun} is running for this connection: the SPCS service is not set up and no " +
                    $"local {noun} was detected. The workflow will be created but stay Pending until " +
                    $"one starts.",
                    $"Start one — locally with '{startLocalCommand}', or on SPCS with '{setupCommand}' " +
                    $"then '{startCommand}'. Or re-run with --skip-doctor to dispatch anyway.",
                    section);
        }

        // The affinity check applies only when the workflow has an affinity. For example, workflow
        // affinity "east" with usable ["west", "west", null] gives the message "running affinity:
        // west, (no affinity)" because of the null mapping and Distinct.
        if (!string.IsNullOrEmpty(workflowAffinity)
            && !usable.Any(a => WorkflowAffinity.Claims(a, workflowAffinity)))
        {
            var affinities = string.Join(", ", usable.Select(a => a ?? "(no affinity)").Distinct());
            return DoctorCheck.Warning(
                label,
                $"A {noun} is running, but none is bound to affinity '{workflowAffinity}' " +
                $"(running affinity: {affinities}), so this workflow will not be claimed.",
                $"Run a {noun} whose affinity matches '{workflowAffinity}' (e.g. '{startLocalCommand}' with " +
                $"that affinity), or re-run with --skip-doctor to dispatch anyway.",
                section);
        }

        // Reached when consumers run and either the workflow has no affinity or one of them claims
        // it.
        return DoctorCheck.Pass(label, "Running.", section);
    }

    /// <param name="RunningAffinities">Affinities of the running services.</param>
    /// <param name="DefaultStatus">
    /// The service status, for the nothing-usable message. Null when a running worker was found.
    /// </param>
    private sealed record SpcsProbe(
        IReadOnlyList<string> RunningAffinities,
        SpcsServiceStatus? DefaultStatus)
    {
        /// <summary>
        /// A running status gives a one-element list holding its deployed affinity, otherwise an
        /// empty list. In both cases the status is kept as DefaultStatus.
        /// </summary>
        public static SpcsProbe FromStatus(SpcsServiceStatus status)
            => new(IsRunning(status.Ok, status.Status) ? [status.DeployedAffinity] : [], status);
    }
}
