/*
 * An immutable row of preformatted strings that pairs a name with its warning, conversion error
 * and parsing error figures for an issues breakdown table.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

[ExcludeFromCodeCoverage]
public class IssuesBreakdownTableRow
{
    public IssuesBreakdownTableRow(string name, string warnings, string conversionErrors, string parsingErrors)
    {
        Name = name;
        Warnings = warnings;
        ConversionErrors = conversionErrors;
        ParsingErrors = parsingErrors;
    }

    public string Name { get; }

    public string Warnings { get; }

    public string ConversionErrors { get;  }

    public string ParsingErrors {  get; }
}
