using System.ComponentModel.Composition;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// The volatile-value function rule - a clock or random call whose value moves on every read.
/// </summary>
[Export(typeof(IValueKindRule))]
public sealed class NondeterministicValueKindRule : IValueKindRule
{
    /// <summary>Volatile is a read of moving state, independent of any operand.</summary>
    public ValueFunctionClass Class => ValueFunctionClass.Nondeterministic;

    /// <summary>The rule's precedence.</summary>
    public int Precedence => 200;

    /// <summary>The volatile value kind token.</summary>
    public string Classify(ValueComposition composition) => "nondeterministic";
}
