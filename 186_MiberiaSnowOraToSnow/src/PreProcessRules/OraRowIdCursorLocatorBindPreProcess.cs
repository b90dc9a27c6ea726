/*
 * Keeps a stack of rowid rewrite frames in ctx.RowIdLocator that follows nesting of cursor FOR
 * loops. When rowid conversion is enabled, a frame is pushed before the loop's children are
 * visited so rules running on nested nodes can read it. After the children, the loop's own frame
 * is popped only if it has no primary key plan. Before popping, a frame that holds a rewrite
 * leaves a locator alias decoration on the loop and flags its table as a base table. It may also
 * mark the cursor's select body for locator injection.
 */
using System.ComponentModel.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Snow.OraToSnow;
using Zenletia.Common.Tools.Composition;

namespace Miberia.Snow.OraToSnow.PreProcessRules;

[Export("PreProcessContract", typeof(IExtensibleAstDelegate))]
public class OraRowIdCursorLocatorBindPreProcess : BaseSearchAstDelegate<OraPlCursorForLoop, OraPreprocessContext>
{
    private readonly OraConversionService conversionService;
    private readonly Common.Utils.RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry;

    [ImportingConstructor]
    public OraRowIdCursorLocatorBindPreProcess(
        OraConversionService conversionService,
        Common.Utils.RowIdLocatorTablesRegistry rowIdLocatorTablesRegistry)
    {
        this.conversionService = conversionService;
        this.rowIdLocatorTablesRegistry = rowIdLocatorTablesRegistry;
    }

    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    protected override void BeforeChildren(OraPlCursorForLoop node, OraPreprocessContext ctx)
    {
        if (this.conversionService.EnableRowIdConversion)
        {
            // TryCreateFrame may return null, in which case nothing is pushed and AfterChildren
            // finds no frame of its own.
            var frame = OraRowIdCursorRewrite.TryCreateFrame(node, null, ctx.RowIdLocator);
            if (frame is not null)
            {
                ctx.RowIdLocator.PushCursorFrame(frame);
            }
        }

        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(OraPlCursorForLoop node, OraPreprocessContext ctx)
    {
        // The flag is not checked here; the reference match on Loop means only the frame pushed
        // for this loop is handled, and an outer loop's frame is left on the stack.
        var frame = ctx.RowIdLocator.CurrentCursorFrame;
        if (frame is not null
            && ReferenceEquals(frame.Loop, node)
            && frame.PrimaryKeyPlan is null)
        {
            if (frame.HasRewrite)
            {
                OraDecorations.SetRowIdCursorLocatorAlias(node, ctx.ItemInstance, frame.LocatorAlias);
                this.FlagLocatorTable(frame, ctx);
                // A projection is injected only when the frame asks for one and a select body is
                // present to carry it.
                if (frame.NeedsLocatorProjection
                    && frame.SelectBody is not null)
                {
                    OraDecorations.SetRowIdInjectLocator(
                        frame.SelectBody, ctx.ItemInstance, true);
                }
            }

            ctx.RowIdLocator.PopCursorFrame();
        }
        base.AfterChildren(node, ctx);
    }

    /// <summary>
    /// Resolves the frame's full table name using the current implicit schema and flags the
    /// resulting symbol as a base table in the registry.
    /// </summary>
    private void FlagLocatorTable(
        OraRowIdCursorRewriteFrame frame,
        OraPreprocessContext ctx)
    {
        var tableSymbol = OraRowIdConversionUtils.ResolveTableSymbol(
            CommonUtils.EmitSqlName(frame.TableFullName),
            ctx.SymbolResolver,
            ctx.CurrentImplicitSchema,
            true);
        this.rowIdLocatorTablesRegistry.FlagBaseTable(tableSymbol);
    }
}
