/*
 * Records each name in a select list into the innermost select scope when that scope has ambiguous
 * columns in aggregate clauses. BQSelectReplacer later uses these names for the outer projection.
 * The node itself is returned unchanged.
 */
namespace Miberia.Snow.BQToSnow;

using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.BQToSnow.PreProcess;
using Miberia.Snow.Common;

[ExtensibleAstDelegateExport("BQ->Snow")]
public class BQSingleNameExprReplacer : SingleReplaceAstDelegate<SqlExprName, SqlExpr, BQToSnowContext>
{
    protected override bool IsApplicable(SqlExprName node, BQToSnowContext context)
    {
        // Only names sitting directly in a select body qualify, and only while some select scope
        // is on the stack.
        if (context.Parent is SqlSelectBody && context.SelectScopes.TryPeek(out SelectScopeInfo selectScopeInfo))
        {
            return selectScopeInfo?.HasAmbiguousColumnsInAggregateClauses() == true;
        }
        return false;
    }

    protected override void EnterNode(SqlExprName node, BQToSnowContext ctx)
    {
        // Children of the name are not visited.
        ctx.Visitor.SkipChildren();
    }

    protected override SqlExpr NewNode(SqlExprName node, BQToSnowContext ctx)
    {
        // Peek relies on IsApplicable having found a scope on the stack.
        var selectScopeInfo = ctx.SelectScopes.Peek();
        var columnName = node.GetName(NameFormat.SimpleQualified);

        // Key and Value are the same, as we are not aware of possible aliases at this.
        selectScopeInfo.ColumnNameMappings[columnName] = columnName;

        return node;
    }
}
