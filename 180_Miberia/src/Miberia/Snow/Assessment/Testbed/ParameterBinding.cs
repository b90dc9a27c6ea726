using Snowflake.SnowConvert.Testbed.Contracts;

namespace Miberia.Snow.Assessment.Testbed;

/// <summary>
/// One (table, column, operator, rank) row from a Python or C# scenario's where_bindings list.
/// v10.3.0 consumers tolerate two extension fields: `Rank` carries the clause-order rank Python's
/// scan.py assigns when accumulating bindings (lower = earlier in the WHERE chain) so binding_mapper
/// can pick low-rank eq bindings as PRIMARY when a composite group has multiple <c>(table, column, "eq")</c>
/// candidates; and `PairedWith` carries the partner column on either side of a <c>lit = col</c>
/// join expression so binding_mapper's per-column pair-distribution lookup matches both sides.
/// When populated, v10.3.0 Python's read_where_bindings consumer picks these up directly;
/// until then they're harmless noise that v10.2.x Python ignores.
/// </summary>
public sealed record ParameterBinding(string Table, string Column, string Operator)
{
    /// <summary>
    /// Nullable so a binding built without a scan-order rank stays distinct from rank 0; when
    /// several (table, column, "eq") candidates compete, a lower rank means earlier in the WHERE
    /// chain.
    /// </summary>
    public int? Rank { get; init; }
    /// <summary>
    /// Partner column of a lit = col join expression, recorded so the pair-distribution lookup can
    /// match from either side; null when the binding has no partner.
    /// </summary>
    public string? PairedWith { get; init; }
    public string? ViaVariable { get; init; }
    /// <summary>
    /// Expression subtree behind the bound value; read together with ValueKind, which says whether
    /// it is a plain literal.
    /// </summary>
    public ValueNode? Transform { get; init; }
    /// <summary>"value" for a literal bind (Transform is its Literal); "expression"
    /// for an atom that doesn't reduce to literal(s) (window-fn, agg-fn, arithmetic)
    /// — Transform is the expression subtree; the row-builder retry-evals on rendered
    /// siblings' post-LB-flip seed_values (jc34's correlated-EXISTS rate column).
    /// Null on the variant scenarios that omit the discriminator. SpecPhase 1
    /// consumes this directly (replaces an IsExpressionLiteral D3a-shape probe);
    /// pre-D3a Python falls back to the D3a shape via the existing helper.</summary>
    public string? ValueKind { get; init; }
}
