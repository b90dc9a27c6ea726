namespace Miberia.Snow.PgToSnow;

/// <summary>
/// Represents the preprocessed information of a column definition that includes a generated clause.
/// </summary>
public class GeneratedColumnDefinitionPreprocessInfo
{
    /// <summary>
    /// Gets or sets the start value of the generated column.
    /// </summary>
    public long? StartValue { get; set; }

    /// <summary>
    /// Calculates the default start value of the generated column.
    /// </summary>
    /// <returns>The default start value when not defined.</returns>
    public long CalculateDefaultStartValue() =>
        StartValue.HasValue
            ? StartValue.Value
            : IsAscending
            ? MinValue
            : MaxValue;

    /// <summary>
    /// Gets or sets the increment value of the generated column.
    /// </summary>
    public int IncrementBy { get; set; } = 1;     // INCREMENT BY n | INCREMENT n (optional, supports negative)

    /// <summary>
    /// Gets if it is ascending.
    /// </summary>
    public bool IsAscending { get; set; } = true;

    /// <summary>
    /// Gets or sets the minimum value of the generated column.
    /// </summary>
    public long MinValue { get; set; } = 1;     // If not specified and IsAscending = Default = 1 = MaxValue | IsAscending = False = the max value allowed by the data type (e.g., -9223372036854775808 for bigint).

    /// <summary>
    /// Gets or sets the maximum value of the generated column.
    /// </summary>
    public long MaxValue { get; set; } = -1;     // If not specified and IsAscending = Default = The maximum value allowed by the data type (e.g., 9223372036854775807 for bigint) | IsAscending = False = -1 = MinValue.
}
