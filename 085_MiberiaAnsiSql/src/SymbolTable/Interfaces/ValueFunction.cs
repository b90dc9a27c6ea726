namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// One dialect's declaration of a logical value function: its class, an optional canonical name
/// and arity, and the positions of its type, date part, style, pattern, culture and date arguments.
/// </summary>
public sealed record ValueFunction(
    ValueFunctionClass Class,
    int? TypeArgument = null,
    int? DatePartArgument = null,
    string? Canonical = null,
    int? CanonicalArity = null,
    int? StyleArgument = null,
    int? PatternArgument = null,
    int? CultureArgument = null,
    int? DateArgumentsFrom = null,
    int? MinArity = null,
    string? DotNetMethod = null);
