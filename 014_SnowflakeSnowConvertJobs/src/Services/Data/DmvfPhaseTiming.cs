namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Lightweight diagnostic timer for the direct data-migration DMV startup path.
/// Disabled by default. When the <c>DMVF_PHASE_TIMING_FILE</c> environment
/// variable is set, each <see cref="Mark"/> call appends a one-line
/// <c>{unix_millis} {phase}</c> record to that file.
/// </summary>
public static class DmvfPhaseTiming
{
    public const string EnvVarName = "DMVF_PHASE_TIMING_FILE";

    public const string CliStart = "CLI_START";
    public const string VenvLockWait = "VENV_LOCK_WAIT";
    public const string VenvLockAcquired = "VENV_LOCK_ACQUIRED";
    public const string VenvReady = "VENV_READY";
    public const string PythonSpawn = "PYTHON_SPAWN";
    public const string PythonExit = "PYTHON_EXIT";
    public const string CliExit = "CLI_EXIT";

    /// <summary>
    /// The lock is per process. Writes from the Python child or other processes to the same file
    /// are not serialized by it.
    /// </summary>
    private static readonly object FileLock = new();

    /// <summary>
    /// Appends a single <c>{unix_millis} {name}</c> line to the configured
    /// timing file. No-op when the env var is unset.
    /// </summary>
    public static void Mark(string name)
    {
        var path = Environment.GetEnvironmentVariable(EnvVarName);
        if (string.IsNullOrWhiteSpace(path))
        {
            return;
        }

        // The timestamp is taken before the lock, so lines can appear slightly out of order when
        // marks contend for the lock.
        var unixMillis = DateTimeOffset.UtcNow.ToUnixTimeMilliseconds();

        // Serialize writers so concurrent marks keep the file consistent.
        lock (FileLock)
        {
            // Each call opens, appends and closes the file, and write errors propagate to the
            // caller.
            File.AppendAllText(path, $"{unixMillis} {name}{Environment.NewLine}");
        }
    }
}
