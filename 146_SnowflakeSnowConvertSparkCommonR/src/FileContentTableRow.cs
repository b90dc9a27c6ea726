/*
 * Row of the file content table that stores name, file count and file percentage, showing '-' in
 * place of zero values.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

[ExcludeFromCodeCoverage]
public class FileContentTableRow
{

    public FileContentTableRow(string name, string countOfFiles, string percentageOfFiles)
    {
        Name = name;
        // "0", "0.0" and "0.00%" become '-', so a row with no files shows dashes; the name is kept
        // as given.
        CountOfFiles = DefaultSummaryInformation.IsZero(countOfFiles) ? DefaultSummaryInformation.DefaultValue : countOfFiles;
        PercentageOfFiles = DefaultSummaryInformation.IsZero(percentageOfFiles) ? DefaultSummaryInformation.DefaultValue : percentageOfFiles;
    }
    public string Name { get; }

    public string CountOfFiles { get; }
    public string PercentageOfFiles { get; }

}
