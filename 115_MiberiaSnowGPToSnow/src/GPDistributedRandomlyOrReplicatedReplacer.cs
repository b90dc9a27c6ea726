/*
 * Applies BaseRemoveNodeReplacer to GPDistributed clauses with a RANDOMLY or REPLICATED option,
 * except inside CREATE EXTERNAL TABLE.
 */
using Miberia.Pg.Sql.Ast;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.GP.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.GPToSnow
{
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    public class GPDistributedRandomlyOrReplicatedReplacer : BaseRemoveNodeReplacer<GPDistributed, GPToSnowContext>
    {
        protected override bool IsApplicable(GPDistributed node, GPToSnowContext context)
        {
            // The external-table check mirrors GPDistributedByReplacer; the two rules split
            // GPDistributed clauses by option type.
            return context.Parent is not SqlCreateExternalTable && node.DistributedOption is GPDistributedRandomlyOrReplicated;
        }
    }
}
