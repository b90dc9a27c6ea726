using System.Linq;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Wraps a top-level SELECT that holds KEEP (DENSE_RANK ...) subqueries in a WITH clause
    /// carrying the common table expressions collected for them during the traversal.
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraKeepDenseRankTopLevelReplacer : OraTopLevelQueryReplaceAstDelegate<SqlSelect, SqlQuery>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Default;

        protected override bool IsApplicable(SqlSelect node, OraToSnowContext context) =>
            OraDecorations.HasKeepDenseRankSubquery(node, context.ItemInstance);

        // Clears the CTEs left pending by an earlier SELECT before this one is traversed.
        protected override void EnterNodeExt(SqlSelect node, OraToSnowContext ctx)
        {
            // Without this clear, CTEs collected for an earlier SELECT would be attached to this
            // one's WITH clause.
            ctx.PendingKeepCtes.Clear();
            base.EnterNodeExt(node, ctx);
        }

        protected override SqlQuery NewNode(SqlSelect node, OraToSnowContext ctx)
        {
            // When nothing was collected, the SELECT is returned unchanged rather than wrapped in
            // an empty WITH.
            if (ctx.PendingKeepCtes.Count == 0) return node;
            // ToList copies the pending CTEs, so a later clear for the next SELECT does not empty
            // this WITH clause.
            return Sql.WithCte(node, null, ctx.PendingKeepCtes.ToList(), null, new Comments());
        }
    }
}
