/*
 * Marks the function call of a statement that has the whole-assignment-call shape, provided the
 * context allows marking. Statements of any other shape, or statements seen where marking is not
 * allowed, are left without a decoration.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlWholeAssignmentCallPreprocess : BaseSearchAstDelegate<TSqlStat, TSqlPreProcessContext>
    {
        protected override void Visit(TSqlStat node, TSqlPreProcessContext ctx)
        {
            if (!TSqlWholeAssignmentCallShape.TryRecognize(node, out var sqlFunction))
            {
                return;
            }

            if (!TSqlWholeAssignmentCallShape.IsMarkable(ctx))
            {
                return;
            }

            // The decoration goes on the recognized function, keyed by the current item instance.
            TSqlDecorations.MarkAsWholeAssignmentCall(sqlFunction, ctx.ItemInstance);
        }
    }
}
