using Snowflake.SnowConvert.InfPc.AST;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Services;

/// <summary>
/// Flat-file properties captured from the exported Informatica repository.
/// </summary>
/// <param name="Delimited">The repository delimited-file flag.</param>
/// <param name="Delimiters">The configured field delimiters.</param>
/// <param name="CodePage">The source code page.</param>
/// <param name="QuoteCharacter">The configured quote character.</param>
/// <param name="SkipRows">The configured number of leading rows to skip.</param>
/// <param name="LineSequential">The configured line-sequential setting.</param>
/// <param name="StripTrailingBlanks">The configured strip-trailing-blanks setting.</param>
/// <param name="NullCharacter">The configured null character.</param>
/// <param name="NullCharType">The configured null character type.</param>
/// <param name="Repeatable">The configured repeatable setting.</param>
/// <param name="PadBytes">The configured pad bytes.</param>
public sealed record InfPcRecordedFlatFile(
    string Delimited,
    string Delimiters,
    string CodePage,
    string QuoteCharacter,
    string SkipRows,
    string? LineSequential = null,
    string? StripTrailingBlanks = null,
    string? NullCharacter = null,
    string? NullCharType = null,
    string? Repeatable = null,
    string? PadBytes = null);
