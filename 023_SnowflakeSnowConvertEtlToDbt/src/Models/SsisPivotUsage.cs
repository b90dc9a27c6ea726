using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Maps to Pivot input-column usage types from DTS (SSIS).
/// </summary>
public enum SsisPivotUsage
{
    /// <summary>
    /// Numbers match the DTS pivot usage codes, so the integer values must not be renumbered.
    /// </summary>
    Passthrough = 0,
    SetKey = 1,
    PivotKey = 2,
    PivotValue = 3,
}
