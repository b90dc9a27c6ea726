using System;
using System.Linq;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// Wave 7 §3.6 "resolved" column reference: every column-reading ColumnPredicateRecord is
/// resolved against the dependency manifest's column schema ONCE, emitting the
/// column's own facts directly into the predicate — name, owning table, declared type,
/// and the six value-channel type predicates — so the proof and manifest layers
/// consume a single normative join site instead of re-deriving type facts per site
/// (the §3.5-residue shape). `Source` records the resolver's evidence (offline-unproven /
/// snow / esql / gate-only), mirroring the SnowFact-target Fact.Source sentence;
/// null Source means identity facts the predicate already carried (a real
/// LineageArtifact column) and therefore NO claim at all — Wave 7 forbids synthesizing a
/// forwarding required="false" claim. ViaVariable names the operand variable the
/// reference was reached through (structural `@@ROWCOUNT` / `$$session_role` at
/// extraction, resolver-widened once a constant gate binding coerces a compared variable),
/// null when the reference was direct.
/// </summary>
public sealed record ResolvedColumnRef(
    string Column,
    string Table,
    string Type,
    string? ViaVariable,
    string? Source,
    bool IsInteger = false,
    bool IsNumber = false,
    bool IsString = false,
    bool IsDate = false,
    bool IsDatetime = false,
    bool IsBoolean = false,
    bool IsBinary = false,
    int? Precision = null,
    int? Scale = null)
{
    /// <summary>
    /// Build a Wave 7 §3.6 "resolved" column reference from a type CATEGORY — the shared
    /// basis of the SSMS reader (`MapFile.Dependencies.cs`) and the MSBuild reader
    /// (`DependencyOracle.cs`), which previously each re-derived the six predicates from
    /// the SQL text independently. Keeping the constructor translation of the closed
    /// TestbedTypeCategory in one place is what holds the two stacks binary-identical
    /// (L-NO-BOLT-ON on the type axis).
    /// </summary>
    public static ResolvedColumnRef FromCategory(
        string column,
        string table,
        string type,
        string? viaVariable,
        string? source,
        TestbedTypeCategory category,
        int? precision = null,
        int? scale = null) =>
        new(column, table, type, viaVariable, source,
            category.IsInteger, category.IsNumber, category.IsString,
            category.IsDate, category.IsDatetime, category.IsBoolean, category.IsBinary,
            Precision: precision, Scale: scale);
}
