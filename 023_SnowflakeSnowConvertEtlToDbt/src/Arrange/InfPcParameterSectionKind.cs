namespace Snowflake.SnowConvert.EtlToDbt.Arrange;

/// <summary>
/// Tags each parsed INI section as one of the five structural roles the PowerCenter run-time
/// honors. Used by the merge resolver and by diagnostics.
/// </summary>
public enum InfPcParameterSectionKind
{
    /// <summary>
    /// Global, Folder, Workflow, Worklet and Session are the five section roles the merge resolver
    /// tells apart.
    /// </summary>
    Global,
    Folder,
    Workflow,
    Worklet,
    Session
}
