using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.DataStage;

/// <summary>
/// Decides what the PRE assessment does with a <c>.dsx</c> file, using only the
/// number of root units the file declares.
///
/// Only project-arranged files - exactly one Job or one Shared Container at
/// the root - are collected. Zero units means there is nothing to collect.
/// Multi-unit files are reported as unarranged.
/// </summary>
public static class DataStageArrangementGate
{
    /// <summary>
    /// Only Collect leads to registration; the two skip values differ only in whether the file is
    /// reported.
    /// </summary>
    public enum DataStageCollectionDecision
    {
        /// <summary>Exactly one root unit: register it and arm statement capture.</summary>
        Collect,

        /// <summary>No root unit at all: nothing to collect.</summary>
        SkipSilently,

        /// <summary>Multiple units: the file is not project-arranged.</summary>
        SkipUnarranged,
    }

    /// <summary>
    /// Counts the root units among the file's declared records: Jobs and
    /// Shared Containers only - other records are not units at all.
    /// </summary>
    public static int CountUnits(
        IEnumerable<DsxTopLevelElement> topLevelElements
    ) => topLevelElements.Count(element =>
        element is DsxJob or DsxSharedContainer);

    /// <summary>
    /// Maps a unit count to a decision: 0 skips silently, 1 collects, anything else (2 or more) is
    /// reported as unarranged.
    /// </summary>
    public static DataStageCollectionDecision Evaluate(int unitCount) => unitCount switch
    {
        0 => DataStageCollectionDecision.SkipSilently,
        1 => DataStageCollectionDecision.Collect,
        _ => DataStageCollectionDecision.SkipUnarranged,
    };
}
