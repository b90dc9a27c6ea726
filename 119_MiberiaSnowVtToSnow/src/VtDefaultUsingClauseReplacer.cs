/*
 * Translation rule that turns a Vertica DEFAULT USING clause into a standard default option
 * expression flagged with an issue. It applies only when the clause sits directly under a default
 * column constraint.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Vt.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;

namespace Miberia.Snow.VtToSnow
{
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    public class VtDefaultUsingClauseReplacer : SingleReplaceAstDelegate<VtDefaultUsingClause, SqlDefaultOptionExpression, VtToSnowContext>
    {
       protected override bool IsApplicable(VtDefaultUsingClause node, VtToSnowContext context)
        {
            var parents = context.GetParents();
            // Index 1 of the parent list is taken as the immediate parent; a clause under any
            // other node is left unchanged.
            var directParent = parents[1];

            return directParent is SqlDefaultColumnConstraint;
        }

        protected override SqlDefaultOptionExpression NewNode(VtDefaultUsingClause node, VtToSnowContext ctx)
        {
            // Keeps the clause's own expression, and the issue decoration is attached on the right
            // of the new node before it is returned.
            var defaultOption = Sql.DefaultOptionExpression(node.Expr);

            EwiProcessor.AddEwiDecoration(defaultOption, ctx, IssueName.OnlyCurrentWarehouousAndConditionsAreSupported, CommentPos.Right);
            return defaultOption;
        }
    }
}
