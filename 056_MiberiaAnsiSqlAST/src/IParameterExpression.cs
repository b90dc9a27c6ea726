// Added: the first commit uses this type (in this part and its callers) but does not hold it; written
// from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>An argument of a routine call: its expression and, for a named argument, its parameter name.</summary>
public interface IParameterExpression
{
    /// <summary>The argument's expression.</summary>
    SqlExpr GetExpr();

    /// <summary>The parameter name of a named argument; empty for a positional one.</summary>
    string GetParameterName();
}
