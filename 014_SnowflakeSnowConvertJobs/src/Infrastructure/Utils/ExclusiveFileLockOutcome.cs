namespace Snowflake.SnowConvert.Jobs.Infrastructure.Utils;

/// <summary>
/// Outcome of an exclusive file lock attempt. Distinguishes "we never got
/// it because another process held it for the whole window" from "we never got it because locking is
/// unavailable here".
/// </summary>
public enum ExclusiveFileLockOutcome
{
    /// <summary>We hold the lock.</summary>
    Acquired,

    /// <summary>Another process held the lock for the whole wait timeout.</summary>
    TimedOut,

    /// <summary>
    /// Locking is unavailable here (permission denied, unsupported filesystem, …), so we
    /// couldn't even try.
    /// </summary>
    Unavailable
}
