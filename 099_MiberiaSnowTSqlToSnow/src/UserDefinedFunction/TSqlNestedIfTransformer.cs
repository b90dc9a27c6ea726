/*
 * Handles an IF nested in a function block by returning a null expression and always reporting
 * success.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.UserDefinedFunction;

[Export(typeof(INestedStatementTransformer))]
public class TSqlNestedIfTransformer : NestedStatementTransformer<SqlBaseIf, SqlExpr>
{
    public override bool Transform(
        SqlBaseIf source, 
        NestedStatementContext context,
        out SqlExpr result)
    {
        result = null;
        return true;
    }
}
