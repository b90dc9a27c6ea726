/*
 * Registers the BigQuery helper UDFs as a MEF export of LanguageUdf, pairing each UDF name with
 * the SQL script that defines it. Some scripts serve several names: CENTURY_UDF, DAYNAME_LONG_UDF,
 * DAY_OF_YEAR_ISO_UDF and ISO_YEAR_PART_UDF all point at FORMAT_ELEMENTS_UDF.sql, and
 * LAX_INT64_UDF and LAX_BOOL_UDF both point at JSON_UDF.sql. The inherited Mappings property
 * builds a fresh lookup from this list on each read, removing "_UDF" and "_UDP" from every name,
 * so SAFE_DIVIDE_UDF is found under SAFE_DIVIDE. The list's initial capacity of 26 equals its
 * entry count.
 */
namespace Miberia.Snow.Common.Utils.UdfsEntities;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Utils;

/// <summary>
/// UdfHelpers for BigQuery.
/// </summary>
[Export(typeof(LanguageUdf))]
public class BQUdfs : LanguageUdf
{
    /// <summary>
    /// Public so callers can name this helper with the same spelling the Helpers entry uses;
    /// Mappings files it under NORMALIZE.
    /// </summary>
    public const string NormalizeUdfName = "NORMALIZE_UDF";
    /// <summary>
    /// Reused as the name of the SAFE_SUBSTR_UDF.sql entry; Mappings keys it as SAFE_SUBSTR.
    /// </summary>
    public const string SafeSubstrUdfName = "SAFE_SUBSTR_UDF";
    /// <summary>
    /// Has no "_UDF" suffix, so unlike most names here Mappings keys it under the full string
    /// unchanged, BQ_TO_CODE_POINTS_STRING.
    /// </summary>
    public const string ToCodePointsStringUdfName = "BQ_TO_CODE_POINTS_STRING";
    /// <summary>
    /// Likewise stays BQ_TO_CODE_POINTS_BYTES as a Mappings key, since neither "_UDF" nor "_UDP"
    /// occurs in it.
    /// </summary>
    public const string ToCodePointsBytesUdfName = "BQ_TO_CODE_POINTS_BYTES";

    /// <summary>
    /// Gets the language.
    /// </summary>
    /// <value>
    /// The language.
    /// </value>
    public override string Language => "BigQuery";

    /// <summary>
    /// Gets the helpers.
    /// </summary>
    /// <value>
    /// The helpers.
    /// </value>
    public override List<UdfHelper> Helpers { get; } = new List<UdfHelper>(26)
    {
        new UdfHelper("JSON_EXTRACT_ARRAY_UDF", "JSON_EXTRACT_ARRAY_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("SAFE_OFFSET_UDF", "SAFE_OFFSET_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("CENTURY_UDF", "FORMAT_ELEMENTS_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("DAYNAME_LONG_UDF", "FORMAT_ELEMENTS_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("DAY_OF_YEAR_ISO_UDF", "FORMAT_ELEMENTS_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("ISO_YEAR_PART_UDF", "FORMAT_ELEMENTS_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("LAX_INT64_UDF", "JSON_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("LAX_BOOL_UDF", "JSON_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("NET_IP_FROM_STRING_UDF", "NET_IP_FROM_STRING_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("JSON_VALUE_ARRAY_UDF", "JSON_VALUE_ARRAY_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("NET_IP_NET_MASK_UDF", "NET_IP_NET_MASK_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("SAFE_TIMESTAMP_SECONDS_UDF", "SAFE_TIMESTAMP_SECONDS_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("ARRAY_TO_STRING_UDF", "ARRAY_TO_STRING_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("SAFE_DIVIDE_UDF", "SAFE_DIVIDE_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("ERROR_UDF", "ERROR_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("TIMESTAMP_DIFF_UDF", "TIMESTAMP_DIFF_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("NET_IP_TO_STRING_UDF", "NET_IP_TO_STRING_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("NET_IPV4_TO_INT64_UDF", "NET_IPV4_TO_INT64_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("SAFE_ADD_UDF", "SAFE_ADD_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("SAFE_MULTIPLY_UDF", "SAFE_MULTIPLY_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("SAFE_POW_UDF", "SAFE_POW_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper(SafeSubstrUdfName, "SAFE_SUBSTR_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper("SAFE_SUBTRACT_UDF", "SAFE_SUBTRACT_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper(NormalizeUdfName, "NORMALIZE_UDF.sql", SourceLanguage.BigQuery, true),
        new UdfHelper(ToCodePointsStringUdfName, "BQ_TO_CODE_POINTS_STRING.sql", SourceLanguage.BigQuery, true),
        new UdfHelper(ToCodePointsBytesUdfName, "BQ_TO_CODE_POINTS_BYTES.sql", SourceLanguage.BigQuery, true),
    };
}
