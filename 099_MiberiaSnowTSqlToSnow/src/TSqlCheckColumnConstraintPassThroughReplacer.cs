/*
 * Drops the NOT FOR REPLICATION option from T-SQL column CHECK constraints by copying the node
 * with that option empty; constraints without it go through the base replacement unchanged.
 */
using System.ComponentModel.Composition;
using Miberia.Transact.Sql.Ast;
using Miberia.AnsiSql.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlCheckColumnConstraintPassThroughReplacer : TSqlSingleReplaceAstDelegate<TSqlCheckColumnConstraint, TSqlCheckColumnConstraint, TSqlToSnowContext>
    {
        protected override TSqlCheckColumnConstraint NewNode(TSqlCheckColumnConstraint node, TSqlToSnowContext ctx)
        {
            if (node.NotForReplication.HasValue)
            {
                return node.Copy(notForReplication: Option<TSqlNotForReplicationOption>.Empty, trackerTokenSource: ctx);
            }

            return base.NewNode(node, ctx);
        }
    }
}
