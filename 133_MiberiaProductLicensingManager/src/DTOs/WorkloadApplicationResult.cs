/*
 * Immutable outcome of applying workload to a license, built only through the three factories. The
 * flags and the error always line up: not needed is false/false/null, success is true/true/null,
 * and failure is true/false with an error.
 */
namespace Miberia.Product.Licensing.Manager.DTOs;

using Common.Contracts.Controller;

public class WorkloadApplicationResult
{
    public bool WorkloadApplicationWasNeeded { get; }
    public bool WorkloadWasApplied { get; }
    public IError? Error { get; }

    /// <summary>
    /// Private, so no flag and error combination other than the factories' three can be created.
    /// </summary>
    private WorkloadApplicationResult(
        bool workloadApplicationWasNeeded,
        bool workloadWasApplied,
        IError? error)
    {
        WorkloadApplicationWasNeeded = workloadApplicationWasNeeded;
        WorkloadWasApplied = workloadWasApplied;
        Error = error;
    }

    public static WorkloadApplicationResult WorkloadWasNotNeeded()
    {
        return new WorkloadApplicationResult(false, false, null);
    }

    public static WorkloadApplicationResult WorkloadWasAppliedSuccesfully()
    {
        return new WorkloadApplicationResult(true, true, null);
    }

    public static WorkloadApplicationResult WorkloadApplicationFailed(IError error)
    {
        return new WorkloadApplicationResult(true, false, error);
    }
}
