using System.Text.Json.Serialization;

namespace Snowflake.SnowConvert.Testbed.Spec.Models;

/// <summary>
/// Root of the enrichment document. Holds the typed sections and hands their entries
/// to the conflict gate as <c>IConflictSource</c> values.
/// </summary>
internal sealed record EnrichmentEnvelope
{
    public IReadOnlyList<ColumnEnrichmentEntry>? ColumnEnrichments         { get; init; }
    public IReadOnlyList<BranchValueEntry>?      BranchValues              { get; init; }
    public IReadOnlyList<TemporalAlignmentEntry>? TemporalAlignment        { get; init; }
    public IReadOnlyList<FkChainEntry>?          FkChains                  { get; init; }
    public IReadOnlyList<CorrelatedGroupEntry>?  CorrelatedGroups          { get; init; }
    public IReadOnlyList<AntiJoinEntry>?         AntiJoinTables            { get; init; }
    public IReadOnlyList<TemporalWindowBindingEntry>? TemporalWindowBindings { get; init; }
    public IReadOnlyList<PredicateFillEntry>?    PredicateFills            { get; init; }
    public IReadOnlyList<UniqueWhereEntry>?      UniqueWhere               { get; init; }
    public IReadOnlyList<JoinRowsEntry>?         JoinRows                  { get; init; }
    public IReadOnlyList<ParamValueEntry>?       ParamValues               { get; init; }
    public IReadOnlyList<ContractFactGroupEntry>? ContractFacts            { get; init; }

    /// <summary>
    /// Flatten the typed sections into a single IConflictSource sequence, in a fixed order.
    /// </summary>
    internal IEnumerable<IConflictSource> ConflictSources()
    {
        // Null sections are read as empty, so an absent section yields no claims. The order here
        // differs from the property order above, and callers see claims in this sequence.
        foreach (var entry in ColumnEnrichments ?? [])         yield return entry;
        foreach (var entry in BranchValues ?? [])              yield return entry;
        foreach (var entry in FkChains ?? [])                  yield return entry;
        foreach (var entry in AntiJoinTables ?? [])            yield return entry;
        foreach (var entry in TemporalAlignment ?? [])         yield return entry;
        foreach (var entry in CorrelatedGroups ?? [])          yield return entry;
        foreach (var entry in TemporalWindowBindings ?? [])    yield return entry;
        foreach (var entry in PredicateFills ?? [])            yield return entry;
        foreach (var entry in UniqueWhere ?? [])               yield return entry;
        foreach (var entry in JoinRows ?? [])                  yield return entry;
        foreach (var entry in ParamValues ?? [])               yield return entry;
    }
}

/// <summary>
/// Single FK edge from a child column to a parent column, as listed in the fk_chains section.
/// A retracted edge is reported with a distinct key value so it conflicts with a live one.
/// </summary>
internal sealed record FkChainEntry(
    [property: JsonRequired] string ChildTable,
    [property: JsonRequired] string ChildCol,
    [property: JsonRequired] string ParentTable,
    [property: JsonRequired] string ParentCol,
    [property: JsonRequired] int HopDepth,
    [property: JsonRequired] double Confidence,
    bool? ImplicitPk,
    bool? Retract = null) : IConflictSource
{
    /// <summary>
    /// Yields exactly one claim per edge. HopDepth, Confidence and ImplicitPk play no part in the
    /// key, so two edges from the same child column that differ only in those fields agree.
    /// </summary>
    public IEnumerable<ConflictClaim> ConflictClaims()
    {
        // FK edges roll up into one `fk|<child_table>|<child_col>` fact per child column.
        var keyValue = ConflictSignature.Norm(ParentTable) + "." + ConflictSignature.Norm(ParentCol);
        // A null or false Retract counts as a live edge. A retracted edge to parent orders.id gets
        // the key value "retract\x1F" followed by orders.id. That never equals the live value, so
        // a retraction and a live edge for the same child column conflict. The separator is a
        // control character that the dot-joined parent value does not start with. Sources keeps
        // the raw, unnormalised names for display.
        yield return new ConflictClaim(
            Key:    "fk|" + ConflictSignature.Norm(ChildTable) + "|" + ConflictSignature.Norm(ChildCol),
            Signature: Retract == true ? "retract\x1F" + keyValue : keyValue,
            Label: $"{SectionKey.FkChains} for {ChildTable}.{ChildCol}");
    }
}

/// <summary>
/// Join-driven row count for a column, as listed in the join_rows section.
/// </summary>
internal sealed record JoinRowsEntry(
    [property: JsonRequired] string Table,
    [property: JsonRequired] string Column,
    [property: JsonRequired] string Parent,
    [property: JsonRequired] int    Rows,
    [property: JsonRequired] string User,
    string? SourceEvidence) : IConflictSource
{
    /// <summary>
    /// User is part of the fact, so counts from different users never conflict with each other. The
    /// key value combines parent and row count: parent customers with 40 rows gives customers|40.
    /// Entries for the same column conflict if either the parent or the count differs.
    /// SourceEvidence is ignored.
    /// </summary>
    public IEnumerable<ConflictClaim> ConflictClaims()
    {
        // Keyed as `jr|<user>|<table>|<column>`; the key value pairs the parent with the row count.
        yield return new ConflictClaim(
            Key:    $"jr|{ConflictSignature.Norm(User)}|{ConflictSignature.Norm(Table)}|{ConflictSignature.Norm(Column)}",
            Signature: $"{ConflictSignature.Norm(Parent)}|{Rows}",
            Label: $"{SectionKey.JoinRows} for '{User}' on {Table}.{Column}");
    }
}
