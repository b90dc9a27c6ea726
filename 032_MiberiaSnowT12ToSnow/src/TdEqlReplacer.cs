/*
 * Maps a T12 equality node to the ANSI SqlEql node, carrying over its left and right operands and
 * the value held in its alias.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{

    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdEqlReplacer
        : TdSingleReplaceAstDelegate<TdEql, SqlEql, T12ToSnowReplacerContext>
    {
        protected override SqlEql NewNode(TdEql node, T12ToSnowReplacerContext ctx)
        {
            return Sql.Eql(node.Left, node.Right, node.Alias.Value);
        }
    }
}
