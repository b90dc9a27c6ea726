using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Makes Oracle <c>DELETE ... WHERE ROWID = Alias."ROW_ID"</c> executable in Snowflake by
    /// replacing the WHERE clause with the predicate built by <see cref="OraRowIdCursorLocatorBind"/>.
    ///
    /// Only fires when <see cref="OraRowIdCursorLocatorBind"/> finds the row-id bind alias on the
    /// DELETE (or on the original Oracle DELETE).
    /// </summary>
    [Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
    public class OraRowIdCursorLocatorDeleteReplacer : OraTopLevelQueryReplaceAstDelegate<SqlDeleteStatement, SqlDeleteStatement>
    {
        public override PriorityLevel SCPriority => PriorityLevel.Low;

        protected override bool IsApplicable(SqlDeleteStatement node, OraToSnowContext context)
        {
            // The check here falls back to the original DELETE when the current node has lost
            // the alias decoration.
            return OraRowIdCursorLocatorBind.ReadAlias(node, context.OriginalNode as SqlDeleteStatement, context.ItemInstance) != null;
        }

        protected override bool ReplaceTopLevel(SqlDeleteStatement node, OraToSnowContext ctx, out SqlDeleteStatement result)
        {
            result = node;

            // Checked again with the original Oracle DELETE, because copies of the node may have
            // lost the alias decoration.
            if (OraRowIdCursorLocatorBind.ReadAlias(node, ctx.OriginalNode as SqlDeleteStatement, ctx.ItemInstance) == null)
                return false;

            // The WHERE is replaced, not merged: Oracle's ROWID = Alias."ROW_ID" test has no
            // Snowflake form, so it is dropped in favour of the bind predicate.
            result = node.Copy(
                null,
                Option.New(Sql.WhereClause(OraRowIdCursorLocatorBind.CreatePredicate())),
                null,
                ctx);
            return true;
        }
    }
}
