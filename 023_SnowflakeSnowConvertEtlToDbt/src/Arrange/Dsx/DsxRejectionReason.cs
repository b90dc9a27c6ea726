namespace Snowflake.SnowConvert.EtlToDbt.Arrange.Dsx;

/// <summary>Presence-check failures for the signals validated at scan time.</summary>
public enum DsxRejectionReason
{
    /// <summary>
    /// Each value names one presence check that failed, which causes the unit to be rejected.
    /// </summary>
    NoHeader,
    UnsupportedTool,
    Truncated,
    Deviant
}
