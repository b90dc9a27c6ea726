/*
 * Rewrites DB2 EMPTY_CLOB and EMPTY_DBCLOB function calls into an empty string literal during DB2
 * to Snow translation.
 */
using System;
using System.ComponentModel.Composition;

using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.Db2ToSnow;

[Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
public class DB2EmptyCLOBFunctionExprReplacer : SingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, Db2ToSnowContext>
{
    protected override bool IsApplicable(SqlFunctionExpr node, Db2ToSnowContext context)
    {
        // The name comparison ignores case, and the arguments are never inspected, so any call
        // with either name is replaced.
        return FunctionArgumentUtils.GetFunctionName(node)
                   .Equals("EMPTY_DBCLOB", StringComparison.OrdinalIgnoreCase) ||
            FunctionArgumentUtils.GetFunctionName(node)
                   .Equals("EMPTY_CLOB", StringComparison.OrdinalIgnoreCase);
    }

    protected override SqlExpr NewNode(SqlFunctionExpr node, Db2ToSnowContext ctx) =>
        Sql.LiteralExpr(string.Empty);
}
