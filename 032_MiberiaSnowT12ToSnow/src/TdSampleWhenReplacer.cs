/*
 * Registers a replacer under the same "T12->SqlSnow" export that hands back each SAMPLE WHEN node
 * unchanged, keeping it as it stands in the rewritten tree.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.T12Data.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdSampleWhenReplacer : TdSingleReplaceAstDelegate<
    TdSampleWhen, 
    TdSampleWhen,
    T12ToSnowReplacerContext>
{
    protected override TdSampleWhen NewNode(TdSampleWhen node, T12ToSnowReplacerContext ctx)
    {
        return node;
    }
}
