namespace Snowflake.SnowConvert.EtlToDbt.Models;

/// <summary>
/// The PivotUsage values of an SSIS Pivot input column (<see cref="SsisPivotInputColumn.Usage"/>), as
/// SsisPivotConfigurator reads them: 0 passes the column through, 1 is the set key, 2 the pivot key and
/// 3 the pivot value. Written from its caller, SsisPivotPlanBuilder.
/// </summary>
public static class SsisPivotInputUsage
{
    public const int Passthrough = 0;
    public const int SetKey = 1;
    public const int PivotKey = 2;
    public const int PivotValue = 3;
}
