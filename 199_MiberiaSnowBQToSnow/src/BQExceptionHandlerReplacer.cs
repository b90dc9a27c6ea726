/*
 * Rewrites each exception handler so its statements run as before and then return an
 * OBJECT_CONSTRUCT of SQLERRM, SQLCODE and SQLSTATE. NewNode copies the handler with a new
 * statement list and passes null as the condition. CreateReturnStatement builds the RETURN that is
 * appended.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof (IExtensibleAstDelegate))]
public class BQExceptionHandlerReplacer : SingleReplaceAstDelegate<SqlExceptionHandler, SqlExceptionHandler, BQToSnowContext>
{
    private const string ErrorVariable = "SQLERRM";
    private const string SqlCodeVariable = "SQLCODE";
    private const string SqlStateVariable = "SQLSTATE";

    protected override SqlExceptionHandler NewNode(SqlExceptionHandler node, BQToSnowContext ctx)
    {
        var statements = new List<ISqlStatement>();
        statements.AddRange(node.Statements);
        // The RETURN is added after all of the original statements, so it runs last in the
        // handler.
        statements.Add(CreateReturnStatement());
        return node.Copy(condition: null, statements: statements);
    }

    private static SfStat CreateReturnStatement()
    {
        // Arguments alternate between a key literal and a variable reference, for example
        // 'SQLERRM' followed by SQLERRM. This gives one key-value pair per variable, three pairs
        // in all.
        var objectConstructArguments = new List<SqlArgumentBase>
        {
            Sql.Argument(Sql.LiteralExpr(ErrorVariable)),
            Sql.Argument(Sql.SingleNameExpr(ErrorVariable)),
            Sql.Argument(Sql.LiteralExpr(SqlCodeVariable)),
            Sql.Argument(Sql.SingleNameExpr(SqlCodeVariable)),
            Sql.Argument(Sql.LiteralExpr(SqlStateVariable)),
            Sql.Argument(Sql.SingleNameExpr(SqlStateVariable)),
        };

        var objectConstructCall = Sql.FunctionExpr(Sql.SingleNameExpr("OBJECT_CONSTRUCT"),
            Sql.ArgumentList(objectConstructArguments));

        return Sf.Stat(Sql.ReturnStatement(objectConstructCall), semicolon: false);
    }
}
