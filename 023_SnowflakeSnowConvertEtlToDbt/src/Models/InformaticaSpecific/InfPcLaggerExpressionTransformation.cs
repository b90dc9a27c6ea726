using System;
using System.Collections.Generic;
using System.Linq;
using Snowflake.SnowConvert.EtlToDbt.Models.Columns;
using Snowflake.SnowConvert.EtlToDbt.Models.Order;
namespace Snowflake.SnowConvert.EtlToDbt.Models.InformaticaSpecific;
/// <summary>
/// Expression transformation for a PowerCenter "Lagger" transformation.
/// Uses window functions with particular ordering.
/// </summary>
public class InfPcLaggerExpressionTransformation : ExpressionTransformation
{
    /// <summary>
    /// The source that supplies the ordering context for this Lagger's
    /// window functions.
    /// </summary>
    public LaggerOrderSource OrderSource { get; set; }
    /// <summary>
    /// Gets or sets the order specifiers derived from <c>SQ_DataProcessingStrategy</c>; empty when not applicable.
    /// </summary>
    public IReadOnlyList<OrderSpecifier> OrderSpecifiers { get; set; } = Array.Empty<OrderSpecifier>();
    /// <summary>
    /// Order specifiers of the source key used when the ordering comes from
    /// the upstream source; empty when not applicable.
    /// </summary>
    public IReadOnlyList<OrderSpecifier> SourceKeyOrderSpecifiers { get; set; } =
        Array.Empty<OrderSpecifier>();
    /// <summary>
    /// Lagger-owned <c>lag(...)</c> aliases keyed by resolved port name
    /// with the source reference and offset.
    /// </summary>
    public Dictionary<string, (string SourceColumn, int Offset)> LaggedColumns { get; set; } =
        new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Names of local (variable-port) candidates whose references were consumed by the
    /// Lagger translation and must therefore be treated as used.
    /// </summary>
    public HashSet<string> ConsumedLocalVarNames { get; set; } = new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Accumulator columns detected in this Expression's local-variable chain,
    /// keyed by column name.
    /// </summary>
    public Dictionary<string, AccumulatorSpec> AccumulatorColumns { get; set; } =
        new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Per-key cross-row counters recognized in this Expression's local
    /// variable chain, keyed by local-var name.
    /// </summary>
    public Dictionary<string, SectionCounterSpec> SectionCounterColumns { get; set; } =
        new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Counters whose values are seeded from a lookup cache, keyed by
    /// local-var name.
    /// </summary>
    public Dictionary<string, SectionCounterSpec> LookupSeededCounterColumns { get; set; } =
        new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Per-row carry-forward input columns, keyed by the carry's resolved
    /// local variable, valued with the predecessor and the source column.
    /// </summary>
    public Dictionary<string, (string Predecessor, string SourceColumn)> CarryForwardColumns { get; set; } =
        new(StringComparer.OrdinalIgnoreCase);
    /// <summary>
    /// Local-variable names of self-referencing shapes that could not be
    /// classified into a known counter family.
    /// </summary>
    public HashSet<string> UnrecognizedSelfRefVarNames { get; set; } =
        new(StringComparer.OrdinalIgnoreCase);
}
