using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Identifies the records of a DSX job representing a pipeline stage. A stage either carries
/// a `StageType` property or has `OLEType="CContainerStage"`. Centralising the
/// StageType-or-OLEType check keeps the policy in one place instead of scattering the
/// predicate across every classifier and resolver that needs it.
/// </summary>
public static class DsxStageRecordFilter
{
    /// <summary>Returns <c>true</c> when <paramref name="record"/> is a stage record. The
    /// job's ROOT record is not a stage, so it is excluded up front.</summary>
    public static bool IsStage(DsxRecord record)
    {
        // The ROOT check runs first so that a ROOT record is excluded even when it carries a
        // StageType or OLEType property.
        if (DsxRootRecordFinder.IsRoot(record))
        {
            return false;
        }

        // An empty StageType string still counts as present; only a missing property fails this
        // test.
        return record.Property("StageType") != null
               || record.Property("OLEType") == "CContainerStage";
    }
}
