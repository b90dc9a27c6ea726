namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

/// <summary>
/// The physical layout of a flat file source.
/// </summary>
public enum InfPcFlatFileReadKind
{
    /// <summary>
    /// Columns are split by a delimiter.
    /// </summary>
    Delimited,
    /// <summary>
    /// Columns are taken at fixed positions.
    /// </summary>
    FixedWidth,
    /// <summary>
    /// Fixed-width layout read by slicing each record into columns.
    /// </summary>
    FixedWidthSliced
}
