/*
 * String codes for coverage gaps, split by blank lines into three groups: baseline and mapping
 * problems; artifact, pointer, input and preparation failures; and live definition or invocation
 * checks. Each value is a public const, so its text is copied into every compiled caller. Changing
 * a value therefore means rebuilding those callers, and any text that is stored or compared
 * changes with it.
 */
namespace Snowflake.SnowConvert.Testing.Coverage.History;

public static class CoverageGap
{
    /// <summary>
    /// Same text as CoverageProcessingStatus.BaselineUnavailable, so the two cannot be told apart
    /// by value alone.
    /// </summary>
    public const string BaselineUnavailable = "baseline_unavailable";
    public const string InvalidEngineMapping = "invalid_engine_mapping";
    public const string InvalidSql = "invalid_sql";
    public const string SourceChangedSinceBaseline = "source_changed_since_baseline";

    public const string ArtifactMissing = "artifact_missing";
    public const string ArtifactRevisionInvalid = "artifact_revision_invalid";
    public const string ArtifactChecksumMismatch = "artifact_checksum_mismatch";
    public const string ArtifactIdentityMismatch = "artifact_identity_mismatch";
    public const string ArtifactSchemaUnsupported = "artifact_schema_unsupported";
    public const string ArtifactUnreadable = "artifact_unreadable";
    public const string ArtifactPathOutsideProject = "artifact_path_outside_project";
    public const string ArtifactPathSymbolicLink = "artifact_path_symbolic_link";
    public const string PointerInvalid = "pointer_invalid";
    public const string BaselinePointerInvalid = "baseline_pointer_invalid";
    public const string AnalysisInputsUnreadable = "analysis_inputs_unreadable";
    public const string AnalysisInputMismatch = "analysis_input_mismatch";
    /// <summary>
    /// These three values carry a coverage_ prefix that their constant names leave out.
    /// </summary>
    public const string InputsUnreadable = "coverage_inputs_unreadable";
    public const string InputsChangedDuringFreeze = "coverage_inputs_changed_during_freeze";
    public const string FinalUnreadable = "coverage_final_unreadable";
    public const string PreparationFailed = "coverage_preparation_failed";
    public const string UnitNotPrepared = "coverage_unit_not_prepared";

    public const string LiveDefinitionUnavailable = "live_definition_unavailable";
    public const string LiveDefinitionChangedOrUnavailable = "live_definition_changed_or_unavailable";
    public const string InvocationIdentityUnavailable = "invocation_identity_unavailable";
    public const string InvocationIdentityAmbiguous = "invocation_identity_ambiguous";
    public const string InvocationTargetMismatch = "invocation_target_mismatch";
    public const string LiveBodyDiffers = "live_body_differs";
    public const string LiveBodyParseFailure = "live_body_parse_failure";
    /// <summary>
    /// The value adds a live_body_observed_ prefix that the constant name does not have, so search
    /// by the value, not the name.
    /// </summary>
    public const string InvocationScopeUnverified = "live_body_observed_invocation_scope_unverified";
}
