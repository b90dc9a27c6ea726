using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.PreConversionAssessment.Mining;

/// <summary>
/// A value function class and its testbed value-kind contract: the classifier is the closed union over the rule chain, so the class set and every parallel closed set are derived from the rules instead of restated.
/// </summary>
public interface IValueKindRule
{
    /// <summary>The function class this rule decides.</summary>
    ValueFunctionClass Class { get; }

    /// <summary>
    /// Evaluation order over the composition; the first decider wins.
    /// </summary>
    /// <remarks>
    /// A decider must only claim compositions carrying its own class element and decline every other in O(1) over the composition lists (the fallback decides by construction), and must agree with VALUE_FUNCTION_EXPR_RULES membership (a test enforces both against the corpus).
    /// </remarks>
    int Precedence { get; }

    /// <summary>
    /// The value-kind name this rule produces for the composition, or null when the composition is outside the class and no deeper density decider claims it.
    /// </summary>
    string? Classify(ValueComposition composition);
}
