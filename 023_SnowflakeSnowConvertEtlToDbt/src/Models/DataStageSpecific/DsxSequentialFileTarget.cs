namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

/// <summary>
/// Transformation node for DataStage's flat-file (.txt) target. Writes to a Snowflake table
/// the customer stages by the file's basename — codegen emits an INSERT OVERWRITE/INTO
/// targeting an unqualified table name, and column list comes from the asset document model.
/// </summary>
public class DsxSequentialFileTarget : Transformation
{
    /// <summary>
    /// File path. May carry a DataStage parameter token (e.g. "#SrcDir#/CustomerData.txt");
    /// the codegen path resolves that to a Snowflake landing-table name.
    /// </summary>
    public string FilePath { get; set; } = string.Empty;

    /// <summary>Field delimiter.</summary>
    public string Delim { get; set; }

    /// <summary>Quote character (e.g. '"').</summary>
    public string Quote { get; set; }

    /// <summary>Null-field literal (no Snowflake equivalent).</summary>
    public string NullField { get; set; }

    /// <summary>Record delimiter (no Snowflake equivalent).</summary>
    public string RecordDelim { get; set; }

    /// <summary>Record delimiter string.</summary>
    public string RecordDelimString { get; set; }

    /// <summary>True if the file uses fixed-width columns instead of delimited (no Snowflake equivalent).</summary>
    public bool IsFixedWidth { get; set; }

    /// <summary>Date format presented to the file (no Snowflake equivalent at write-time).</summary>
    public string DateFormat { get; set; }

    /// <summary>Timestamp format presented to the file (no Snowflake equivalent at write-time).</summary>
    public string TimestampFormat { get; set; }

    /// <summary>Header row inclusion.</summary>
    public bool HeaderRow { get; set; }

    /// <summary>
    /// Truncate-then-write vs. append. true → INSERT OVERWRITE INTO; false → INSERT INTO.
    /// </summary>
    public bool Overwrite { get; set; } = true;
}
