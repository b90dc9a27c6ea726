using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils.ScalarUdfExpressionFold;

/// <summary>
/// The binding seam of the scalar-UDF inliner. It answers "is this name bound here?" and "precomputed result for this
/// read".
/// </summary>
public interface ITSqlFoldScope
{
    /// <summary>
    /// Binds is asked before Resolve; Resolve is meant only for reads whose name this scope binds.
    /// </summary>
    bool Binds(string name);
    SqlExpr Resolve(TSqlAtNameExpr read);

    /// <summary>
    /// Optional hook fired for a converted function call node during fold composition. The default returns the
    /// converted expression unchanged.
    /// </summary>
    public SqlExpr ResolveCall(SqlFunctionExpr call, SqlExpr converted) => converted;
}
