// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlNodeWithExpressionArguments : ISqlCompound
{
    /// <summary>The expressions the node holds, in order (199, 099 read them).</summary>
    System.Collections.Generic.IEnumerable<SqlExpr> GetArguments();
}
