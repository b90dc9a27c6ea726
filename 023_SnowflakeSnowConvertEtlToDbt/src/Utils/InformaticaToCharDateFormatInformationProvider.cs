using System;
using System.Collections.Generic;
using Miberia.Snow.Common.Utils.FormatTransformer;

namespace Snowflake.SnowConvert.EtlToDbt.Utils;

// Written from its caller (InformaticaExpressionTranslator's TO_CHAR of a date): no file held it.
/// <summary>
/// Informatica's TO_CHAR date format elements are the ANSI/Oracle ones, so the ANSI provider's tables
/// are kept; only the fraction elements and RR differ.
/// </summary>
public class InformaticaToCharDateFormatInformationProvider : AnsiToCharFormatTransformationInformationProvider
{
    public InformaticaToCharDateFormatInformationProvider()
    {
        // DY (abbreviated day name) is mapped as Oracle's provider (186) maps it, so its Y is not read as a year.
        FormatElementsToFunctionMappings.Add("DY", "DAYNAME_SHORT_UDF");
        CaseSensitiveFormatElements.Add("DY");
        AmbiguousFormatElementsMatchingRegex.Add("DY", "(?<!D)DY(?!Y)");
    }

    public override Dictionary<string, string> DirectFormatMappings { get; } = new(StringComparer.OrdinalIgnoreCase)
    {
        { "HH", "HH12" },
        { "MS", "FF3" },
        { "US", "FF6" },
        { "NS", "FF9" },
        { "RR", "YY" },
    };
}
