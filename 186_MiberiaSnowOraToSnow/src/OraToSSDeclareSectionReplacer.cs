/*
 * Tracks declare-section scope while the visitor walks a declaration list, and appends generated
 * declarations for the top block of an anonymous block. BeforeChildren saves the current
 * bulk-collect targets on a stack, loads the targets of the enclosing procedural scope and pushes
 * the list onto CurrentDeclareSection. AfterChildren undoes both steps, so the two calls must stay
 * paired. NewNode returns a new list holding the original items followed by items from several
 * helpers.
 */
using System.Collections.Generic;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools.Composition;
using Miberia.Ora.Sql.Ast;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

/// <summary>
/// Replaces declaration sections in Oracle SQL scripts with their corresponding Snowflake syntax.
/// </summary>
[Export("Ora->Snow", typeof(IExtensibleAstDelegate))]
public class OraToSSDeclareSectionReplacer : OraToSSSingleReplaceAstDelegate<SqlDeclarationItemList, SqlDeclarationItemList, OraToSnowContext>
{
    private readonly OraAnonymousBlockUtils AnonymousBlockUtils;

    [ImportingConstructor]
    public OraToSSDeclareSectionReplacer([Import(AllowDefault = true)] OraAnonymousBlockUtils anonymousBlockUtils)
    {
        AnonymousBlockUtils = anonymousBlockUtils;
    }

    protected override void BeforeChildren(SqlDeclarationItemList node, OraToSnowContext ctx)
    {
        ctx.BulkCollectIntoTargetScopes.Push(ctx.BulkCollectIntoTargets);

        var proceduralScope = OraBulkCollectLoopUtils.GetProceduralScope(ctx);
        ctx.BulkCollectIntoTargets = proceduralScope is not null
            ? OraDecorations.GetBulkCollectIntoTargets(proceduralScope, ctx.ItemInstance)
            : null;

        // The stack was just pushed, so Count is above zero here. With no procedural scope, or no
        // targets recorded for it, Peek returns the outer targets saved above, and nested sections
        // inherit them.
        if (ctx.BulkCollectIntoTargets is null && ctx.BulkCollectIntoTargetScopes.Count > 0)
            ctx.BulkCollectIntoTargets = ctx.BulkCollectIntoTargetScopes.Peek();

        ctx.CurrentDeclareSection.Push(node);
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlDeclarationItemList node, OraToSnowContext ctx)
    {
        if (ctx.CurrentDeclareSection.Peek() is not null)
            ctx.CurrentDeclareSection.Pop();

        // The field is cleared first, so an empty stack leaves no targets rather than the inner
        // section's.
        ctx.BulkCollectIntoTargets = null;
        if (ctx.BulkCollectIntoTargetScopes.Count > 0)
            ctx.BulkCollectIntoTargets = ctx.BulkCollectIntoTargetScopes.Pop();

        base.AfterChildren(node, ctx);
    }

    protected override SqlDeclarationItemList NewNode(SqlDeclarationItemList node, OraToSnowContext ctx)
    {
        // Non-anonymous units and nested declare sections pass through unchanged. Only the section
        // whose nearest enclosing OraPlSqlBlock is the top block gets the extra items, so they are
        // added once per anonymous block.
        if (!ctx.IsAnonymousBlock() || !IsBlockParentTopBlock(ctx)) return node;
        var items = node.List.ToList();
        items.AddRange(AnonymousBlockUtils.CreateVarAnonymousBlock(ctx));
        items.AddRange(OraSequenceCurrvalCaptureHelper.BuildDeclarationItems(ctx.TopBlock, ctx.ItemInstance));
        items.AddRange(OraCursorIsOpenEmitHelper.BuildFlagDeclarations(ctx.TopBlock, ctx.ItemInstance));
        items.AddRange(OraNoDataFoundEmulationHelper.BuildDeclarationItems(ctx.TopBlock, ctx.ItemInstance));

        return Sql.DeclarationItemList(items);
    }

    private bool IsBlockParentTopBlock(OraToSnowContext ctx)
    {
        var lastBlock = ctx.GetParents().FirstOfType<OraPlSqlBlock>(ctx);
        return ctx.TopBlock == lastBlock;
    }
}
