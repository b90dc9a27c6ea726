using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// The opaque-value function rule - a value no predicate can be pushed across.
/// </summary>
[Export(typeof(IValueKindRule))]
public sealed class NonInvertibleValueKindRule : IValueKindRule
{
    /// <summary>Non-invertible is the opaque catalog row, independent of any operand.</summary>
    public ValueFunctionClass Class => ValueFunctionClass.NonInvertible;

    /// <summary>The rule's precedence.</summary>
    public int Precedence => 400;

    /// <summary>The non-invertible value kind token.</summary>
    public string Classify(ValueComposition composition) => "non_invertible";
}
