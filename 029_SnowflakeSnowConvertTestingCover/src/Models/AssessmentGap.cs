/*
 * Snake_case assessment gap codes, split by blank lines into a single structural code, analysis
 * limits, absorption, mapping and evidence shortfalls, and removal by fix.
 */
namespace Snowflake.SnowConvert.Testing.Coverage.Models;

public static class AssessmentGap
{
    public const string Structural = "structural";

    public const string ParseFailure = "parse_failure";
    public const string DynamicSql = "dynamic_sql";
    public const string IncompleteCollection = "incomplete_collection";
    public const string NestedCallOwnershipUnverified = "nested_call_ownership_unverified";
    public const string Unsupported = "unsupported";

    /// <summary>
    /// Same text as MappingPairKind.Absorbed; Unsupported above likewise equals
    /// MappingPairKind.Unsupported.
    /// </summary>
    public const string Absorbed = "absorbed";

    /// <summary>
    /// The codes from here through HeuristicOrUnverifiedMapping concern mapping, ownership and
    /// evidence rather than source analysis.
    /// </summary>
    public const string MissingMappingOrKey = "missing_mapping_or_key";
    public const string MissingTargetObligations = "missing_target_obligations";
    public const string DuplicateTargetOccurrences = "duplicate_target_occurrences";
    public const string AmbiguousOwnership = "ambiguous_ownership";
    public const string InvocationEvidenceUnavailable = "invocation_evidence_unavailable";
    public const string ActionEvidenceRequired = "action_evidence_required";
    public const string HeuristicOrUnverifiedMapping = "heuristic_or_unverified_mapping";

    public const string RemovedByFix = "removed_by_fix";
}
