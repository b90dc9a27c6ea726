/*
 * Maps a T12 greater-than node to the ANSI SqlGt node, carrying over its left and right operands
 * and the value held in its alias.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow
{
    [Export("T12->SqlSnow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdGtReplacer
        : TdSingleReplaceAstDelegate<TdGt, SqlGt, T12ToSnowReplacerContext>
    {
        protected override SqlGt NewNode(TdGt node, T12ToSnowReplacerContext ctx)
        {
            return Sql.Gt(node.Left, node.Right, node.Alias.Value);
        }
    }
}
