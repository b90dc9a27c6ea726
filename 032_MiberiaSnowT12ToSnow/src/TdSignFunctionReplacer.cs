/*
 * Rewrites a SIGN function call for the Snow target as a new SIGN call that keeps only the first
 * of the original arguments, so any further arguments are dropped.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdSignFunctionReplacer : TdSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, T12ToSnowReplacerContext>
{

    #region Configuration

    protected override object SelectionKey => "SIGN";

    #endregion
    #region Template Methods
    protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, T12ToSnowReplacerContext ctx)
    {
        // Only the first argument goes into the new argument list.
        var arguments = new List<SqlArgumentBase>(){node.ArgumentList.Arguments.First};
        var functionName = Sql.SingleNameExpr("SIGN");

        // The copy takes the freshly built name and argument list in place of the originals.
        return node.Copy(functionName, Sql.ArgumentList(arguments,default));
    }

    #endregion Template Methods
}
