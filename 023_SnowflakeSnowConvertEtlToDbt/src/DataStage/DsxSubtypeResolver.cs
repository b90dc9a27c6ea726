using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Resolves the most specific stage-type string on a DSX stage record. The StageType
/// property wins over OLEType unless it is missing, equal to OLEType, or the generic
/// CJobActivity type; in those cases OLEType is returned.
/// </summary>
public static class DsxSubtypeResolver
{
    private const string GenericJobActivityStageType = "CJobActivity";

    public static string? Resolve(DsxRecord record)
    {
        var oleType = record.Property("OLEType");
        var stageType = record.Property("StageType");

        // CJobActivity is too generic to be useful, so OLEType is used instead. If both properties
        // are missing the result is null.
        return stageType is null || stageType == oleType || stageType == GenericJobActivityStageType
            ? oleType
            : stageType;
    }
}
