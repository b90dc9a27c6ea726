// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers (085 SqlSymbolKeyFactory keys calls by name and arguments).
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlNodeWithSignatureCall : ISqlCompound, ISqlNodeWithSignature
{
    /// <summary>The name of the routine called.</summary>
    ISqlName GetName();

    /// <summary>The arguments of the call.</summary>
    IEnumerable<IParameterExpression> GetParameterExpressions();
}
