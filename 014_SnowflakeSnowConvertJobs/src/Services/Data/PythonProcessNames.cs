namespace Snowflake.SnowConvert.Jobs.Services.Data;

/// <summary>
/// Shared process-name stems used to recognize running local Data Plane Python
/// processes. The same values key the PID detail diagnostics and the snapshot
/// diagnostics so the two surfaces cannot drift.
/// </summary>
public static class PythonProcessNames
{
    /// <summary>
    /// These stems are matched against process names, so changing one changes what both diagnostics
    /// detect.
    /// </summary>
    public const string Worker = "worker";

    public const string Orchestrator = "orchestrator";
}
