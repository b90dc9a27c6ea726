namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Single source of truth for the recovery command embedded in user-facing
/// launch failures when a Python process is already alive.
/// </summary>
public static class LocalStopCommands
{
    /// <summary>
    /// This text appears in user-facing errors, so it must stay a valid CLI invocation.
    /// </summary>
    public const string Worker = "scai data worker stop --local";

    public const string Orchestrator = "scai data orchestrator stop --local";
}
