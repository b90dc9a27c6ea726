/*
 * Flags the column list of a DB2 correlation name with a semantics-difference issue when the name
 * sits anywhere under a DELETE or UPDATE statement and has a column list. The node itself is
 * returned unchanged, so the only effect is the added decoration.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.DB2.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Db2ToSnow
{
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class Db2AsCorrelationNameReplacer : SingleReplaceAstDelegate<Db2AsCorrelationName, Db2AsCorrelationName, Db2ToSnowContext>
    {
        protected override bool IsApplicable(Db2AsCorrelationName node, Db2ToSnowContext context)
        {
            // Every ancestor is searched, not just the direct parent. Any non-null match means a
            // DELETE or UPDATE statement encloses the correlation name.
            bool isInsertedOrSelectedAndDeleted = context.GetParents().FirstOrDefault(context, (ctx, node) => node is Db2DeleteStatement ||
                                                                                                              node is Db2UpdateStatement) != null;
            // Without a column list there is nothing to attach the issue to, so such nodes are
            // left alone.
            return isInsertedOrSelectedAndDeleted && node.ColumnNameList.HasValue;
        }

        protected override Db2AsCorrelationName NewNode(Db2AsCorrelationName node, Db2ToSnowContext ctx)
        {
            // The column list from ctx.OriginalNode is passed with the current one, so the
            // decoration can relate the two lists.
            Db2ColumnList originalColumnList = ((Db2AsCorrelationName)ctx.OriginalNode).ColumnNameList.Value;
            Db2AsCorrelationName result = node;
            EwiProcessor.AddEwiDecoration(result.ColumnNameList.Value, originalColumnList, ctx, IssueName.DB2_003_DIFFERENTSEMANTICS_MODIFYINGINCLUDEDCOLUMNS);
            return result;
        }
    }
}
