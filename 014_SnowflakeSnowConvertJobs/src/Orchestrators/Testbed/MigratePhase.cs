namespace Snowflake.SnowConvert.Jobs.Orchestrators.Testbed;

/// <summary>
/// State of a <c>migrate</c> progress event.
/// </summary>
public enum MigratePhase
{
    /// <summary>
    /// Loaded and Failed end a table's progress; Running is the only non-terminal state.
    /// </summary>
    Running,
    Loaded,
    Failed
}
