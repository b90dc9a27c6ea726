/*
 * Translates a validation kind string into a severity label and a Remediation by trying four
 * category-specific switch expressions in turn. These cover FK gaps, type conflicts, key-overlap
 * problems and unsatisfied column constraints. Each helper returns null for kinds outside its
 * category, which lets Map chain them with null-coalescing. Every severity produced is either
 * "blocking" or "advisory". The class holds no state, so calls can be made in any order and from
 * any thread.
 */
using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

/// <summary>
/// Pure registry mapping a constraint <c>kind</c> to its severity and remediation (design
/// §8.2). Every blocking/advisory kind emitted by the validators resolves here; an unmapped
/// kind throws, failing any test that exercises it.
/// </summary>
internal static class RemediationMapper
{
    /// <summary>
    /// Each helper returns null for an unknown kind, so ?? moves on to the next category and the
    /// first non-null tuple is returned. No kind string appears in more than one arm, so the chain
    /// order does not change any result. Matching uses exact, case-sensitive string equality, so
    /// "FK_CYCLE" falls through every arm. If all four helpers return null, the throw expression
    /// raises ArgumentOutOfRangeException carrying the offending kind. A null kind matches no
    /// constant and reaches each discard arm, so it also throws.
    /// </summary>
    internal static (string Severity, Remediation Remediation) Map(string kind) =>
        MapFkGap(kind) ?? MapTypeConflict(kind) ?? MapOverlap(kind) ??
        MapUnsatisfiedConstraint(kind) ??
        throw new ArgumentOutOfRangeException(
            nameof(kind), kind, "Unmapped validation kind — add a RemediationMapper arm.");

    /// <summary>
    /// Handles foreign-key structure problems: a missing parent table or column, a parent reference
    /// spelled differently, a keyless parent, a non-key target, an arity mismatch and cycles. None
    /// of these arms names an enrichment lever; all pass false and null. fk_cycle is advisory, but
    /// fk_cycle_not_null is blocking because a not-null edge cannot be deferred.
    /// </summary>
    private static (string Severity, Remediation Remediation)? MapFkGap(string kind) =>
        kind switch
        {
            "missing_parent_table" => ("blocking",
                new Remediation(false, null,
                    "Parent table not in the mined workspace; enrichment cannot create it. Re-mine or exclude the FK.")),
            "unresolved_parent_reference" => ("advisory",
                new Remediation(false, null,
                    "Parent reference is spelled differently from the table(s) in state (qualification or quoting); the named candidate(s) are the likely parent. A mining/matching defect, not a missing table.")),
            "missing_parent_column" => ("blocking",
                new Remediation(false, null,
                    "Referenced parent column is absent; enrichment cannot add it. Re-mine or retract the FK.")),
            "parent_missing_key" => ("advisory",
                new Remediation(false, null,
                    "Parent has no key; compile's PkSynthesizer synthesizes a surrogate PK. No enrichment lever applies.")),
            "fk_references_non_key" => ("blocking",
                new Remediation(false, null,
                    "Parent has a key but the FK targets a non-key column. Review or retract the FK.")),
            "fk_arity_mismatch" => ("blocking",
                new Remediation(false, null,
                    "Composite FK arity does not match the parent primary key arity. Split into single-column FKs or correct the parent key.")),
            "fk_cycle" => ("advisory",
                new Remediation(false, null,
                    "Declared FK cycle; generation may defer-insert. Informational.")),
            "fk_cycle_not_null" => ("blocking",
                new Remediation(false, null,
                    "Not-null cyclic FK can't be deferred; break the cycle or make an edge nullable.")),
            _ => null,
        };

    /// <summary>
    /// Handles type-category disagreements between paired columns or between a literal and its
    /// column. The two arms that pass true also name the lever to use (fk_chains or inferred_enum).
    /// Declared FK and binding mismatches pass false with a null lever and point to review,
    /// retraction or recompilation instead.
    /// </summary>
    private static (string Severity, Remediation Remediation)? MapTypeConflict(string kind) =>
        kind switch
        {
            "fk_type_mismatch" => ("blocking",
                new Remediation(false, null,
                    "FK child/parent type-categories differ; review or retract the FK.")),
            "inferred_fk_type_mismatch" => ("blocking",
                new Remediation(true, "fk_chains",
                    "An inferred FK pairs columns whose type-categories differ, so no value fits both; retract it with an fk_chains entry naming the same child and parent columns and setting retract: true.")),
            "binding_type_mismatch" => ("blocking",
                new Remediation(false, null,
                    "A join-derived key correlation pairs columns whose types cannot hold each other's values; generate skips it. Recompile to drop the stale edge, or retract it.")),
            "enrichment_type_mismatch" => ("blocking",
                new Remediation(true, "inferred_enum",
                    "Enrichment literal does not fit the column type-category; re-propose via inferred_enum / must_include / branch_values.")),
            _ => null,
        };

    /// <summary>
    /// Handles Lookup/Merge-Join key problems. Only lookup_no_overlap is blocking. An unresolved
    /// endpoint or a computed key column is advisory, because generation skips binding it rather
    /// than failing. No arm here offers a lever.
    /// </summary>
    private static (string Severity, Remediation Remediation)? MapOverlap(string kind) =>
        kind switch
        {
            "lookup_no_overlap" => ("blocking",
                new Remediation(false, null,
                    "Lookup/Merge-Join key domains cannot overlap the source table; review the key mapping or the source data — no enrichment lever applies.")),
            "lookup_endpoint_unresolved" => ("advisory",
                new Remediation(false, null,
                    "Lookup/Merge-Join endpoint names no table in the mined workspace (unmined, a component name, or ambiguous), so its key overlap is unprovable and generation does not bind it. Re-mine the endpoint; no enrichment lever applies.")),
            "computed_key_unbindable" => ("advisory",
                new Remediation(false, null,
                    "Lookup/Merge-Join key column is a computed expression with no physical column to bind; generating a value that satisfies it is out of scope, so no enrichment lever applies.")),
            _ => null,
        };

    /// <summary>
    /// Handles column constraints the generator cannot satisfy as specified. Enum and CHECK
    /// problems map to the inferred_enum or must_include levers, and an unbindable correlated group
    /// maps to correlated_groups. Frozen-table conflicts, unevaluable CHECKs and null-fraction
    /// contradictions pass false with a null lever and ask for regeneration or escalation. Of these
    /// arms, only frozen_temporal_alignment_violated is advisory.
    /// </summary>
    private static (string Severity, Remediation Remediation)? MapUnsatisfiedConstraint(
        string kind) =>
        kind switch
        {
            "empty_enum_domain" => ("blocking",
                new Remediation(true, "inferred_enum",
                    "Enum domain is empty; supply values via inferred_enum.")),
            "must_include_outside_enum" => ("blocking",
                new Remediation(true, "inferred_enum",
                    "A must_include value is outside the enum domain; widen via inferred_enum or narrow must_include.")),
            "check_all_clauses_dropped" => ("blocking",
                new Remediation(true, "must_include",
                    "Every CHECK clause was dropped as undecidable; pin satisfying values via must_include / branch_values.")),
            "must_include_violates_check" => ("blocking",
                new Remediation(true, "must_include",
                    "A must_include value violates the column CHECK; adjust must_include.")),
            "correlated_group_unbindable" => ("blocking",
                new Remediation(true, "correlated_groups",
                    "Generate would drop this correlated group, so it changes nothing. Re-propose it over tables whose foreign keys reach one common root table (a table may have several in-group parents, but not two foreign keys to the same one, and no FK cycle), or retract it.")),
            "frozen_parent_keys_unusable" => ("blocking",
                new Remediation(false, null,
                    "A frozen parent's on-disk keys cannot fill a later child's key column (too wide, or too few distinct); a scoped generate of the child fails. Delete the CSVs of the parent and of the frozen tables built on its keys, then generate them again so its keys fit — no enrichment lever applies.")),
            "frozen_temporal_alignment_violated" => ("advisory",
                new Remediation(false, null,
                    "Frozen rows break an accepted temporal alignment; a scoped generate never rewrites a frozen table. Delete its CSV and generate it again to apply the alignment.")),
            "check_not_evaluable" => ("blocking",
                new Remediation(false, null,
                    "CHECK predicate present but too complex to evaluate deterministically; escalate.")),
            "nullable_contradicts_not_null" => ("blocking",
                new Remediation(false, null,
                    "NOT NULL column carries a null fraction; null_fraction_override is rejected on NOT NULL. Mining defect — escalate.")),
            "all_null_required" => ("blocking",
                new Remediation(false, null,
                    "NullFraction == 1 on a NOT NULL / PK / NOT NULL-FK-child column; unsatisfiable. Escalate.")),
            _ => null,
        };
}
