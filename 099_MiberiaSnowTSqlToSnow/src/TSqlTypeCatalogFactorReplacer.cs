/*
 * Matches table factors that a prior pass decorated as eliminated type-catalog factors, at the
 * most specific priority. NewNode is not overridden, so the replacement comes from
 * TSqlSingleReplaceAstDelegate.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlTypeCatalogFactorReplacer : TSqlSingleReplaceAstDelegate<SqlTableOrQueryFactor, SqlTableOrQueryFactor, TSqlToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.MostSpecific;

        protected override bool IsApplicable(SqlTableOrQueryFactor node, TSqlToSnowContext ctx)
        {
            return node.IsEliminatedTypeCatalogFactor(ctx.ItemInstance);
        }
    }
}
