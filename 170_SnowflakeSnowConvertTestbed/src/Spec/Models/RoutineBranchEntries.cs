using System.Collections.Generic;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// One routine-body IF / CASE branch arm, as produced by the branch dumper.
/// Consumed by the recipes builder to plan branch-coverage seeding.
/// </summary>
public sealed record BranchView(
    /// <summary>Stable per-branch identifier.</summary>
    [property: JsonPropertyName("branch_id")] string BranchId,

    /// <summary>Which IF/WHEN arm this row covers.</summary>
    [property: JsonPropertyName("arm")] string Arm,

    /// <summary>Construct kind of the enclosing branch.</summary>
    [property: JsonPropertyName("construct_kind")] string ConstructKind,

    /// <summary>Source line of the branch construct.</summary>
    [property: JsonPropertyName("line")] int Line,

    /// <summary>The IF/WHEN predicate text.</summary>
    [property: JsonPropertyName("predicate_text")] string PredicateText,

    /// <summary>Columns the branch pulls from.</summary>
    [property: JsonPropertyName("columns")] IReadOnlyList<ColumnRef> Columns,

    /// <summary>Dumper's own verdict for this branch.</summary>
    [property: JsonPropertyName("solution_status")] string SolutionStatus);

/// <summary>
/// A column reference appearing in a branch predicate/window, with the introspected type
/// so a recipe cell can be coerced into the right literal.
/// </summary>
public sealed record ColumnRef(
    [property: JsonPropertyName("table")] string Table,
    [property: JsonPropertyName("column")] string Column,
    /// <summary>Introspected type.</summary>
    [property: JsonPropertyName("type")] string Type,
    /// <summary>Procedure variable name when the column is matched through a variable
    /// rather than a base table.</summary>
    [property: JsonPropertyName("via_variable")] string? ViaVariable = null,
    /// <summary>Origin of the edge.</summary>
    [property: JsonPropertyName("source")] string? Source = null);

/// <summary>One anti-join entry as the dumper emits it.</summary>
internal sealed record AntiJoinEntry(
    [property: JsonRequired] string Table,
    [property: JsonRequired] string FkColumn,
    /// <summary>Fraction of fact rows that must fail to join (e.g. 0.2 = 20% orphaned).</summary>
    [property: JsonRequired] double AntiJoinFraction) : IConflictSource
{
    /// <summary>
    /// Yields exactly one claim per entry; the value is formatted with the invariant culture so 0.2
    /// always reads "0.2" and never "0,2", keeping equal fractions equal as strings.
    /// </summary>
    public IEnumerable<ConflictClaim> ConflictClaims()
    {
        // The key joins a kind prefix with the normalized table and column, so two anti-join
        // entries for the same foreign key collide and are compared by their fraction values.
        yield return new ConflictClaim(
            $"aj|{ConflictSignature.Norm(Table)}|{ConflictSignature.Norm(FkColumn)}",
            AntiJoinFraction.ToString(System.Globalization.CultureInfo.InvariantCulture),
            $"anti_join_tables for {Table}.{FkColumn}");
    }
}

/// <summary>One dumped value-action entry.</summary>
internal sealed record BranchValueEntry(
    [property: JsonRequired] string Table,
    [property: JsonRequired] string Column,
    IReadOnlyList<string> InferredEnum,
    IReadOnlyList<string> MustInclude,
    string SourceEvidence) : IConflictSource
{
    public IEnumerable<ConflictClaim> ConflictClaims()
    {
        // InferredEnum is not marked required, so deserialized input may leave it null; a null or
        // empty list means none, so no enum claim is produced and this entry cannot conflict with
        // others. MustInclude is never claimed.
        if (InferredEnum is { Count: > 0 } e)
            yield return new ConflictClaim(
                $"enum|{ConflictSignature.Norm(Table)}|{ConflictSignature.Norm(Column)}",
                string.Join('\u001F', e),
                $"branch inferred_enum for {Table}.{Column}");
    }
}
