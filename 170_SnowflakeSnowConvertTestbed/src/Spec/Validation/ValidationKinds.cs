/*
 * Twenty-five identifiers for validation issue kinds. Each value is its member name in snake_case,
 * so a new kind that keeps this pattern matches the rest.
 */
namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

internal static class ValidationKinds
{
    /// <summary>
    /// Kinds about parent tables and the shape of foreign keys, including cycles.
    /// </summary>
    internal const string MissingParentTable = "missing_parent_table";
    internal const string UnresolvedParentReference = "unresolved_parent_reference";
    internal const string MissingParentColumn = "missing_parent_column";
    internal const string ParentMissingKey = "parent_missing_key";
    internal const string FkReferencesNonKey = "fk_references_non_key";
    internal const string FkArityMismatch = "fk_arity_mismatch";
    internal const string FkCycle = "fk_cycle";
    internal const string FkCycleNotNull = "fk_cycle_not_null";
    /// <summary>
    /// Type mismatches for declared foreign keys, inferred foreign keys, enrichments and bindings.
    /// </summary>
    internal const string FkTypeMismatch = "fk_type_mismatch";
    internal const string InferredFkTypeMismatch = "inferred_fk_type_mismatch";
    internal const string EnrichmentTypeMismatch = "enrichment_type_mismatch";
    internal const string BindingTypeMismatch = "binding_type_mismatch";
    /// <summary>
    /// Kinds about lookups and computed keys that cannot be bound.
    /// </summary>
    internal const string LookupNoOverlap = "lookup_no_overlap";
    internal const string ComputedKeyUnbindable = "computed_key_unbindable";
    internal const string LookupEndpointUnresolved = "lookup_endpoint_unresolved";
    /// <summary>
    /// Kinds about enum domains, must-include values and check constraints.
    /// </summary>
    internal const string EmptyEnumDomain = "empty_enum_domain";
    internal const string MustIncludeOutsideEnum = "must_include_outside_enum";
    internal const string CheckAllClausesDropped = "check_all_clauses_dropped";
    internal const string MustIncludeViolatesCheck = "must_include_violates_check";
    internal const string CheckNotEvaluable = "check_not_evaluable";
    /// <summary>
    /// Kinds about nullability and correlated groups.
    /// </summary>
    internal const string NullableContradictsNotNull = "nullable_contradicts_not_null";
    internal const string AllNullRequired = "all_null_required";
    internal const string CorrelatedGroupUnbindable = "correlated_group_unbindable";
    /// <summary>
    /// Kinds about frozen parent keys and frozen temporal alignment.
    /// </summary>
    internal const string FrozenParentKeysUnusable = "frozen_parent_keys_unusable";
    internal const string FrozenTemporalAlignmentViolated = "frozen_temporal_alignment_violated";
}
