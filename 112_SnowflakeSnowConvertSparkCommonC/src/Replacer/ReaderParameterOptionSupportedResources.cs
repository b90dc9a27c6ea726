/*
 * Answers two questions for each reader format. First, is a Snowflake-style option name supported
 * (the first four sets)? Second, does a Spark reader option name have a known equivalent (the four
 * equivalence maps)? Both per-format tables share ReaderWriterFormat keys, and any format that is
 * not a key, such as Xml, counts as unsupported. The option-name sets ignore case. The equivalence
 * maps use the default comparer, so Spark names must match exactly, as in "dateFormat". In the
 * maps, a null value marks an option that is recognised but has no equivalent.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using Snowflake.SnowConvert.SparkCommon.Contracts;

namespace Snowflake.SnowConvert.SparkCommon.Contracts.Replacer;

[ExcludeFromCodeCoverage]
public static class ReaderParameterOptionSupportedResources
{
    /// <summary>
    /// Ordinal ignore-case lookup makes "field_delimiter" and "FIELD_DELIMITER" match the same
    /// entry.
    /// </summary>
    private static readonly HashSet<string> CsvParameterOptionSupported = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "BINARY_FORMAT",
        "COMPRESSION",
        "DATE_FORMAT",
        "EMPTY_FIELD_AS_NULL",
        "ENCODING",
        "ERROR_ON_COLUMN_COUNT_MISMATCH",
        "ESCAPE",
        "ESCAPE_UNENCLOSED_FIELD",
        "FIELD_DELIMITER",
        "FIELD_OPTIONALLY_ENCLOSED_BY",
        "FILE_EXTENSION",
        "NULL_IF",
        "RECORD_DELIMITER",
        "REPLACE_INVALID_CHARACTERS",
        "SKIP_BLANK_LINES",
        "SKIP_BYTE_ORDER_MARK",
        "SKIP_HEADER",
        "TIMESTAMP_FORMAT",
        "TIME_FORMAT",
        "TRIM_SPACE",
    };

    private static readonly HashSet<string> JsonParameterOptionSupported = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "ALLOW_DUPLICATE",
        "BINARY_FORMAT",
        "COMPRESSION",
        "DATE_FORMAT",
        "ENABLE_OCTAL",
        "FILE_EXTENSION",
        "IGNORE_UTF8_ERRORS",
        "NULL_IF",
        "REPLACE_INVALID_CHARACTERS",
        "SKIP_BYTE_ORDER_MARK",
        "STRIP_NULL_VALUES",
        "STRIP_OUTER_ARRAY",
        "TIMESTAMP_FORMAT",
        "TIME_FORMAT",
        "TRIM_SPACE",
    };

    private static readonly HashSet<string> OrcParameterOptionSupported = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "NULL_IF",
        "TRIM_SPACE",
    };

    private static readonly HashSet<string> ParquetParameterOptionSupported = new HashSet<string>(StringComparer.OrdinalIgnoreCase)
    {
        "BINARY_AS_TEXT",
        "COMPRESSION",
        "NULL_IF",
        "SNAPPY_COMPRESSION",
        "TRIM_SPACE",
    };

    /// <summary>
    /// Links each format to its set; lookups for a format missing here find no set and return
    /// false.
    /// </summary>
    private static readonly Dictionary<ReaderWriterFormat, HashSet<string>> ParameterOptionSupportedList = new()
    {
        { ReaderWriterFormat.Csv, CsvParameterOptionSupported },
        { ReaderWriterFormat.Json, JsonParameterOptionSupported },
        { ReaderWriterFormat.Orc, OrcParameterOptionSupported },
        { ReaderWriterFormat.Parquet, ParquetParameterOptionSupported },
    };

    /// <summary>
    /// Looks up the set for the format and tests membership; for example, Orc with "null_if" is
    /// true, and Orc with "COMPRESSION" is false.
    /// </summary>
    public static bool IsParameterSupportedOption(ReaderWriterFormat format, string parameterOption)
    {
        ParameterOptionSupportedList.TryGetValue(format, out var option);
        return option != null && option.Contains(parameterOption);
    }

    /// <summary>
    /// Maps Spark CSV option names to target names. The target names are not checked against
    /// CsvParameterOptionSupported, so "comment" maps to "COMMENT", a name that
    /// IsParameterSupportedOption rejects for Csv.
    /// </summary>
    private static readonly Dictionary<string, string> CvsOptionEquivalents = new Dictionary<string, string>
    {
        ["sep"] = "FIELD_DELIMITER",
        ["encoding"] = "ENCODING",
        ["quote"] = "FIELD_OPTIONALLY_ENCLOSED_BY",
        ["escape"] = "ESCAPE",
        ["comment"] = "COMMENT",
        ["dateFormat"] = "DATE_FORMAT",
        ["timestampFormat"] = "TIMESTAMP_FORMAT",
        ["charToEscapeQuoteEscaping"] = "ESCAPE_UNENCLOSED_FIELD",
        ["lineSep"] = "RECORD_DELIMITER",
        ["compression"] = "COMPRESSION",
        ["quoteAll"] = null,
        ["escapeQuotes"] = null,
        ["inferSchema"] = null,
        ["enforceSchema"] = null,
        ["ignoreLeadingWhiteSpace"] = null,
        ["ignoreTrailingWhiteSpace"] = null,
        ["nullValue"] = null,
        ["nanValue"] = null,
        ["positiveInf"] = null,
        ["negativeInf"] = null,
        ["timestampNTZFormat"] = null,
        ["maxColumns"] = null,
        ["maxCharsPerColumn"] = null,
        ["mode"] = null,
        ["columnNameOfCorruptRecord"] = null,
        ["multiLine"] = null,
        ["samplingRatio"] = null,
        ["emptyValue"] = null,
        ["locale"] = null,
        ["unescapedQuoteHandling"] = null,
        ["header"] = null,
    };

    private static readonly Dictionary<string, string> JsonOptionEquivalents = new Dictionary<string, string>
    {
        ["dateFormat"] = "DATE_FORMAT",
        ["timestampFormat"] = "TIMESTAMP_FORMAT",
        ["compression"] = "COMPRESSION",
        ["timeZone"] = null,
        ["primitivesAsString"] = null,
        ["prefersDecimal"] = null,
        ["allowComments"] = null,
        ["allowUnquotedFieldNames"] = null,
        ["allowSingleQuotes"] = null,
        ["allowNumericLeadingZero"] = null,
        ["allowBackslashEscapingAnyCharacter"] = null,
        ["mode"] = null,
        ["columnNameOfCorruptRecord"] = null,
        ["timestampNTZFormat"] = null,
        ["multiLine"] = null,
        ["allowUnquotedControlChars"] = null,
        ["encoding"] = null,
        ["lineSep"] = null,
        ["samplingRatio"] = null,
        ["dropFieldIfAllNull"] = null,
        ["locale"] = null,
        ["allowNonNumericNumbers"] = null,
        ["ignoreNullFields"] = null,
    };

    /// <summary>
    /// Both ORC entries are recognised but have no equivalent, so each lookup yields a null value.
    /// </summary>
    private static readonly Dictionary<string, string> OrcOptionEquivalents = new Dictionary<string, string>
    {
        ["mergeSchema"] = null,
        ["compression"] = null,
    };

    private static readonly Dictionary<string, string> ParquetOptionEquivalents = new Dictionary<string, string>
    {
        ["compression"] = "COMPRESSION",
        ["datetimeRebaseMode"] = null,
        ["int96RebaseMode"] = null,
        ["mergeSchema"] = null,
    };

    private static readonly Dictionary<ReaderWriterFormat, Dictionary<string, string>> ParameterOptionEquivalentList = new()
    {
        { ReaderWriterFormat.Csv, CvsOptionEquivalents },
        { ReaderWriterFormat.Json, JsonOptionEquivalents },
        { ReaderWriterFormat.Orc, OrcOptionEquivalents },
        { ReaderWriterFormat.Parquet, ParquetOptionEquivalents },
    };

    /// <summary>
    /// True when the name is a key, even if its equivalent is null; because matching is
    /// case-sensitive, "Sep" is false for Csv where "sep" is true.
    /// </summary>
    public static bool SupportedDataFrameReaderOption(ReaderWriterFormat format, string parameterOption)
    {
        ParameterOptionEquivalentList.TryGetValue(format, out var option);
        return option != null && option.ContainsKey(parameterOption);
    }

    /// <summary>
    /// Returns a dictionary with one entry for a known option and an empty dictionary otherwise.
    /// For example, Csv with "sep" gives {sep: FIELD_DELIMITER}, Csv with "header" gives {header:
    /// null}, and Csv with "Sep" gives an empty dictionary.
    /// </summary>
    public static Dictionary<string, string> GetDataFrameReaderOption(ReaderWriterFormat format, string parameterOption)
    {
        var option = new Dictionary<string, string>();
        ParameterOptionEquivalentList.TryGetValue(format, out var parameterOptionEquivalentList);

        if (SupportedDataFrameReaderOption(format, parameterOption))
        {
            // This is reached only when the earlier check found the format's map, so
            // parameterOptionEquivalentList is not null here.
            option.Add(parameterOption, parameterOptionEquivalentList[parameterOption]);
        }

        return option;
    }
}
