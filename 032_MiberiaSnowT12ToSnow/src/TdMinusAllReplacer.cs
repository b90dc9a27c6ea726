/*
 * Removes the ALL quantifier from MINUS set operations and leaves other MINUS forms untouched.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using Miberia.AnsiSql.Parser;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdMinusAllReplacer
    : TdSingleReplaceAstDelegate<SqlMinusSet, SqlMinusSet, T12ToSnowReplacerContext>
{
    protected override SqlMinusSet NewNode(
        SqlMinusSet node, T12ToSnowReplacerContext ctx)
    {
        // Without ALL, the node is returned as is. With ALL, a new MINUS with no quantifier
        // replaces it, so MINUS ALL becomes MINUS.
        if (node.Quantifier.Value is not SqlSetQuantifierAll _) return node;
        return Sql.MinusSet(null);
    }
}
