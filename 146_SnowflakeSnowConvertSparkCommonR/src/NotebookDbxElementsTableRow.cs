/*
 * An immutable table row of display strings giving an element, its usage count and its file
 * percentage.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

[ExcludeFromCodeCoverage]
public class NotebookDbxElementsTableRow
{
    public NotebookDbxElementsTableRow(string element, string usages, string percentFiles)
    {
        Element = element;
        Usages = usages;
        PercentFiles = percentFiles;
    }

    public string Element { get; }

    public string Usages { get; }

    public string PercentFiles { get; }
}
