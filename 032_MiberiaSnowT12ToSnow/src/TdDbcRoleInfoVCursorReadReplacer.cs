/*
 * Inside a cursor declaration, replaces a role-catalog table reference with a derived table that
 * lists roles, tags it with a single-column-subquery issue, and records the cursor as a
 * role-catalog cursor in the shared cursor information.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.T12ToSnow;

[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdDbcRoleInfoVCursorReadReplacer : TdSingleReplaceAstDelegate<
    SqlTableOrQueryFactor, SqlTableFactor, T12ToSnowReplacerContext>
{
    /// <summary>
    /// With several returnable cursors, this many or more dynamic result sets turns the rewrite
    /// off.
    /// </summary>
    private const int MinimumDynamicResultSets = 2;

    public override PriorityLevel SCPriority => PriorityLevel.Planned;

    protected override void BeforeChildren(SqlTableOrQueryFactor node, T12ToSnowReplacerContext ctx)
    {
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    protected override bool IsApplicable(SqlTableOrQueryFactor node, T12ToSnowReplacerContext context)
    {
        // The checks run from cheapest to most specific, and any failure leaves the reference
        // unchanged.
        if (!context.IsInsideCursorDeclaration ||
             !TdRoleCatalogShowRoles.IsRoleCatalogReference(node.TableOrQuery))
        {
            return false;
        }

        CursorsWithReturnInformation cursorsWithReturnInformation = context.CursorsWithReturnInformation;

        // Example: several returnable cursors with 2 dynamic result sets are rejected, while the
        // same cursors with 1 result set go on to the next checks.
        if (cursorsWithReturnInformation.HasMultipleReturnableCursors &&
            context.NumberOfDynamicResultSets >= MinimumDynamicResultSets)
        {
            return false;
        }

        // The cursor being declared must also be one that is opened.
        if (!cursorsWithReturnInformation.IsOpenedCursor(context.ParentCursorDeclarationName))
        {
            return false;
        }

        // The nearest enclosing cursor declaration supplies the decoration that decides whether
        // role-catalog names are kept.
        if (context.GetParents().FirstOfType<SqlCursorDeclare>(context) is not SqlCursorDeclare cursorDeclare)
            return false;

        return TdDecorations.KeepsRoleCatalogNames(cursorDeclare, context.ItemInstance);
    }

    protected override SqlTableFactor NewNode(SqlTableOrQueryFactor node, T12ToSnowReplacerContext ctx)
    {
        // Registration happens only for references that passed IsApplicable, and it comes before
        // the replacement is built.
        ctx.CursorsWithReturnInformation.RegisterRoleCatalogCursor(ctx.ParentCursorDeclarationName);

        SqlTableFactor newNode = TdRoleCatalogShowRoles.BuildRoleListDerivedTable(node.Options);

        EwiProcessor.AddEwiDecoration(newNode, ctx, IssueName.SubqueryExpectsSingleColumn);

        return newNode;
    }
}
