using System.ComponentModel.Composition;
using System.Collections.Immutable;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;
using Miberia.Snow.Assessment;
using Miberia.Snow.Issues;
using Miberia.Snow.Common.Replacers;
using Miberia.T12Data.Script.Ast;
using Miberia.T12Data.Sql.Ast;

namespace Miberia.Snow.T12ToSnow;

/// <summary>
/// Comments out a macro that references a DBC view with no functional Snow counterpart (e.g. DBC.IndicesV).
/// An EWI naming the view is added to the commented-out statement.
/// </summary>
[Export("T12->SqlSnow", typeof(IExtensibleAstDelegate))]
public class TdMacroReferencingUnsupportedDbcViewReplacer
    : TopLevelUnitReplaceAstDelegate<TdCreateMacro, TdCreateMacro, T12ToSnowReplacerContext>
{
    /// <summary>
    /// Very low priority lets other replacers run first, before this one comments out the whole
    /// macro.
    /// </summary>
    public override PriorityLevel SCPriority => PriorityLevel.VeryLow;

    protected override bool IsApplicable(TdCreateMacro node, T12ToSnowReplacerContext context)
        => TdDecorations.GetMacroUnsupportedDbcViewReference(node, context.ItemInstance) != null;

    // The children are all discarded by the comment-out, so visiting them is skipped.
    protected override void BeforeChildren(TdCreateMacro node, T12ToSnowReplacerContext ctx)
    {
        // Once the macro is commented out, rewrites to its body would not be printed, so its
        // children are not visited.
        ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }

    protected override TdCreateMacro NewNode(TdCreateMacro node, T12ToSnowReplacerContext ctx)
    {
        // IsApplicable already found a reference, so the empty-string fallback only keeps the
        // argument non-null.
        var viewName = TdDecorations.GetMacroUnsupportedDbcViewReference(node, ctx.ItemInstance)
                       ?? string.Empty;

        // The EWI is attached before CommentOut so that it sits on the node that gets commented
        // out.
        ctx.EwiProcessor.AddEwiDecoration(node, ctx, IssueName.DbcViewNotSupportedEwi, default, viewName);

        PrettyPrinter.CommentOut(ctx.ItemInstance, node, default(ImmutableArray<string>));

        // The same node is returned; the change lies in how it is printed.
        return node;
    }
}
