using System.Globalization;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Log lines that mark a local data process as fully booted. Kept with the detectors so a
/// change to the daemons' log wording is made in one place.
/// </summary>
public static class LocalProcessReadyMarkers
{
  /// <summary>Emitted once per worker when it is ready to process tasks.</summary>
  public const string WorkerReady = "started and ready to process tasks.";

  /// <summary>
  /// Emitted when a run starts, carrying the worker count about to boot. The latest declaration is
  /// the count to wait for.
  /// </summary>
  public const string WorkerCountPattern = @"Starting data exchange agent .* and (\d+) worker\(s\)\.";

  /// <summary>
  /// Emitted at the end of every orchestrator cycle.
  /// </summary>
  public const string OrchestratorReady = "Completed workflows";

  /// <summary>
  /// Emitted when an orchestrator cycle starts.
  /// </summary>
  public const string OrchestratorCycleStart = "Handling workflows";

  /// <summary>
  /// Evidence a cycle's bookkeeping failed. The failure may land between two cycles, in which case
  /// it is attributed to the cycle that ends holding it.
  /// </summary>
  public static readonly IReadOnlyList<string> OrchestratorCycleFailures =
  [
    "Error during task book-keeping",
    "GET_PENDING_WORKFLOWS failed",
  ];
}

/// <summary>
/// Worker readiness: an expected-worker count is announced, then each worker's ready line arrives.
/// A later announcement replaces the count; the ready lines are keyed by worker name, which ignores
/// duplicates. Not thread safe; callers serialize access.
/// </summary>
public sealed partial class WorkerReadinessDetector : ILocalProcessReadinessDetector
{
  private readonly HashSet<string> readyWorkers = new(StringComparer.Ordinal);
  private int? expectedWorkers;

  public bool IsReady { get; private set; }

  public bool Observe(string line)
  {
    // Once ready it stays ready; further lines are ignored.
    if (IsReady || string.IsNullOrEmpty(line))
    {
      return IsReady;
    }

    // A line can carry both a count and a ready marker, so both matches are checked rather than
    // one or the other.
    var countMatch = WorkerCountRegex().Match(line);
    if (
      countMatch.Success
      && int.TryParse(countMatch.Groups[1].Value, NumberStyles.None, CultureInfo.InvariantCulture, out var count)
    )
    {
      // A later announcement overwrites the count, even with a smaller one, so readiness is
      // measured against the latest run.
      expectedWorkers = count;
    }

    var readyMatch = WorkerReadyRegex().Match(line);
    if (readyMatch.Success)
    {
      readyWorkers.Add(readyMatch.Groups[1].Value);
    }

    // A count of zero or none yet never reports ready, so ready lines seen before the announcement
    // are kept until it arrives. Example: with 3 expected and workers A, A, B ready, the duplicate
    // A counts once and the detector waits for a third.
    IsReady = expectedWorkers is > 0 && readyWorkers.Count >= expectedWorkers.Value;
    return IsReady;
  }

  [GeneratedRegex(LocalProcessReadyMarkers.WorkerCountPattern, RegexOptions.CultureInvariant)]
  private static partial Regex WorkerCountRegex();

  /// <summary>
  /// The worker name is the non-space token just before the ready text.
  /// </summary>
  [GeneratedRegex(@"(\S+) " + LocalProcessReadyMarkers.WorkerReady, RegexOptions.CultureInvariant)]
  private static partial Regex WorkerReadyRegex();
}
