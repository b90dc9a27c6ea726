/*
 * Drops each FOR UPDATE clause and flags the enclosing select with a ForUpdateSelectRemoved issue
 * instead.
 */
namespace Miberia.Snow.OraToSnow
{
    using AnsiSql.AST;
    using Common;
    using Zenletia.Common.Tools.Composition;
    using System.ComponentModel.Composition;
    /// <summary>
    /// Replacer for forUpdateClause()
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraForUpdateClauseReplacer : OraSingleReplaceAstDelegate<SqlForUpdate, SqlForUpdate, OraToSnowContext>
    {
        protected override void BeforeChildren(SqlForUpdate node, OraToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);
            // Resets child skipping after the base hook, so the clause's children are still
            // traversed before the node is replaced.
            ctx.Visitor.SkipChildren(false);
        }
        protected override SqlForUpdate NewNode(SqlForUpdate node, OraToSnowContext ctx)
        {

            // The first ISqlSelect among the parents receives the decoration; with none, the
            // clause is dropped without a marker.
            var selectStatement = ctx.GetParents().FirstOfType<ISqlSelect>(ctx);
            if (selectStatement != null)
            {
                EwiProcessor.AddEwiDecoration(selectStatement, ctx, Issues.IssueName.ForUpdateSelectRemoved);
            }

            // It is better not to add SELECT For UPDATE clause than commenting it.
            return null;
        }
    }
}
