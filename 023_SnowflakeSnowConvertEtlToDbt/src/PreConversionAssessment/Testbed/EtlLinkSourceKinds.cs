using Snowflake.Etl.AST.Mining;

namespace Snowflake.SnowConvert.EtlToDbt.PreConversionAssessment.Testbed;

/// <summary>
/// Link source kinds the mining reads as one set. Written from its caller (EtlInsertTargetCollector;
/// no file of the first commit held it).
/// </summary>
public static class EtlLinkSourceKinds
{
    /// <summary>
    /// The kinds of a link leaving a source whose column the feed copies as is: a table, a file or
    /// a PowerCenter source definition. A source reading its SQL command's result is not one; the
    /// insert-target walk ends at it.
    /// </summary>
    public const EtlMiningSourceKind CopyEdges =
        EtlMiningSourceKind.Table | EtlMiningSourceKind.File | EtlMiningSourceKind.Source;
}
