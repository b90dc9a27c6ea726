/*
 * Removes a BQMaterializedViewPartitionBy node from the tree, but only when its direct parent is a
 * SqlCreateView. Its priority is above very high.
 */
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.BQ.Sql.Ast;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow;

[Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
public class BQMaterializedViewPartitionByReplacer : BaseRemoveNodeReplacer<BQMaterializedViewPartitionBy, BQToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.MoreThanVeryHigh;

    protected override bool IsApplicable(
        BQMaterializedViewPartitionBy node,
        BQToSnowContext context)
    {
        // With any other parent, the node stays in place.
        return context.Parent is SqlCreateView;
    }
}
