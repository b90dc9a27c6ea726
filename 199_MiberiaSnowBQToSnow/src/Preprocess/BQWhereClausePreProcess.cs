/*
 * Tracks WHERE clause nesting on the shared struct manager: entering raises the level and exiting
 * lowers it. On exit, a clause whose visit set the struct flag is decorated as referencing a
 * struct.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.BQToSnow.Preprocess
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
    public class BQWhereClausePreProcess : BaseSearchAstDelegate<SqlWhereClause, BQToSnowPreProcessContext>
    {
        protected override void EnterNodeLogic(SqlWhereClause node, BQToSnowPreProcessContext ctx)
        {
            ctx.StructPreprocessManager.WhereClauseNestingLevel++;
            base.EnterNodeLogic(node, ctx);
        }

        protected override void ExitNode(SqlWhereClause node, BQToSnowPreProcessContext ctx)
        {
            if (ctx.StructPreprocessManager.WhereHasStructColumns)
            {
                Decorations.SetDecorationWhereClauseReferencesStruct(node, ctx.ItemInstance);
                // Clearing here lets an outer or later WHERE clause be checked afresh.
                ctx.StructPreprocessManager.WhereHasStructColumns = false;
            }
            ctx.StructPreprocessManager.WhereClauseNestingLevel--;
        }
    }
}
