using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// JSON envelope written as unsolved-view.json; property names are snake_case and form the contract
/// consumers read.
/// </summary>
public sealed record UnsolvedView(
    [property: JsonPropertyName("schema_version")]
    int SchemaVersion,
    [property: JsonPropertyName("json_schema_version")]
    int JsonSchemaVersion,
    [property: JsonPropertyName("total")] int Total,
    [property: JsonPropertyName("by_kind")]
    IReadOnlyDictionary<string, UnsolvedKindBucket> ByKind,
    [property: JsonPropertyName("branches")]
    IReadOnlyList<UnsolvedBranchRef> Branches,
    [property: JsonPropertyName("related_objects")]
    IReadOnlyList<string> RelatedObjects,
    [property: JsonPropertyName("scope")] UnsolvedViewScope? Scope = null)
{
    /// <summary>
    /// Schema version of the unsolved-view.json envelope itself (distinct from
    /// <see cref="JsonSchemaVersion"/>, which tracks the per-constraint ref shape).
    /// Bump when the top-level envelope fields change in a way downstream consumers
    /// need to detect — this is what makes the file robust to future evolution.
    /// </summary>
    public const int ViewSchemaVersion = 1;

    /// <summary>
    /// Builds the view from the raw constraint list; an empty list yields Total 0, an empty ByKind
    /// and empty Branches rather than nulls.
    /// </summary>
    public static UnsolvedView From(
        IReadOnlyList<UnsolvedConstraint> constraints,
        int jsonSchemaVersion,
        UnsolvedViewScope? scope = null,
        IReadOnlyList<string>? relatedObjects = null)
    {
        // Ordinal grouping keeps kinds that differ only by case apart, and the ordinal sort plus
        // ordinal dictionary keep key order stable, so the serialized file diffs cleanly between
        // runs.
        var byKind = constraints
            .GroupBy(constraint => constraint.Kind, System.StringComparer.Ordinal)
            .OrderBy(group => group.Key, System.StringComparer.Ordinal)
            .ToDictionary(
                group => group.Key,
                group => new UnsolvedKindBucket(
                    group.Count(),
                    [.. group]),
                System.StringComparer.Ordinal);

        // Constraints with a null or empty BranchId are left out here but still counted in Total
        // and ByKind, so the branch counts can sum to less than Total.
        IReadOnlyList<UnsolvedBranchRef> branches =
        [
            .. constraints
                .Where(constraint =>
                    !string.IsNullOrEmpty(constraint.BranchId))
                .GroupBy(
                    constraint => constraint.Object,
                    System.StringComparer.Ordinal)
                .OrderBy(group => group.Key, System.StringComparer.Ordinal)
                .Select(group =>
                {
                    // BranchCount counts distinct branch ids, so two constraints on the same
                    // branch of an object add one branch, not two; for ids "b1", "b1", "b2" the
                    // count is 2.
                    var unsolved = group
                        .Select(constraint => constraint.BranchId!)
                        .Distinct(System.StringComparer.Ordinal)
                        .ToArray();
                    return new UnsolvedBranchRef(
                        group.Key, unsolved.Length, unsolved);
                })
        ];

        IReadOnlyList<UnsolvedBranchRef> branchRefs = branches;

        // A missing relatedObjects list becomes empty, so related_objects always serializes as an
        // array, never null.
        return new UnsolvedView(
            SchemaVersion: ViewSchemaVersion,
            JsonSchemaVersion: jsonSchemaVersion,
            Total: constraints.Count,
            ByKind: byKind,
            Branches: branchRefs,
            RelatedObjects: relatedObjects ?? System.Array.Empty<string>(),
            Scope: scope);
    }
}

/// <summary>
/// Narrows the unsolved-view to a single function or procedure when the run was executed
/// with an object filter. Lets downstream tooling detect that callers/callees mentioned in
/// constraints (e.g. <c>$return</c> off the root function, or parameter types bound to other
/// objects) refer to objects outside the requested scope.
/// </summary>
public sealed record UnsolvedViewScope(
    [property: JsonPropertyName("object_id")]
    string ObjectId,
    [property: JsonPropertyName("object_name")]
    string ObjectName);

/// <summary>
/// Count always equals Constraints.Count when built by From; it is serialized so consumers need not
/// count.
/// </summary>
public sealed record UnsolvedKindBucket(
    [property: JsonPropertyName("count")] int Count,
    [property: JsonPropertyName("constraints")]
    IReadOnlyList<UnsolvedConstraint> Constraints);

/// <summary>
/// BranchCount always equals UnsolvedBranches.Count when built by From.
/// </summary>
public sealed record UnsolvedBranchRef(
    [property: JsonPropertyName("object")] string Object,
    [property: JsonPropertyName("branch_count")]
    int BranchCount,
    [property: JsonPropertyName("unsolved_branches")]
    IReadOnlyList<string> UnsolvedBranches);

/// <summary>
/// Snapshot pairing the constraints list with its derived view and artifacts path,
/// used by the per-test JSON dump to write
/// <c>symbols/unsolved.json</c> and <c>symbols/unsolved-view.json</c> side-by-side.
/// </summary>
public sealed record UnsolvedViewSnapshot(
    IReadOnlyList<UnsolvedConstraint> Constraints,
    UnsolvedView View,
    string ArtifactsPath);
