/*
 * Decides whether an Informatica PowerCenter flat-file target can be unloaded to a Snowflake
 * stage, and builds the matching CREATE FILE FORMAT statement. CanUnload screens a target first.
 * For then reads the delimiter, text qualifier, row delimiter and fixed-width settings from the
 * target into an immutable plan. BuildFileFormatDdl turns that plan into CSV file-format options.
 * For fixed-width targets, BuildFixedWidthRecord builds one SQL expression that pads each column
 * and concatenates them into a single record. EscapeLiteral is shared by the option literals and
 * the null-character literal.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Snowflake.SnowConvert.EtlToDbt.DbtGeneration.Translations;
using Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;

namespace Snowflake.SnowConvert.EtlToDbt.InfPowerCenter.Translations;

/// <summary>
/// Plans the flat file writer <c>CREATE FILE FORMAT</c> DDL and writer options.
/// </summary>
internal sealed class InfPcFlatFileWritePlan
{
    /// <summary>
    /// These writer settings are exposed to callers. Compression matches the COMPRESSION = NONE
    /// option that the DDL below always emits.
    /// </summary>
    internal const bool Overwrite = true;
    internal const bool SingleFile = true;
    internal const string Compression = "NONE";

    private const string FileFormatTypeOption = "TYPE";
    private const string CsvFormatType = "CSV";
    private const string FieldDelimiterOption = "FIELD_DELIMITER";
    private const string FieldEnclosedByOption = "FIELD_OPTIONALLY_ENCLOSED_BY";
    private const string RecordDelimiterOption = "RECORD_DELIMITER";
    private const string CompressionOption = "COMPRESSION";
    private const string EscapeUnenclosedFieldOption = "ESCAPE_UNENCLOSED_FIELD";
    private const string NoneValue = "NONE";
    private const string AsciiNullCharType = "ASCII";
    private const string StringDataType = "string";
    private const string NStringDataType = "nstring";
    /// <summary>
    /// These are two-character escape sequences (a backslash plus a letter), not control
    /// characters. They are written with backslash doubling off, so the SQL literal carries them as
    /// escapes.
    /// </summary>
    private const string LineFeed = @"\n";
    private const string CarriageReturnLineFeed = @"\r\n";
    private const string CarriageReturn = @"\r";
    private const string Tab = @"\t";

    private static SfEmit Sf => SfEmit.Instance;
    private static SqlEmit Sql => SqlEmit.Instance;

    private InfPcFlatFileWritePlan(
        string boundStagePath,
        string fieldDelimiter,
        bool fieldDelimiterIsDefault,
        string? fieldOptionallyEnclosedBy,
        string? recordDelimiter,
        bool recordDelimiterIsRawCharacter,
        bool isFixedWidth,
        string nullCharacter,
        bool isNullCharacterRepeatable)
    {
        BoundStagePath = boundStagePath;
        FieldDelimiter = fieldDelimiter;
        FieldDelimiterIsDefault = fieldDelimiterIsDefault;
        FieldOptionallyEnclosedBy = fieldOptionallyEnclosedBy;
        RecordDelimiter = recordDelimiter;
        RecordDelimiterIsRawCharacter = recordDelimiterIsRawCharacter;
        IsFixedWidth = isFixedWidth;
        NullCharacter = nullCharacter;
        IsNullCharacterRepeatable = isNullCharacterRepeatable;
    }

    internal string BoundStagePath { get; }

    internal string FieldDelimiter { get; }

    internal bool FieldDelimiterIsDefault { get; }

    internal string? FieldOptionallyEnclosedBy { get; }

    internal string? RecordDelimiter { get; }

    internal bool RecordDelimiterIsRawCharacter { get; }

    internal bool IsFixedWidth { get; }

    /// <summary>
    /// Delimited output includes a header row; fixed-width output has none.
    /// </summary>
    internal bool IncludeHeader => !IsFixedWidth;

    private string NullCharacter { get; }

    private bool IsNullCharacterRepeatable { get; }

    /// <summary>
    /// Delimited targets always qualify. A fixed-width target needs several things: a code page
    /// that has a known encoding and is not multi-byte, an ASCII null character that is exactly one
    /// character long, and at least one column. Every column must also be a string or nstring type
    /// with a positive precision.
    /// </summary>
    internal static bool CanUnload(InfPcFlatFileTarget target)
    {
        if (target.IsDelimited)
        {
            return true;
        }

        var codePage = target.CodePage;
        return codePage is not null
            && FlatFileStageHelper.CodePageToEncoding.ContainsKey(codePage)
            && !InfPcFlatFileReadPlan.MultiByteCodePages.Contains(codePage)
            && string.Equals(target.NullCharType, AsciiNullCharType, System.StringComparison.OrdinalIgnoreCase)
            && target.NullCharacter.Length == 1
            && target.Columns.Count > 0
            && target.Columns.All(column => column.Precision > 0 && IsStringDataType(column.DataType));
    }

    internal static bool IsStringDataType(string? dataType)
        => System.String.Equals(dataType, StringDataType, System.StringComparison.OrdinalIgnoreCase)
            || System.String.Equals(dataType, NStringDataType, System.StringComparison.OrdinalIgnoreCase);

    internal static InfPcFlatFileWritePlan For(InfPcFlatFileTarget target)
    {
        // Falls back to the target Name when TableName is null.
        var path = FlatFileStageHelper.BuildInfBoundTargetLandStagePath(target.TableName ?? target.Name);

        // The target counts as using the default both when its delimiter is missing or empty
        // (which becomes a comma) and when it is an explicit ",".
        var isDefaultDelimiter = string.IsNullOrEmpty(target.Delimiter) || target.Delimiter == ",";
        var fieldDelimiter = string.IsNullOrEmpty(target.Delimiter) ? "," : target.Delimiter;

        var (recordDelimiter, recordIsRawCharacter) = DecodeRowDelimiter(target.RowDelimiter);
        // A line feed becomes null, so no RECORD_DELIMITER option is written for it. Null also
        // covers empty, unsupported or unknown codes. For example, "10" gives \n and then null,
        // while "13,10" gives \r\n, which is kept.
        var emitRecordDelimiter = recordDelimiter == LineFeed ? null : recordDelimiter;

        // The raw-character flag is kept only when a record delimiter will actually be emitted.
        return new InfPcFlatFileWritePlan(
            path,
            fieldDelimiter,
            isDefaultDelimiter,
            FlatFileStageHelper.DecodeTextQualifier(target.TextQualifier),
            emitRecordDelimiter,
            emitRecordDelimiter is not null && recordIsRawCharacter,
            isFixedWidth: !target.IsDelimited,
            target.NullCharacter,
            target.IsNullCharacterRepeatable);
    }

    /// <summary>
    /// Each field is a SQL expression paired with a width. The result is a single expression
    /// joining the padded fields with ||. The null character is escaped and quoted once, then
    /// reused for every field.
    /// </summary>
    internal string BuildFixedWidthRecord(IEnumerable<(string, int Width)> fields)
    {
        var nullCharacter = $"'{EscapeLiteral(NullCharacter)}'";
        return string.Join(" || ", fields.Select(field => BuildFixedWidthField(field.Item1, field.Width, nullCharacter)));
    }

    /// <summary>
    /// The two paths differ when the value is NULL. Take width 3 and null character '*'. In the
    /// repeatable case, RPAD of NULL is NULL, so NVL substitutes '***'; a value of 'ab' gives 'ab
    /// '. Otherwise NULL is first replaced by a single '*' and then padded, giving '*  '.
    /// </summary>
    private string BuildFixedWidthField(string value, int width, string nullCharacter)
    {
        if (IsNullCharacterRepeatable)
        {
            return $"NVL(RPAD({value}, {width}, ' '), REPEAT({nullCharacter}, {width}))";
        }

        return $"RPAD(NVL({value}, {nullCharacter}), {width}, ' ')";
    }

    /// <summary>
    /// The raw value is a list of decimal character codes separated by commas. Known line-break and
    /// tab sequences map to escape strings. "9,10" deliberately gives no delimiter.
    /// </summary>
    private static (string? Delimiter, bool IsRawCharacter) DecodeRowDelimiter(string? rawDelimiter)
    {
        if (string.IsNullOrEmpty(rawDelimiter))
        {
            return (null, false);
        }

        switch (rawDelimiter)
        {
            case "10":
                return (LineFeed, false);
            case "13,10":
                return (CarriageReturnLineFeed, false);
            case "13":
                return (CarriageReturn, false);
            case "9":
                return (Tab, false);
            case "9,10":
                return (null, false);
        }

        // Any other single code from 1 to 127 becomes that literal character, flagged as raw; for
        // example, "59" gives ";". Non-numeric input, codes outside that range and other code
        // lists all give null.
        return int.TryParse(rawDelimiter, out var code) && code >= 1 && code <= 127
            ? (((char)code).ToString(), true)
            : (null, false);
    }

    internal string BuildFileFormatDdl(string fileFormatName)
    {
        // Uses IF NOT EXISTS without OR REPLACE, so an existing file format with the same name is
        // left unchanged.
        var create = Sf.CreateFileFormat(
            Sql.SimpleName(fileFormatName),
            orReplace: null,
            ifNotExist: Sql.IfNotExists(true),
            options: BuildFileFormatOptions());

        // The statement is pretty-printed, and trailing whitespace is trimmed from the resulting
        // text.
        return Miberia.Snow.Common.CommonUtils.PrettyPrint(Sf.Stat(create, true), null, true, false, null).TrimEnd();
    }

    private List<SqlNameExprValue> BuildFileFormatOptions()
    {
        // For fixed-width output, the field delimiter, enclosure and escape are all NONE. The
        // single concatenated record built by BuildFixedWidthRecord is therefore written without
        // separators or quoting, and there is no header (see IncludeHeader).
        if (IsFixedWidth)
        {
            return new List<SqlNameExprValue>(5)
            {
                Option(FileFormatTypeOption, CsvFormatType),
                Keyword(FieldDelimiterOption, NoneValue),
                Keyword(FieldEnclosedByOption, NoneValue),
                Keyword(EscapeUnenclosedFieldOption, NoneValue),
                Keyword(CompressionOption, NoneValue),
            };
        }

        // Options for delimited output keep this order: TYPE, FIELD_DELIMITER, the optional
        // enclosure, the optional record delimiter, then COMPRESSION.
        List<SqlNameExprValue> options = new()
        {
            Option(FileFormatTypeOption, CsvFormatType),
            Option(FieldDelimiterOption, FieldDelimiter),
        };

        if (FieldOptionallyEnclosedBy is not null)
        {
            options.Add(Option(FieldEnclosedByOption, FieldOptionallyEnclosedBy));
        }

        if (RecordDelimiter is not null)
        {
            // Escape sequences such as \r\n are passed with backslash doubling off, so they stay
            // escapes. A raw character is escaped normally, so a literal backslash delimiter would
            // be doubled.
            options.Add(Option(RecordDelimiterOption, RecordDelimiter, escapeBackslash: RecordDelimiterIsRawCharacter));
        }

        options.Add(Keyword(CompressionOption, NoneValue));

        return options;
    }

    /// <summary>
    /// Emits the value as a bare keyword such as NONE, whereas Option emits a quoted, escaped
    /// string literal.
    /// </summary>
    private static SqlNameExprValue Keyword(string name, string keyword)
        => Sf.NameExprValue(Sql.SimpleName(name), true, Sql.SingleNameExpr(keyword));

    private static SqlNameExprValue Option(string name, string value, bool escapeBackslash = true)
        => Sf.NameExprValue(Sql.SimpleName(name), true, Sql.LiteralExpr(Sql.Literal(EscapeLiteral(value, escapeBackslash))));

    /// <summary>
    /// Escapes a value for a single-quoted SQL literal: doubles single quotes and, when
    /// <paramref name="escapeBackslash"/> is set, doubles backslashes. Escape sequences such as
    /// <c>\n</c> in <c>RECORD_DELIMITER</c> are passed with backslash doubling turned off.
    /// </summary>
    internal static string EscapeLiteral(string value, bool escapeBackslash = true)
    {
        // Example: with escaping on, a'b\ becomes a''b\\. Both replacements only ever double
        // characters, so the order of the two steps does not change the result.
        var escaped = value;
        if (escapeBackslash)
        {
            escaped = escaped.Replace(@"\", @"\\");
        }

        return escaped.Replace("'", "''");
    }
}
