/*
 * Holds the write settings of a flat-file target on top of the shared target fields. The delimiter
 * defaults to a comma and the file counts as delimited unless set otherwise, while code page,
 * qualifier, row delimiter and escape character stay null when not given.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// A flat-file target transformation.
/// </summary>
public class InfPcFlatFileTarget : TargetTransformation
{
    public const string DefaultDelimiter = ",";

    public string Delimiter { get; set; } = DefaultDelimiter;
    public string? CodePage { get; set; }
    public string? TextQualifier { get; set; }
    public string? RowDelimiter { get; set; }
    public string? EscapeCharacter { get; set; }
    public bool AppendIfExists { get; set; }
    public string NullCharacter { get; set; } = string.Empty;
    public string NullCharType { get; set; } = string.Empty;
    public bool IsNullCharacterRepeatable { get; set; } = false;

    public bool IsDelimited { get; set; } = true;
}
