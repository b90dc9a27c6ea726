namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

/// <summary>
/// Transformation node for DataStage's flat-file source. Reads from a landing table named
/// after the file basename — the customer's COPY INTO before the jobs run lands the file
/// rows into a Snowflake table whose unqualified name matches the file's basename uppercased.
/// </summary>
public class DsxSequentialFileSource : Transformation
{
    /// <summary>
    /// File path. May carry a DataStage parameter token (e.g. "#$SrcDir#/CustomerData.txt");
    /// the codegen path resolves that to a Snowflake landing-table name.
    /// </summary>
    public string FilePath { get; set; } = string.Empty;

    /// <summary>Field delimiter.</summary>
    public string Delim { get; set; }

    /// <summary>Quote character (e.g. '"').</summary>
    public string Quote { get; set; }

    /// <summary>Null-field literal.</summary>
    public string NullField { get; set; }

    /// <summary>Record delimiter (e.g. '\n').</summary>
    public string RecordDelim { get; set; }

    /// <summary>Record delimiter string.</summary>
    public string RecordDelimString { get; set; }

    /// <summary>True if the file uses fixed-width columns.</summary>
    public bool IsFixedWidth { get; set; }

    /// <summary>Date format expected.</summary>
    public string DateFormat { get; set; }

    /// <summary>Timestamp format expected.</summary>
    public string TimestampFormat { get; set; }

    /// <summary>Header row present.</summary>
    public bool HeaderRow { get; set; }
}
