using System.Collections.Generic;
using Snowflake.SnowConvert.Jobs.Services.Doctor.Models;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// Turns a <see cref="DispatchInfrastructureCheck"/> verdict into the warnings a workflow result
/// carries to the console: one code per component, so the two can be told apart. Anything that is
/// not a warning or an error says nothing.
/// </summary>
internal static class DispatchReadinessWarnings
{
    /// <summary>
    /// Lazily yields one (code, message) pair for each warning or error. Pass and other statuses
    /// are dropped, so input with no problems gives an empty sequence.
    /// </summary>
    public static IEnumerable<(string Code, string Message)> FromChecks(IEnumerable<DoctorCheck> checks)
    {
        foreach (var check in checks)
        {
            if (check.Status is not (DoctorCheckStatus.Warning or DoctorCheckStatus.Fail))
            {
                continue;
            }

            yield return (
                CodeFor(check.Label),
                Format(check));
        }
    }

    /// <summary>
    /// Stable codes, per component, so automation can treat a dead worker and an un-set-up
    /// orchestrator differently without parsing the message.
    /// </summary>
    private static string CodeFor(string label) => label switch
    {
        DispatchInfrastructureCheck.OrchestratorServiceLabel => "DISPATCH_ORCHESTRATOR_NOT_READY",
        DispatchInfrastructureCheck.WorkerServiceLabel => "DISPATCH_WORKER_NOT_READY",
        _ => "DISPATCH_CHECK",
    };

    private static string Format(DoctorCheck check)
    {
        var hasDetail = !string.IsNullOrEmpty(check.Detail);
        var hasSuggestion = !string.IsNullOrEmpty(check.Suggestion);
        // Detail and suggestion are joined with a space. If both are empty, the label is used so
        // that the message is never blank.
        return (hasDetail, hasSuggestion) switch
        {
            (true, true) => check.Detail + " " + check.Suggestion,
            (true, false) => check.Detail!,
            (false, true) => check.Suggestion!,
            _ => check.Label,
        };
    }
}
