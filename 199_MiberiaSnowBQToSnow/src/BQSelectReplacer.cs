/*
 * Re-projects a SELECT whose scope reports ambiguous columns in aggregate clauses. The original
 * query becomes a derived table under an outer SELECT. EnterNodeExt pushes the select's scope onto
 * ctx.SelectScopes before its children are visited. While the children are visited,
 * BQSingleNameExprReplacer records select-list names into the scope on top of the stack. NewNode
 * pops that scope, so each push has a matching pop.
 */
namespace Miberia.Snow.BQToSnow;

using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.AnsiToSnow;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.BQToSnow.PreProcess;
using Miberia.Snow.Issues;
using Miberia.BQ.Sql.Ast;
using Miberia.SnowFlake.Sql.Ast;

    [ExtensibleAstDelegateExport("BQ->Snow")]
public class BQSelectReplacer : BQTopLevelQueryReplaceAstDelegate<SqlSelect, SqlSelect>
{
    protected override void EnterNodeExt(SqlSelect node, BQToSnowContext ctx)
    {
        var selectScope = BQDecorations.GetSelectScope(node, ctx.ItemInstance);
        ctx.SelectScopes.Push(selectScope);
    }

    protected override SqlSelect NewNode(SqlSelect node, BQToSnowContext ctx)
    {
        // The pop happens even when no rewrite follows, which keeps the stack balanced for
        // enclosing selects.
        if (ctx.SelectScopes.TryPop(out SelectScopeInfo selectScopeInfo) && selectScopeInfo != null &&
               selectScopeInfo.HasAmbiguousColumnsInAggregateClauses())
        {
            var columns = new List<SqlExpr>();
            foreach (var aliasInfo in selectScopeInfo.ColumnNameMappings)
            {
                // Key is the source column and Value is the alias. Since the names are recorded
                // with Key equal to Value, a column a comes out as "a AS a".
                var columnRenamed = Sql.AsClause(Sql.SimpleName(aliasInfo.Value), true);
                var newColumnItem = Sql.ExprAlias(Sql.SingleNameExpr(aliasInfo.Key), columnRenamed);
                columns.Add(newColumnItem);
            }

            // The whole original select becomes a parenthesized subquery with no alias.
            List<SqlFromElement> fromElements = new List<SqlFromElement> { Sql.DerivedTableFactor(Sql.SubQuery(node, lpar: true, rpar: true), null) };
            SqlFromClause fromClause = Sql.FromClause(from: true, fromElements);

            SqlSelectBody selectBody = Sql.SelectBody(null, columns: columns,
                                                           new List<SqlSelectBodyClause>() { fromClause });

            // Only the body is replaced; the rest of the select node is kept by the copy.
            return node.Copy(selectBody);
        }

        return node;
    }
}
