/*
 * Cell counts per language; Total changes only when SetTotal runs, so call it after the last
 * setter change.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

[ExcludeFromCodeCoverage]
public class NotebookTotalCells
{
    public int Python { get; set; }
    public int Scala { get; set; }
    public int Sql { get; set; }
    public int Total { get; private set; }

    public void SetTotal()
    {
        Total = Python + Scala + Sql;
    }
}
