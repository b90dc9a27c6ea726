using System.Diagnostics.CodeAnalysis;
using Miberia.Common.Contracts.AssessmentModel.Enums;
using Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Assessment;

[ExcludeFromCodeCoverage]
public class ReaderWriterFormatInfo
{
    /// <summary>
    /// Starts as Undefined until a reader or writer format is recognized.
    /// </summary>
    public ReaderWriterFormat Format { get; set; } = ReaderWriterFormat.Undefined;

    public ReaderWriterFormatInfo()
    {
    }

    public ReaderWriterFormatType FormatType { get; set; }

    public bool IsFormatSupported { get; set; }

    public AccessMode AccessMode { get; set; }

    /// <summary>
    /// true : It is a literal string reference to the table (e.g. "db.schema.table")
    /// false: It is a variable or expression that contains the table name (e.g. "tableNameVar")
    /// </summary>
    public bool IsLiteral { get; set; }

    /// <summary>
    /// Element name as appears in code (e.g. "db.schema.table") If IsLiteral is false, this could be a variable name or an expression.
    /// </summary>
    public string ElementName { get; set; }

    /// <summary>
    /// Option text is stored as given; sensitive values are expected to be cleaned through
    /// ReaderWriterOptionsUtils before reporting.
    /// </summary>
    public string OptionSettings { get; set; }
}
