/*
 * Strips the outer-join wrapper and returns its inner expression. It does so when the query's
 * JoinTablesData says joins must become ANSI syntax, or when the wrapped table was outer-joined to
 * no other tables. The first removal also sets RemovedNonAnsiOuterJoin and stores the join data
 * back as a decoration on the select at the top of ctx.CurrentSelect.
 */
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;

using Miberia.AnsiSql.AST;


namespace Miberia.Snow.OraToSnow
{
    [Export("Ora->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class OraExprOuterJoinReplacer : OraSingleReplaceAstDelegate<SqlExprOuterJoin, SqlExpr, OraToSnowContext>
    {
        protected override bool IsApplicable(SqlExprOuterJoin node, OraToSnowContext context)
        {
            var outerJoinData = SelectOuterJoinTransformationUtils.GetOuterJoinData(context);
            // With no stored join data for the context, the node is never replaced.
            return outerJoinData != null && (outerJoinData.ShouldConvertJoinsToAnsiSyntax() || JoinedToOnlyConstants(node, outerJoinData, context.ItemInstance));
        }

        protected override SqlExpr NewNode(SqlExprOuterJoin node, OraToSnowContext ctx)
        {
            MarkNonAnsiOuterJoinsRemoved(ctx);
            return node.Expression;
        }

        private void MarkNonAnsiOuterJoinsRemoved(OraToSnowContext ctx)
        {
            var outerJoinData = SelectOuterJoinTransformationUtils.GetOuterJoinData(ctx);
            // The flag check makes the decoration write happen once per JoinTablesData instance
            // rather than for every wrapper removed.
            if (outerJoinData != null && !outerJoinData.RemovedNonAnsiOuterJoin)
            {
                outerJoinData.RemovedNonAnsiOuterJoin = true;
                OraDecorations.SetOuterJoinExprDecoration(ctx.CurrentSelect.Peek(), ctx.ItemInstance, outerJoinData);
            }
        }

        private bool JoinedToOnlyConstants(SqlExprOuterJoin node, JoinTablesData joinTablesData, IDecorable itemInstance)
        {
            // The outer-joined table comes from a decoration on the node, not from its children.
            var table = OraDecorations.GetOuterJoinedTable(node, itemInstance);
            return joinTablesData.IsTableOuterJoinedButNotToTables(table);
        }
    }
}
