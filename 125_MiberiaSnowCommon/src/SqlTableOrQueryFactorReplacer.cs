/*
 * Exported with high priority for T12->SqlSnow, Sy->Snow and TSql->Snow, this remove-node replacer
 * applies to table-or-query factors whose from-repeated decoration, read for ctx.ItemInstance, is
 * true.
 */
using Miberia.AnsiSql.AST;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;

using Miberia.Snow.Issues;

namespace Miberia.Snow.Common
{
    [Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class SqlTableOrQueryFactorReplacer : BaseRemoveNodeReplacer<SqlTableOrQueryFactor, ToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.High;
        
        protected override bool IsApplicable(SqlTableOrQueryFactor node, ToSnowContext ctx)
        {
            return Decorations.GetDecorationForFromRepeated(node, ctx.ItemInstance);
        }
    }
}
