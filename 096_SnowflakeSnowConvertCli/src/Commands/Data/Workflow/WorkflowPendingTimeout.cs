using System.Globalization;

namespace Snowflake.SnowConvert.Cli.Commands.Data.Workflow;

/// <summary>
/// The bound on waiting for a workflow to be picked up, read from
/// SCAI_WORKFLOW_PENDING_TIMEOUT_MINUTES: a positive number of minutes
/// (default 10), or 0 for no limit.
/// </summary>
internal static class WorkflowPendingTimeout
{
    internal static readonly TimeSpan Default = TimeSpan.FromMinutes(10);

    internal static TimeSpan FromEnvironment()
        => Parse(Environment.GetEnvironmentVariable("SCAI_WORKFLOW_PENDING_TIMEOUT_MINUTES"));

    internal static TimeSpan Parse(string? minutes)
    {
        // Strip surrounding quotes before parsing so a quoted '"10"' doesn't fall back
        // to the default.
        var trimmed = minutes?.Trim().Trim('"', '\'');
        // Strict digits only: a negative or non-numeric value falls back to the
        // default rather than unbounded waiting.
        if (!int.TryParse(trimmed, NumberStyles.None, CultureInfo.InvariantCulture, out var value))
        {
            // Covers null, empty, negative, decimal and out-of-range input alike.
            return Default;
        }

        // 0 = no limit.
        return value == 0 ? Timeout.InfiniteTimeSpan : TimeSpan.FromMinutes(value);
    }
}
