// Added: the first commit uses this interface (in its node classes and callers) but does not hold it;
// written from its callers.
namespace Miberia.AnsiSql.AST;

/// <summary>A role of ANSI SQL nodes; the node classes implement it and callers take it as a member type.</summary>
public interface ISqlDynamicSqlExpr : ISqlCompound
{
    /// <summary>
    /// The expression as the body of an EXECUTE IMMEDIATE (added by E2 for 125 DynamicSqlExecuteReplacer; 099 and 199
    /// call it too). Node classes deriving from SqlExpr answer with their own public SqlExpr.ToBodyExpr.
    /// </summary>
    SqlExpr ToBodyExpr() => this as SqlExpr;
}
