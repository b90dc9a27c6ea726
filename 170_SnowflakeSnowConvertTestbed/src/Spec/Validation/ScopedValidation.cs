using Snowflake.SnowConvert.Testbed.Spec.Models;

namespace Snowflake.SnowConvert.Testbed.Spec.Validation;

/// <summary>
/// Validation of one unsolved table-view, pinned to <strong>its own</strong> workspace.
/// Carries the scope and the artifacts path the report was validated against, because the
/// per-scope <see cref="DatasetReader"/> derives from it — so a drift retry cannot reuse a
/// dataset belonging to another (possibly changed) source (β Phase 3 §11).
/// <para>
/// <see cref="ParentTables"/> is the scope's declared-parent closure — the tables
/// <b>outside</b> the view, which other tables' views may state and which must therefore be
/// part of any <see cref="DuplicateDefinitions"/> comparison. <c>null</c> means the scope set
/// is unknown (a single-view validation), a meaningfully different answer from an empty
/// closure — the test default, mapping to "cross-scope check not performed".
/// </para>
/// </summary>
public sealed record ScopedValidation(
    ValidationReport Report,
    UnsolvedViewScope Scope,
    string ArtifactsPath,
    IReadOnlyList<string>? ParentTables = null);

/// <summary>
/// A batch of scoped validations, with the in-scope objects that have no distinct-source
/// view in the input (ordinal-sorted) — the caller excludes them from the run.
/// </summary>
public sealed record ScopedValidationBatch(
    IReadOnlyList<ScopedValidation> Validations,
    IReadOnlyList<string> Missing);
