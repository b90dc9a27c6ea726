namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Represents the information of a sequence.
/// </summary>
public class ColumnGeneratedProcessedInfo
{
    /// <summary>
    /// Gets or sets the name of the column.
    /// </summary>
    public string ColumnName { get; set; } = string.Empty;

    /// <summary>
    /// Gets or sets the calculated start value of the sequence.
    /// </summary>
    public long StartValue { get; set; }
}
