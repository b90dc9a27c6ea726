using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Issues;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.Common;

[ExcludeFromCodeCoverage]
/// <summary>
/// A reusable replacer for objects whose ALTER/DROP statement
/// could not be converted and that object is located in a table or schema.
/// It encapsulates the common pattern used by source-specific
/// <c>*TransformationPendingReplacer</c> classes.
/// </summary>
/// <remarks>
/// The missing dependencies check is invoked when the node also implements
/// <c>Miberia.AnsiSql.AST.ISqlReferencingElement</c>.
/// </remarks>
public abstract class BaseTransformationPendingReplacer<TDelegator, TContext> :
    SingleReplaceAstDelegate<TDelegator, TDelegator, TContext>
    where TDelegator : class, IAst, ICompound
    where TContext : ToSnowContext, IReplaceContext, IExtensibleAstDelegateContext
{
    /// <summary>
    /// Supplied through MEF constructor injection by subclasses that pass it on.
    /// </summary>
    private readonly MissingDependenciesHelper missingDependenciesHelper;

    [ImportingConstructor]
    protected BaseTransformationPendingReplacer(MissingDependenciesHelper missingDependenciesHelper)
    {
        this.missingDependenciesHelper = missingDependenciesHelper;
    }

    protected override TDelegator NewNode(TDelegator node, TContext ctx)
    {
        var result = node;

        // Dependency checking applies only to nodes that reference other SQL objects.
        if (node is ISqlReferencingElement)
        {
            missingDependenciesHelper.CheckForMissingDependencies(
                result,
                ctx);
        }

        // The node is kept but flagged with a redundant warning after it, carrying the node name
        // as an argument.
        EwiProcessor.AddEwiDecoration(
            result,
            ctx,
            IssueName.RedundantWarning,
            CommentPos.Below,
            GetNodeName(node));

        return result;
    }

    protected override void BeforeChildren(TDelegator node, TContext ctx)
    {
        // Children are skipped before the base hook runs, unlike the comment-out replacer, which
        // calls the base first.
        ctx.Visitor.SkipChildren(inclusive: false);
        base.BeforeChildren(node, ctx);
    }

    /// <summary>
    /// Hook for source-specific node name retrieval. By default returns
    /// the AST compound name; overrides can return a ANSI name.
    /// </summary>
    protected virtual string GetNodeName(TDelegator node) =>
        node.Services.GetCompoundName(node.TypeId);
}
