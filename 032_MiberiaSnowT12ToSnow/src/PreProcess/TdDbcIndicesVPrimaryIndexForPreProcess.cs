/*
 * Runs on every FOR statement. The replacer's collector finds the targets, and only a non-empty
 * result is stored, so a missing decoration means no targets.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow.PreProcess;

// Decorates a FOR loop with the primary-index rebuild targets collected from it.
[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TdDbcIndicesVPrimaryIndexForPreProcess : BaseSearchAstDelegate<SqlForStatement, T12PreProcessContext>
{
    protected override void Visit(SqlForStatement node, T12PreProcessContext ctx)
    {
        var targets = TdDbcIndicesVPrimaryIndexForReplacer.CollectPrimaryIndexTargets(node);
        if (targets.Count == 0) return;

        TdDecorations.SetPrimaryIndexRebuildTargets(node, ctx.ItemInstance, targets);
    }
}
