/*
 * For a T12 UPDATE with a named target, passes the expression of each plain SET assignment,
 * together with the target's internal name, to the uppercase-value helper, which decides whether
 * to mark it.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.T12ToSnow.Utilities;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow.PreProcess
{
    [Export("PreProcessContract", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TdUpdateUppercaseValuePreprocess : BaseSearchAstDelegate<TdUpdateStatement, T12PreProcessContext>
    {
        protected override void Visit(TdUpdateStatement node, T12PreProcessContext ctx)
        {
            var sqlName = (node.TargetTable.First as SqlUpdateTargetName)?.NameTarget;
            var targetName = sqlName?.GetName(NameFormat.Internal);
            // A target that is not a named target, or whose name is null or empty, ends the visit
            // with nothing marked.
            if (string.IsNullOrEmpty(targetName))
            {
                return;
            }

            foreach (var element in node.SetClause.SetClauseList)
            {
                // Set elements of other kinds carry no single expression here and are skipped.
                if (element is not SqlUpdateSetExprElement setExprElement)
                {
                    continue;
                }

                TdUppercaseValueHelper.MarkAssignmentIfTargetUppercase(setExprElement.Expr, targetName, ctx);
            }
        }
    }
}
