/*
 * Annotates function calls that the CHOOSE proof can classify with their index conversion kind and
 * arm family, whether every arm is a bounded integer, and whether the call sits under a HAVING
 * clause, then registers the call's source location. Calls that cannot be classified get neither
 * the classification nor the source registration.
 */
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlChooseFunctionPreprocess : BaseSearchAstDelegate<SqlFunctionExpr, TSqlPreProcessContext>
    {
        protected override void Visit(SqlFunctionExpr node, TSqlPreProcessContext ctx)
        {
            if (!TSqlChooseFunctionProof.TryClassify(
                    node, ctx,
                    out Functions.TSqlChooseIndexConversion kind,
                    out Functions.TSqlChooseArmFamily family))
            {
                // Not classified — leave node unannotated.
                return;
            }

            bool allArmsBoundedIntegers = TSqlChooseFunctionProof.AreAllArmsBoundedIntegers(node, ctx);
            // This checks the whole parent chain, not only the direct parent, so a call nested
            // deep inside a HAVING clause still counts.
            bool hasAncestorHaving = ctx.GetParents().HasOfType<SqlHavingClause>(ctx);
            TSqlDecorations.SetChooseFunctionClassification(node, ctx.ItemInstance, kind, family, allArmsBoundedIntegers, hasAncestorHaving);

            // Register the source only after the call has been classified.
            TSqlDecorations.RegisterChooseFunctionSource(node, ctx.ItemInstance, ctx.CurrentFileLocator);
        }
    }
}
