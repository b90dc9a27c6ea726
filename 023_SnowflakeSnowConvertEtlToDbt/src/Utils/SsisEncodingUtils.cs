using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

/// <summary>
/// Helpers for SSIS header escapes and for mapping codepages to Snowflake file encodings.
/// </summary>
public static class SsisEncodingUtils
{
    /// <summary>
    /// UTF-8 is kept out of the codepage table, so IsUnsupportedCodePage tests it separately.
    /// </summary>
    public const int Utf8CodePage = 65001;

    /// <summary>
    /// Matches SSIS _xDDDD_ escapes in DelimitedText headers, where the
    /// four hex digits give a UTF-16 code unit.
    /// </summary>
    private static readonly Regex HexPattern = new(@"_x([0-9A-Fa-f]{4})_", RegexOptions.Compiled);

    /// <summary>
    /// Decodes SSIS _xDDDD_ sequences in DelimitedText headers.
    /// _x005F_ decodes to underscore; surrogate pairs (_xD83D__xDE00_) decode correctly.
    /// </summary>
    public static string Decode(string? encoded)
    {
        // Null and empty input both give an empty string, never null.
        if (string.IsNullOrEmpty(encoded))
        {
            return string.Empty;
        }

        // Exactly four hex digits always fit in one char. Each escape becomes one UTF-16 unit, so
        // a surrogate pair needs two escapes. For example, "A_x0020_B" becomes "A B", and text
        // such as "_x12_" is left as is.
        return HexPattern.Replace(encoded,
            static m => ((char)Convert.ToInt32(m.Groups[1].Value, 16)).ToString());
    }

    /// <summary>
    /// Maps an SSIS codepage to its Snowflake encoding name.
    /// </summary>
    public static bool TryMapCodePage(int codePage, out string encoding)
        => CodePageToSnowflakeEncoding.TryGetValue(codePage, out encoding!);

    /// <summary>
    /// True for codepages that are neither Unicode, nor UTF-8, nor in the
    /// supported-codepage table.
    /// </summary>
    public static bool IsUnsupportedCodePage(int codePage, bool unicode)
        => !unicode && codePage != Utf8CodePage && !CodePageToSnowflakeEncoding.ContainsKey(codePage);

    #region Codepage → Snowflake encoding

    /// <summary>
    /// Maps SSIS codepages to Snowflake encoding names.
    /// UTF-8 (65001) is not listed here.
    /// </summary>
    private static readonly Dictionary<int, string> CodePageToSnowflakeEncoding = new()
    {
        [1252] = "WINDOWS1252",
        [1200] = "UTF16",
        [1201] = "UTF16BE",
        [1250] = "WINDOWS1250",
        [1251] = "WINDOWS1251",
        [1253] = "WINDOWS1253",
        [1254] = "WINDOWS1254",
        [1255] = "WINDOWS1255",
        [1256] = "WINDOWS1256",
        [28591] = "ISO88591",
        [932] = "SHIFTJIS",
        [949] = "WINDOWS949",
        [950] = "BIG5",
        [54936] = "GB18030",
    };

    #endregion
}
