/*
 * Finds WITH clauses attached to a DELETE or UPDATE and marks the enclosing parent node for WITH
 * transformation. It also marks the WITH node itself when its first CTE is recursive.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using System.ComponentModel.Composition;

namespace Miberia.Snow.RSToSnow;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class RSWithClausePreProcess : BaseSearchAstDelegate<SqlWithCte, RSToSnowPreProcessContext>
{
    protected override void Visit(SqlWithCte node, RSToSnowPreProcessContext ctx)
    {
        if (IsInvalidStatement(node))
        {
            HandleDecorations(node, ctx);
        }
    }

    private static bool IsInvalidStatement(SqlWithCte node)
    {
        // Only DELETE and UPDATE bodies trigger the decorations.
        return node.Statement is SqlDelete or SqlUpdateStatement;
    }

    private static bool IsRecursive(SqlWithCte node)
    {
        // Only the first CTE is checked for the RECURSIVE keyword.
        return (node.CTEs.First as SqlCommonTableExpression)?.Recursive.HasValue == true;
    }

    private static void HandleDecorations(SqlWithCte node, RSToSnowPreProcessContext ctx)
    {
        // The transform marker goes on the context's parent node, not on the WITH node.
        RSDecorations.SetShouldTransformWithClause(ctx.Parent, ctx.ItemInstance);
        if (IsRecursive(node))
        {
            RSDecorations.SetRecursiveCte(node, ctx.ItemInstance);
        }
    }
}
