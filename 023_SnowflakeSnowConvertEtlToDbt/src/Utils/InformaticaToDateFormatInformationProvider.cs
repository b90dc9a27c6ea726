using System;
using System.Collections.Generic;
using System.Text.RegularExpressions;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

// Written from its callers (InformaticaExpressionTranslator's TO_DATE and IS_DATE): no file held it.
/// <summary>
/// Maps an Informatica TO_DATE format to a Snowflake TRY_TO_DATE / TRY_TO_TIMESTAMP format; elements Snowflake
/// cannot parse are listed as unsupported.
/// </summary>
public class InformaticaToDateFormatInformationProvider : IFormatTransformationsInformationProvider
{
    private static readonly Regex TimeFormatElementsRegex = new("HH|MI|SS|MS|US|NS|AM|PM", RegexOptions.IgnoreCase);

    public RegexOptions DefaultCaseOption => RegexOptions.IgnoreCase;

    public Dictionary<string, string> DirectFormatMappings { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        { "HH", "HH12" },
        { "MONTH", "MMMM" },
        { "NS", "FF9" },
        { "MS", "FF3" },
        { "US", "FF6" },
    };

    public Dictionary<string, string> AmbiguousFormatElementsMatchingRegex { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        { "HH", "HH(?![12])" },
        { "MS", "(?<!M)MS" },
        { "Y", "(?<![YD])Y(?!Y)" },
        { "YYY", "(?<!Y)YYY(?!Y)" },
        { "W", "(?<!W)W(?!W)" },
        { "DAY", "(?<!D)DAY" },
        { "DDD", "(?<!D)DDD(?!D)" },
    };

    public HashSet<string> UnsupportedFormatElements { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        "J", "SSSSS", "DDD", "DAY", "Y", "YYY", "W", "WW", "Q",
    };

    /// <summary>True when the format (outside double-quoted text) has an hour, minute, second, fraction or AM/PM element.</summary>
    public bool HasTimeFormatElements(string format) =>
        TimeFormatElementsRegex.IsMatch(FormatTransformer.MaskQuotedText(format));
}
