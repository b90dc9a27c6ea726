namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Ready once an orchestrator cycle completes without a recorded bookkeeping failure. Not thread
/// safe: callers serialize access, as they do for every detector.
/// </summary>
public sealed class OrchestratorReadinessDetector : ILocalProcessReadinessDetector
{
  private bool failureSinceBoundary;
  private bool? cycleFailed;

  public bool IsReady { get; private set; }

  public bool Observe(string line)
  {
    if (IsReady || string.IsNullOrEmpty(line))
    {
      return IsReady;
    }

    // The failure can land between two cycles: attribute it to the cycle that ends holding it.
    if (
      LocalProcessReadyMarkers.OrchestratorCycleFailures.Any(failure =>
        line.Contains(failure, StringComparison.Ordinal)
      )
    )
    {
      failureSinceBoundary = true;
    }
    else if (line.Contains(LocalProcessReadyMarkers.OrchestratorCycleStart, StringComparison.Ordinal))
    {
      // At a cycle start, any failure seen since the last boundary is pinned to the cycle that
      // just ended, if it has not completed yet.
      cycleFailed = failureSinceBoundary ? true : cycleFailed;
      failureSinceBoundary = false;
    }
    else if (line.Contains(LocalProcessReadyMarkers.OrchestratorReady, StringComparison.Ordinal))
    {
      // With no start seen since the last completion, the failure flag accumulated since then
      // decides. Example: start, failure, complete means not ready, and the next clean cycle can
      // still succeed.
      IsReady = !(cycleFailed ?? failureSinceBoundary);
      cycleFailed = null;
      failureSinceBoundary = false;
    }

    return IsReady;
  }
}
