/*
 * Removes PARTITIONED BY clauses through the base node remover. When the migration data service's
 * AddPartitionedColumnsToTableDefinition setting is on, the clause's columns are first stored on
 * the shared conversion context. Code that reads the context can then use them after the clause is
 * gone.
 */
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.HvToSnow
{
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    public class HvPartitionedByReplacer : BaseRemoveNodeReplacer<HvPartitionedBy, HvToSnowContext>
    {
        private readonly Miberia.Snow.Assessment.IMigrationDataService ConversionService;

        [ImportingConstructor]
        public HvPartitionedByReplacer(Miberia.Snow.Assessment.IMigrationDataService conversionService)
        {
            this.ConversionService = conversionService;
        }
        protected override bool ReplaceNode(HvPartitionedBy node, HvToSnowContext ctx, out HvPartitionedBy result)
        {
            if(ConversionService.AddPartitionedColumnsToTableDefinition)
            {
                // ToList takes a snapshot of the columns, so the stored list does not depend on
                // the removed node.
                ctx.PartitionedColumns = node.Columns.ToList();
            }
            return base.ReplaceNode(node, ctx, out result);
        }
        /// <summary>
        /// Returning false means the clause's children are still visited.
        /// </summary>
        protected override bool ShouldSkipChildren => false;
    }
}
