/*
 * Marks single-name expressions that the CHOOSE proof shows are integer columns of a set CTE, so
 * later rules can read that mark from the item instance.
 */
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlChooseCteIndexPreprocess : BaseSearchAstDelegate<TSqlSingleNameExpr, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlSingleNameExpr node, TSqlPreProcessContext ctx)
        {
            // Names that fail the proof are left unmarked.
            if (TSqlChooseFunctionProof.IsProvenSetCteIntegerColumn(node, ctx))
            {
                TSqlDecorations.MarkAsProvenChooseCteIntegerColumn(node, ctx.ItemInstance);
            }
        }
    }
}
