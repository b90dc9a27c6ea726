using System.Collections.Concurrent;
using System.Collections.Generic;

namespace Snowflake.SnowConvert.Jobs.Services;

/// <summary>
/// A small, thread-safe ring of the most recent notable backend activity lines, so that when a
/// long-running stage fails the tail shows what was in flight.
/// </summary>
internal sealed class RecentActivityBuffer
{
    /// <summary>
    /// Keeps only a short tail; five lines are enough to show what a failing stage was doing.
    /// </summary>
    private const int DefaultMaxLines = 5;

    private readonly int maxLines;
    private readonly ConcurrentQueue<string> lines = new();

    public RecentActivityBuffer(int maxLines = DefaultMaxLines)
    {
        // A zero or negative size falls back to the default, so the buffer always keeps at least
        // one line.
        this.maxLines = maxLines > 0 ? maxLines : DefaultMaxLines;
    }

    public void Add(string line)
    {
        lines.Enqueue(line);
        // Enqueue and trim are not atomic; writers running at once may each remove a line, so the
        // count can briefly drop below the limit.
        while (lines.Count > maxLines)
        {
            lines.TryDequeue(out _);
        }
    }

    /// <summary>
    /// The copy is taken oldest first, so later adds do not change a list already handed out.
    /// </summary>
    public IReadOnlyList<string> Snapshot => [.. lines];
}
