/*
 * Low-priority copy of every Spark insert body without a BY expression. It clears one flag and
 * empties the partition clause, leaving BY nodes to SparkInsertByNameReplacer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Hv.Sql.Ast;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Spark.Sql.Ast;

namespace Miberia.Snow.SparkToSnow;
 
[Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
[Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
public class SparkInsertIntoBodyReplacer:
    SingleReplaceAstDelegate<SparkInsertIntoBody, SparkInsertIntoBody, SparkToSnowContext>
{
    public override PriorityLevel SCPriority => PriorityLevel.Low;

    protected override bool IsApplicable(SparkInsertIntoBody node, SparkToSnowContext context)
    {
        // Nodes with a BY expression are excluded so the two insert replacers never both rewrite
        // the same node.
        return !node.ByExpr.HasValue;
    }

    protected override SparkInsertIntoBody NewNode(SparkInsertIntoBody node, SparkToSnowContext ctx)
    {
        return node.Copy(null, false, null, null, Option<HvPartitionClause>.Empty, null, null, null, ctx);
    }
}
