namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// Role of a column in an SSIS Pivot transformation.
/// </summary>
public enum PivotColumnRole
{
    /// <summary>Column carried through unchanged.</summary>
    Passthrough = 0,
    /// <summary>Column that identifies the output row.</summary>
    SetKey = 1,
    /// <summary>
    /// The value column carried into the pivoted output.
    /// </summary>
    Pivoted = 3
}
