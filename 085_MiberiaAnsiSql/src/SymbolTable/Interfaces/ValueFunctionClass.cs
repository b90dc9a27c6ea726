namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// Value-function behavioral class: whether an expression is safe to push
/// down, deduplicate or compare.
/// </summary>
public enum ValueFunctionClass
{
    /// <summary>Same value for same inputs; no cross-row dependence.</summary>
    DeterministicScalar,

    /// <summary>Cross-row aggregation.</summary>
    Aggregate,

    /// <summary>Clock/session/environment reads.</summary>
    Nondeterministic,

    /// <summary>Not invertible.</summary>
    NonInvertible,
}
