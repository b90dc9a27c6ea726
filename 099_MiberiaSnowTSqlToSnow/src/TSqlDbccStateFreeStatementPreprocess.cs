/*
 * Visits each DBCC statement during preprocessing and marks it for removal for the current item
 * only when the classifier proves it has no observable effect.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlDbccStateFreeStatementPreprocess : BaseSearchAstDelegate<TSqlDbccStatement, TSqlPreProcessContext>
{
    protected override void Visit(TSqlDbccStatement node, TSqlPreProcessContext ctx)
    {
        if (TSqlDbccEffectClassifier.Classify(node) != TSqlDbccEffect.NoObservableEffect)
            return;

        node.SetShouldBeRemoved(ctx.ItemInstance);
    }
}
