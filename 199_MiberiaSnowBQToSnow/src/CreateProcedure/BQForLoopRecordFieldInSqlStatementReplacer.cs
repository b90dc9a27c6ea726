/*
 * Flags qualified names that carry a decoration marking them as a FOR-loop record field used
 * inside a SQL statement. It attaches the BQForLoopRecordFieldInSqlStatement EWI comment on the
 * left of the name and returns the same node, so the name itself is not rewritten.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.BQToSnow.CreateProcedure
{
    [Export("BQ->Snow", typeof(IExtensibleAstDelegate))]
    public class BQForLoopRecordFieldInSqlStatementReplacer : SingleReplaceAstDelegate<SqlQualifiedNameExpr, SqlQualifiedNameExpr, BQToSnowContext>
    {
        public override PriorityLevel SCPriority => PriorityLevel.VeryHigh;

        protected override bool IsApplicable(SqlQualifiedNameExpr node, BQToSnowContext context)
        {
            // Applicability rests only on that decoration being present for the current item
            // instance; an undecorated name is never touched.
            return BQDecorations.GetDecorationLoopRecordFieldInSqlStatement(node, context.ItemInstance);
        }

        protected override SqlQualifiedNameExpr NewNode(SqlQualifiedNameExpr node, BQToSnowContext ctx)
        {
            var newNode = node;
            EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.BQForLoopRecordFieldInSqlStatement, Zenletia.Common.AST.CommentPos.Left);
            return newNode;
        }
    }
}
