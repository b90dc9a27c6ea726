using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// Whole-function INCLUDE list for aggregates (universal class membership of
/// <c>ValueFunctionClass.Aggregate</c>) — a
/// <c>SUM(CONVERT(NUMERIC, CASE …))</c> or a
/// <c>MIN(CAST(LEFT(…) AS DATE))</c> classifies as the aggregate it is, never
/// as the dominant function nested inside it.  Aggregate compositions are
/// always dynamic (every dimension is an independent free column), so the
/// resolver emits the function directly over the base table.
/// </summary>
[Export(typeof(IValueKindRule))]
public sealed class AggregateValueKindRule : IValueKindRule
{
    public ValueFunctionClass Class => ValueFunctionClass.Aggregate;

    /// <summary>
    /// Precedence of 300 sets where this rule ranks against the other value-kind rules.
    /// </summary>
    public int Precedence => 300;

    /// <summary>
    /// The composition is ignored: any member of the aggregate class classifies the same way.
    /// </summary>
    public string Classify(ValueComposition composition)
    {
        return "aggregate";
    }
}
