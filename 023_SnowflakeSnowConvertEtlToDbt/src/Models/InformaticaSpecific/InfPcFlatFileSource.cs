/*
 * Carries the read settings of a flat-file source as plain mutable properties: delimiter, code
 * page, text qualifier, skipped rows, null-character handling, padding, trailing-blank stripping
 * and the file name or expression to read. The source columns sit next to a separate list of
 * physical field layouts, and a flag records when session layouts disagree.
 */
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;

namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

/// <summary>
/// A flat-file source, read from a flat-file source definition.
/// </summary>
public class InfPcFlatFileSource : Source
{
    /// <summary>
    /// With IsDelimited also defaulting to true, an instance that is never configured describes a
    /// comma-separated file with no qualifier, read with the MS1252 code page.
    /// </summary>
    public string Delimiter { get; set; } = ",";
    public string CodePage { get; set; } = "MS1252";
    public string TextQualifier { get; set; } = "NONE";
    public int SkipRows { get; set; }
    public bool IsLineSequential { get; set; }
    public bool IsNullCharacterRepeatable { get; set; }
    public string NullCharacter { get; set; } = string.Empty;
    public string NullCharType { get; set; } = string.Empty;
    public bool IsDelimited { get; set; } = true;
    public int PadBytes { get; set; }
    public bool StripTrailingBlanks { get; set; }
    public List<Column> SourceColumns { get; set; } = [];
    public List<InfPcFlatFileFieldLayout> FieldLayouts { get; set; } = [];
    public bool HasDisagreeingSessionLayouts { get; set; }
    public string? SourceFileName { get; set; }
    public string? SourceFileExpression { get; set; }
    public string? PerSessionSourceFileKey { get; set; }
    public string? SourceInstanceName { get; set; }
    public string? SourceFolderName { get; set; }
    public bool IsIndirectListFile { get; set; }
}
