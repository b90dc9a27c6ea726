namespace Snowflake.SnowConvert.EtlToDbt.Models.DataStageSpecific;

/// <summary>
/// One output column from the DataStage <c>XPivot</c> processor's vertical pivot cmphrase. Three shapes:
/// <list type="bullet">
/// <item><description>Category header (<c>outputType == "1"</c>): emits a column literal equal to the category value, named by the value slot (e.g., <c>'val1' AS value1</c>).</description></item>
/// <item><description>Pivot output (<c>outputType == "2"</c>): emits an indexed positional value (<c>value1</c>, <c>value2</c>, …).</description></item>
/// <item><description>Pass-through group column (<c>outputType == "0"</c>): emits a plain column reference.</description></item>
/// </list>
/// </summary>
public sealed record DsxPxPivotVerticalOutputColumn(
    string OutputName,
    bool IsPivotValue,
    string BaseValueName,
    int? PositionIndex,
    string PassThroughSourceName);
