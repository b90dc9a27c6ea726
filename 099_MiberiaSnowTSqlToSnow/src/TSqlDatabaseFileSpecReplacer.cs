/*
 * Leaves file specifications inside a database snapshot clause unchanged. IsApplicable matches
 * only when a TSqlDatabaseSnapshotClause is among the node's parents. BeforeChildren tells the
 * visitor to skip the subtree, and NewNode returns the node itself, so neither the spec nor its
 * children are rewritten.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlDatabaseFileSpecReplacer
    : TSqlSingleReplaceAstDelegate<TSqlDatabaseFileSpec, TSqlDatabaseFileSpec, TSqlToSnowContext>
    {
        protected override bool IsApplicable(TSqlDatabaseFileSpec node, TSqlToSnowContext context)
            => context.GetParents().HasOfType<TSqlDatabaseSnapshotClause>(context);

        /// <summary>
        /// Skipping here means no child of the file spec is visited on this pass.
        /// </summary>
        protected override void BeforeChildren(TSqlDatabaseFileSpec node, TSqlToSnowContext ctx)
        {
            ctx.Visitor.SkipChildren();
        }

        protected override TSqlDatabaseFileSpec NewNode(TSqlDatabaseFileSpec node, TSqlToSnowContext ctx)
        {
            return node;
        }
    }
}
