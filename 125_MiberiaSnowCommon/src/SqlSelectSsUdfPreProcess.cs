/*
 * Marks a SELECT with INTO inside a function for conversion to an assignment when it reads from a
 * single dummy table and has no clause other than INTO and FROM. Its single-name INTO targets are
 * also excluded from single-access binding.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    [Export("PreProcessContract", typeof(IExtensibleAstDelegate))]    
    public class SqlSelectSsUdfPreProcess : SelectSsUdfPreProcess<SqlSelect, PreProcessContext>
    {
        protected override bool CustomIsApplicable(SqlSelect node, PreProcessContext context)
        {
            var selectBody = node.SelectBody;

            // The INTO check comes first, and MarkVariablesAsNotBinding depends on it, since it
            // reads IntoClause.Arguments with no null check.
            return selectBody.IntoClause is not null
                   && IsValidFromClause(selectBody, context)
                   && OnlyIntoAndFromClausesPresent(selectBody);
        }

        protected override void MarkVariablesAsNotBinding(SqlSelect node, PreProcessContext context)
        {
            // Only plain single-name targets are passed to the binding manager; other targets are
            // left alone, and nothing happens when no binding manager is set.
            foreach (var argumentBase in node.SelectBody.IntoClause.Arguments)
            {
                if (argumentBase is SqlArgument { Expr: SqlSingleNameExpr sqlSingleNameExpr })
                {
                    context.BindingManager?.IgnoreSingleAccessBinding(sqlSingleNameExpr, context.ItemInstance);
                }
            }
        }

        private static bool OnlyIntoAndFromClausesPresent(SqlSelectBody selectBody)
        {
            // An empty clause list returns true, leaving the decision to the INTO and FROM checks.
            foreach (var clause in selectBody.SelectBodyClauses)
            {
                if (clause is not SqlInto && clause is not SqlFromClause)
                {
                    return false;
                }
            }

            return true;
        }

        private bool IsValidFromClause(SqlSelectBody selectBody, PreProcessContext ctx)
        {
            var fromClause = selectBody.FromClause;

            // E.g. a FROM with two tables, or with one table that IsDummyTable rejects, fails the
            // check.
            return fromClause is { Tables.Count: 1 }
                   && fromClause.Tables.First is ISqlTableReference sqlTableReference
                   && ctx.IsDummyTable(sqlTableReference.GetName());
        }
    }
}
