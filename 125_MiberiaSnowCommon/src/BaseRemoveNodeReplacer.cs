/*
 * Base for replacers that drop a node during conversion. ReplaceNode reports a successful
 * replacement whose result is null and records an assessment status on the original node. That
 * status is EmbeddedMigrated when the context asks for embedded marking and Ignored otherwise. By
 * default, children of the dropped node are not visited.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;
using Microsoft.Extensions.Logging.Abstractions;

using static Miberia.Assessment.AssessmentMode.Model.AssessmentStatusExtensions;

namespace Miberia.Snow.Common;

public abstract class BaseRemoveNodeReplacer<TDelegator, TContext>
    : SingleReplaceAstDelegate<TDelegator, TDelegator, TContext>
    where TDelegator : class, IAst
    where TContext : ToSnowContext, Zenletia.Common.Tools.Transform.IReplaceContext, Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext, ILocationContext, IEwiProcessorContext
{
    protected virtual bool ShouldSkipChildren { get; set; } = true;

    protected override bool ReplaceNode(TDelegator node,
        TContext ctx,
        out TDelegator result)
    {
        MarkConversionStatus(ctx);
        // Returning true with a null result is how this delegate signals that the node has no
        // replacement. MarkConversionStatus runs first, so the status is still recorded against
        // ctx.OriginalNode.
        result = null;
        return true;
    }

    protected override void BeforeChildren(TDelegator node,
        TContext ctx)
    {
        // The default is true, so descendants of a removed node are not visited. Subclasses that
        // set this to false still let other delegates see the children.
        if (ShouldSkipChildren)
            ctx.Visitor.SkipChildren();
        base.BeforeChildren(node, ctx);
    }
    
    private void MarkConversionStatus(TContext ctx)
    {
        var assessmentStatus = ctx.ShouldMarkWithEmbeddedStatus 
            ? Miberia.Assessment.AssessmentMode.Model.AssessmentStatus.EmbeddedMigrated
            : Miberia.Assessment.AssessmentMode.Model.AssessmentStatus.Ignored;
        
        ctx.OriginalNode.MarkTransformation(ctx, assessmentStatus);
    }
}
