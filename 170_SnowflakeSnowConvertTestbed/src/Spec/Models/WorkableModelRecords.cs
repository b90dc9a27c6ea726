using System.Collections.Generic;
using System.Linq;
using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Predicate fill entry. Yields one conflict claim keyed by branch, table and column; the claimed
/// value combines the fill value, the parameter bindings and the non-coverable reason.
/// </summary>
internal sealed record PredicateFillEntry(
    [property: JsonRequired] string FillId,
    [property: JsonRequired] string BranchId,
    [property: JsonRequired] string Table,
    string? Column,
    string Value,
    IReadOnlyList<ParameterBindingEntry>? Parameters,
    string? NonCoverableReason,
    string SourceEvidence) : IConflictSource
{
    /// <summary>
    /// A null Column gives a key ending in an empty segment, so every column-less fill for the same
    /// branch and table shares one key.
    /// </summary>
    public IEnumerable<ConflictClaim> ConflictClaims()
    {
        // Parameter bindings keep their given order here, unlike the parent filters of a temporal
        // window binding, so the same bindings listed in a different order give a different claim
        // value and count as a conflict.
        var parameters = string.Join(
            '\u001F',
            (Parameters ?? [])
                .Select(p => $"{ConflictSignature.Norm(p.Name)}={p.Value}"));
        // Value, the joined parameters and NonCoverableReason are not normalized, so they compare
        // exactly; a null reason becomes an empty segment, the same as an empty string.
        yield return new ConflictClaim(
            $"pf|{ConflictSignature.Norm(BranchId)}|{ConflictSignature.Norm(Table)}|{ConflictSignature.Norm(Column ?? "")}",
            $"{Value}|{parameters}|{NonCoverableReason}",
            $"predicate_fills for branch '{BranchId}' on {Table}.{Column}");
    }
}

/// <summary>
/// Temporal alignment entry. Yields one conflict claim keyed by table and the start/end column
/// pair; the claimed value is MustSpan, or empty when absent.
/// </summary>
internal sealed record TemporalAlignmentEntry(
    [property: JsonRequired] string Table,
    [property: JsonRequired] string ColumnDeb,
    [property: JsonRequired] string ColumnFin,
    string? MustSpan) : IConflictSource
{
    /// <summary>
    /// A null MustSpan claims an empty value, so an absent MustSpan and an empty one never conflict
    /// with each other, but either conflicts with a non-empty span.
    /// </summary>
    public IEnumerable<ConflictClaim> ConflictClaims() =>
        [new ConflictClaim(
             $"ta|{ConflictSignature.Norm(Table)}|{ConflictSignature.Norm(ColumnDeb)}|{ConflictSignature.Norm(ColumnFin)}",
             MustSpan ?? "",
             $"temporal_alignment for {Table} {ColumnDeb}/{ColumnFin}")];
}

/// <summary>
/// Parameter value entry. Yields one conflict claim keyed by object and trimmed parameter name;
/// the claimed value is the values list in its given order.
/// </summary>
internal sealed record ParamValueEntry(
    [property: JsonRequired] string Object,
    [property: JsonRequired] string Parameter,
    [property: JsonRequired] IReadOnlyList<string> Values,
    string SourceEvidence) : IConflictSource
{
    public IEnumerable<ConflictClaim> ConflictClaims()
    {
        // Only the parameter name is trimmed before normalization; the values keep their spacing
        // and order, so a reordered list counts as a different claim.
        yield return new ConflictClaim(
            $"pv|{ConflictSignature.Norm(Object)}|{ConflictSignature.Norm(Parameter.Trim())}",
            string.Join('\u001F', Values),
            $"param_values for {Object} {Parameter}");
    }
}

/// <summary>
/// Temporal window binding entry. Yields one conflict claim keyed by child table and date column;
/// the claimed value combines the parent table, its from/to columns, both key column lists and
/// the parent filter set.
/// </summary>
internal sealed record TemporalWindowBindingEntry(
    [property: JsonRequired] string BindingId,
    [property: JsonRequired] string ChildTable,
    [property: JsonRequired] string ChildDateColumn,
    [property: JsonRequired] string ParentTable,
    [property: JsonRequired] string ParentFromColumn,
    [property: JsonRequired] string ParentToColumn,
    [property: JsonRequired] IReadOnlyList<string> ChildKeyColumns,
    [property: JsonRequired] IReadOnlyList<string> ParentKeyColumns,
    IReadOnlyList<TemporalWindowFilterEntry>? ParentFilters) : IConflictSource
{
    public IEnumerable<ConflictClaim> ConflictClaims()
    {
        // Key column lists are normalized but not sorted, so their order is part of the claimed
        // value; only the parent filters are made order-insensitive.
        yield return new ConflictClaim(
            $"twb|{ConflictSignature.Norm(ChildTable)}|{ConflictSignature.Norm(ChildDateColumn)}",
            $"{ConflictSignature.Norm(ParentTable)}|{ConflictSignature.Norm(ParentFromColumn)}|{ConflictSignature.Norm(ParentToColumn)}|{string.Join('\u001F', ChildKeyColumns.Select(ConflictSignature.Norm))}|{string.Join('\u001F', ParentKeyColumns.Select(ConflictSignature.Norm))}|{FilterSignature()}",
            $"temporal_window_bindings for {ChildTable}.{ChildDateColumn}");
    }

    /// <summary>
    /// Order-insensitive canonical form of the parent filter set: normalized column=value pairs,
    /// ordinal-sorted by normalized column and then by value, with the value kept as-is.
    /// </summary>
    private string FilterSignature() =>
        string.Join(
            '\u001F',
            (ParentFilters ?? [])
            .OrderBy(f => ConflictSignature.Norm(f.Column), System.StringComparer.Ordinal)
            .ThenBy(f => f.Value, System.StringComparer.Ordinal)
            .Select(f => $"{ConflictSignature.Norm(f.Column)}={f.Value}"));
}
