/*
 * Records a flat FOR XML EXPLICIT plan on the SELECT body that owns a FOR clause, along with an
 * "admitted" mark, so later passes can read both from the body. Applicability limits this to FOR
 * clauses directly under a TSqlSelectBody that are not reached through a set operation and have no
 * CTE among their parents. The shape reader resolves symbols through the context's resolver. When
 * the reader fails or returns a null plan, nothing is written.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.XML;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class TSqlForXmlExplicitFlatPreprocess : BaseSearchAstDelegate<TSqlForClause, TSqlPreProcessContext>
{
    protected override bool IsApplicable(TSqlForClause node, TSqlPreProcessContext ctx)
    {
        return ctx.Parent is TSqlSelectBody &&
            !IsOnSetOperationArm(ctx) &&
            !BindsRelationNamesInQueryText(ctx);
    }

    protected override void EnterNodeLogic(TSqlForClause node, TSqlPreProcessContext ctx)
    {
        if (ctx.Parent is not TSqlSelectBody body)
        {
            return;
        }

        if (TSqlForXmlExplicitFlatShapeReader.TryRead(
            body,
            key => ctx.SymbolResolver.GetSymbol(key),
            out var plan)
            && plan is not null)
        {
            // The admitted mark and the plan are written together, and only after a successful
            // read with a non-null plan, so this pass never leaves one without the other.
            TSqlDecorations.SetFlatForXmlExplicitAdmitted(body, ctx.ItemInstance);
            TSqlDecorations.SetFlatForXmlExplicitPlan(body, ctx.ItemInstance, plan);
        }
    }

    private static bool IsOnSetOperationArm(TSqlPreProcessContext ctx)
    {
        var parents = ctx.GetParents();
        // Select bodies, selects and parenthesized selects are passed over, so a FOR clause inside
        // `(SELECT ...)` that is an arm of a UNION still counts as being on the arm. The first
        // parent of any other kind ends the search with false.
        for (int i = 0; i < parents.Count; i++)
        {
            var parent = parents[i];
            if (parent is SqlSetOperation || parent is SqlSetOperationPart)
            {
                return true;
            }

            if (parent is TSqlSelectBody || parent is SqlSelect || parent is TSqlParenthesizedSelect)
            {
                continue;
            }

            return false;
        }

        return false;
    }

    /// <summary>
    /// Any SqlWithCte in the parent list excludes the clause, wherever it sits in that list.
    /// </summary>
    private static bool BindsRelationNamesInQueryText(TSqlPreProcessContext ctx) =>
        ctx.GetParents().HasOfType<SqlWithCte>(ctx);
}
