/*
 * Registers the Druid helper UDFs as a MEF export of LanguageUdf. All six names are public
 * constants and all load from one shared script. Through the inherited Mappings property, each
 * name loses its "_UDF" part, so IPV4_PARSE_UDF is looked up as IPV4_PARSE and
 * HUMAN_READABLE_DECIMAL_FORMAT_UDF as HUMAN_READABLE_DECIMAL_FORMAT.
 */
namespace Miberia.Snow.Common.Utils.UdfsEntities;

using System.Collections.Generic;
using System.ComponentModel.Composition;
using Miberia.Snow.Common.Utils;

/// <summary>
/// UdfHelpers for Druid.
/// </summary>
[Export(typeof(LanguageUdf))]
public class DrUdfs : LanguageUdf
{
    public const string HumanReadableBinaryByteFormatUdf = "HUMAN_READABLE_BINARY_BYTE_FORMAT_UDF";
    public const string HumanReadableDecimalByteFormatUdf = "HUMAN_READABLE_DECIMAL_BYTE_FORMAT_UDF";
    public const string HumanReadableDecimalFormatUdf = "HUMAN_READABLE_DECIMAL_FORMAT_UDF";
    public const string Ipv4ParseUdf = "IPV4_PARSE_UDF";
    public const string Ipv4StringifyUdf = "IPV4_STRINGIFY_UDF";
    public const string Ipv4MatchUdf = "IPV4_MATCH_UDF";
    /// <summary>
    /// Every Druid helper entry points at this one file, so renaming it here moves all six
    /// together.
    /// </summary>
    private const string HelperFile = "MISCELLANEOUS_FUNCTIONS_UDF.sql";

    /// <summary>
    /// Gets the language.
    /// </summary>
    /// <value>
    /// The language.
    /// </value>
    public override string Language => "Druid";

    /// <summary>
    /// Gets the helpers.
    /// </summary>
    /// <value>
    /// The helpers.
    /// </value>
    public override List<UdfHelper> Helpers { get; } = new List<UdfHelper>(6)
    {
        new UdfHelper(HumanReadableBinaryByteFormatUdf, HelperFile, SourceLanguage.Druid, true),
        new UdfHelper(HumanReadableDecimalByteFormatUdf, HelperFile, SourceLanguage.Druid, true),
        new UdfHelper(HumanReadableDecimalFormatUdf, HelperFile, SourceLanguage.Druid, true),
        new UdfHelper(Ipv4ParseUdf, HelperFile, SourceLanguage.Druid, true),
        new UdfHelper(Ipv4StringifyUdf, HelperFile, SourceLanguage.Druid, true),
        new UdfHelper(Ipv4MatchUdf, HelperFile, SourceLanguage.Druid, true),
    };
}
