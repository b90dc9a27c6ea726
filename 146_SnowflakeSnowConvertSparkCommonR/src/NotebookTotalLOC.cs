/*
 * Lines of code per language; Total is their sum as of the last SetTotal call and stays zero
 * before any call.
 */
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.SparkCommon.Reports;

[ExcludeFromCodeCoverage]
public class NotebookTotalLOC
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
