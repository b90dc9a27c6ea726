namespace Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;

/// <summary>
/// Per-table phase within the on-screen source→Snowflake load.
/// </summary>
public enum SourceLoadPhase
{
    /// <summary>
    /// The first four phases are in-progress states shown before the terminal Done or Skipped.
    /// </summary>
    Clearing,

    Emptying,

    Staging,

    Loading,

    /// <summary>Terminal: load succeeded.</summary>
    Done,

    /// <summary>Terminal: the load was skipped.</summary>
    Skipped,

}
