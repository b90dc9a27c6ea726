/*
 * Turns a date cast written in curly braces into a DATE function call whose single argument is the
 * node's date literal.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.Expressions
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    public class TdDateCastCurlyBracesReplacer : TdSingleReplaceAstDelegate<TdDateCastCurlyBraces, SqlExpr, T12ToSnowReplacerContext>
    {
       protected override SqlExpr NewNode(TdDateCastCurlyBraces node, T12ToSnowReplacerContext ctx)
        {
            var date = Sql.SingleNameExpr((SqlIdent)"DATE");
            // The literal from the node is reused as given, and its text is not parsed or checked
            // here.
            var argumentList = Sql.ArgumentList(new List<SqlArgumentBase>
            {
                Sql.Argument(Sql.LiteralExpr(node.DateLiteral))
            });
            
            return Sql.FunctionExpr(date, argumentList);
        }
    }
}
