namespace Snowflake.SnowConvert.Testbed.Generation;

using System.Collections.Generic;

/// <summary>
/// The captured conversion branch ids and ARM predicates of ONE MERGE target
/// table's DML arms.
/// </summary>
internal sealed record MergeArmProvenance(
    IReadOnlyList<string> MatchedBranchIds,
    IReadOnlyList<string> NotMatchedBranchIds,
    IReadOnlyList<string> BySourceBranchIds,
    string MatchedPredicate,
    string NotMatchedPredicate,
    string NotMatchedBySourcePredicate);
