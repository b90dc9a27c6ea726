namespace Miberia.AnsiSql.SymbolTable.Interfaces;

/// <summary>
/// A value function's semantic class.
/// </summary>
public enum ValueFunctionClass
{
    /// <summary>Explicit conversion <c>CAST(x AS T)</c> / <c>CONVERT(x USING T)</c>.</summary>
    Cast,

    /// <summary>Positional coalesce (<c>COALESCE</c> / <c>ZEROIFNULL</c>).</summary>
    Coalesce,

    /// <summary>Date/time part extraction (<c>EXTRACT</c> / <c>DATE_PART</c>).</summary>
    DatePart,

    /// <summary>Style-parameterised date/time construction (<c>CONVERT(T, x, style)</c>).</summary>
    DateCast,

    /// <summary>Pattern-based number/date -> string format (<c>TO_CHAR</c>).</summary>
    NumberFormat,
}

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
    int? DateArgumentsFrom = null);
