/*
 * While at least one subquery column scope is open, records each column name expression into the
 * innermost scope, together with the column name directly enclosing it, if any, and whether it
 * lies in the projection of its nearest enclosing SELECT.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common.Models;

namespace Miberia.Snow.Common;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class SqlSubqueryColumnReferenceCollectorPreProcess : BaseSearchAstDelegate<SqlExprName, PreProcessContext>
{
    protected override bool IsApplicable(SqlExprName node, PreProcessContext ctx)
        => ctx.SubqueryColumnScopes.Count > 0;

    protected override void EnterNodeLogic(SqlExprName node, PreProcessContext ctx)
    {
        // Peek targets only the innermost scope; outer scopes do not receive the column.
        var scope = ctx.SubqueryColumnScopes.Peek();
        scope.Columns.Add(node);

        if (ctx.GetParents().FirstOrDefault() is SqlExprName enclosingColumn)
        {
            scope.EnclosingColumns[node] = enclosingColumn;
        }
        if (IsInsideEnclosingSelectProjection(node, ctx))
        {
            scope.ProjectionColumns.Add(node);
        }
    }

    /// <summary>
    /// Walks ancestors from the nearest outward to the first SELECT; the node counts as projected
    /// only if an ancestor passed on the way is that SELECT's column list, so a column in its WHERE
    /// clause gives false, as does having no SELECT ancestor.
    /// </summary>
    private static bool IsInsideEnclosingSelectProjection(SqlExprName node, PreProcessContext ctx)
    {
        var ancestors = new List<Compound>();
        foreach (var ancestor in ctx.GetParents())
        {
            if (ancestor is SqlSelect enclosingSelect)
            {
                var projection = enclosingSelect.SelectBody.Columns.First;
                return ancestors.Any(ancestor => ancestor == projection);
            }
            ancestors.Add(ancestor);
        }
        return false;
    }
}
