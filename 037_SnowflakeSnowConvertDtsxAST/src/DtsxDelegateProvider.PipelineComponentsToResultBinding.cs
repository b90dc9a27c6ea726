using static Zenletia.Common.Tools.DelegateProviderBase;
using Miberia.AnsiSql.AST;
using System.Diagnostics.CodeAnalysis;
using System.Collections.Immutable;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
#nullable disable
namespace Snowflake.SnowConvert.Dtsx.AST;
/// <summary>
/// Abstract DelegateProvider for Node
/// </summary>
public abstract partial class DtsxDelegateProvider<TContext> : SqlDelegateProvider<TContext>
{
    #region Delegate Request VisitPipelineComponents::DtsxPipelineComponents
    /// <summary>
    /// Request delegate for DtsxPipelineComponents
    /// VisitPipelineComponents::DtsxPipelineComponents
    /// </summary>
    [DelegateRequest(1, 52, VisitorRequest.Visit)]
    protected virtual void VisitPipelineComponents(DtsxPipelineComponents node, TContext ctx)
    {
        // Every hook in this class forwards to the hook of the parent kind. A subclass that
        // overrides only the Compound hook still receives pipeline components, while one that
        // overrides this method cuts that node off from the Compound handling unless it calls
        // base.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPipelineComponents
    /// VisitPipelineComponents::DtsxPipelineComponents
    /// </summary>
    [DelegateRequest(1, 52, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPipelineComponents(DtsxPipelineComponents node, TContext ctx)
    {
        // This forwards to the Compound chain, so generic before-children handling still runs when
        // only Compound is overridden.
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPipelineComponents
    /// VisitPipelineComponents::DtsxPipelineComponents
    /// </summary>
    [DelegateRequest(1, 52, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPipelineComponents(DtsxPipelineComponents node, TContext ctx)
    {
        // Overriding this method without calling base skips the Compound after-children step for
        // this node kind.
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPipelineComponents
    /// VisitPipelineComponents::DtsxPipelineComponents
    /// </summary>
    [DelegateRequest(1, 52, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePipelineComponents(DtsxPipelineComponents node, TContext ctx)
    {
        // Enter and exit hooks are forwarded in matching pairs. Changing one side's target without
        // the other can unbalance enter/exit state kept by subclasses.
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPipelineComponents
    /// VisitPipelineComponents::DtsxPipelineComponents
    /// </summary>
    [DelegateRequest(1, 52, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePipelineComponents(DtsxPipelineComponents node, TContext ctx)
    {
        // This pairs with EnterNodePipelineComponents. Both go to the Compound chain.
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitPipelinePaths::DtsxPipelinePaths
    /// <summary>
    /// Request delegate for DtsxPipelinePaths
    /// VisitPipelinePaths::DtsxPipelinePaths
    /// </summary>
    [DelegateRequest(1, 53, VisitorRequest.Visit)]
    protected virtual void VisitPipelinePaths(DtsxPipelinePaths node, TContext ctx)
    {
        // Pipeline paths fall back to the Compound visit unless a subclass overrides this method.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPipelinePaths
    /// VisitPipelinePaths::DtsxPipelinePaths
    /// </summary>
    [DelegateRequest(1, 53, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPipelinePaths(DtsxPipelinePaths node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPipelinePaths
    /// VisitPipelinePaths::DtsxPipelinePaths
    /// </summary>
    [DelegateRequest(1, 53, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPipelinePaths(DtsxPipelinePaths node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPipelinePaths
    /// VisitPipelinePaths::DtsxPipelinePaths
    /// </summary>
    [DelegateRequest(1, 53, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePipelinePaths(DtsxPipelinePaths node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPipelinePaths
    /// VisitPipelinePaths::DtsxPipelinePaths
    /// </summary>
    [DelegateRequest(1, 53, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePipelinePaths(DtsxPipelinePaths node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitPipelinePath::DtsxPipelinePath
    /// <summary>
    /// Request delegate for DtsxPipelinePath
    /// VisitPipelinePath::DtsxPipelinePath
    /// </summary>
    [DelegateRequest(1, 54, VisitorRequest.Visit)]
    protected virtual void VisitPipelinePath(DtsxPipelinePath node, TContext ctx)
    {
        // A single pipeline path is dispatched separately from the path collection above. It still
        // falls back to the same Compound hook, so generic handling sees both kinds.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPipelinePath
    /// VisitPipelinePath::DtsxPipelinePath
    /// </summary>
    [DelegateRequest(1, 54, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPipelinePath(DtsxPipelinePath node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPipelinePath
    /// VisitPipelinePath::DtsxPipelinePath
    /// </summary>
    [DelegateRequest(1, 54, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPipelinePath(DtsxPipelinePath node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPipelinePath
    /// VisitPipelinePath::DtsxPipelinePath
    /// </summary>
    [DelegateRequest(1, 54, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePipelinePath(DtsxPipelinePath node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPipelinePath
    /// VisitPipelinePath::DtsxPipelinePath
    /// </summary>
    [DelegateRequest(1, 54, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePipelinePath(DtsxPipelinePath node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitPrecedenceConstraint::DtsxPrecedenceConstraint
    /// <summary>
    /// Request delegate for DtsxPrecedenceConstraint
    /// VisitPrecedenceConstraint::DtsxPrecedenceConstraint
    /// </summary>
    [DelegateRequest(1, 55, VisitorRequest.Visit)]
    protected virtual void VisitPrecedenceConstraint(DtsxPrecedenceConstraint node, TContext ctx)
    {
        // Precedence constraints are handled as Compound nodes by default. Override here to treat
        // them differently from other compound elements.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPrecedenceConstraint
    /// VisitPrecedenceConstraint::DtsxPrecedenceConstraint
    /// </summary>
    [DelegateRequest(1, 55, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPrecedenceConstraint(DtsxPrecedenceConstraint node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPrecedenceConstraint
    /// VisitPrecedenceConstraint::DtsxPrecedenceConstraint
    /// </summary>
    [DelegateRequest(1, 55, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPrecedenceConstraint(DtsxPrecedenceConstraint node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPrecedenceConstraint
    /// VisitPrecedenceConstraint::DtsxPrecedenceConstraint
    /// </summary>
    [DelegateRequest(1, 55, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePrecedenceConstraint(DtsxPrecedenceConstraint node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPrecedenceConstraint
    /// VisitPrecedenceConstraint::DtsxPrecedenceConstraint
    /// </summary>
    [DelegateRequest(1, 55, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePrecedenceConstraint(DtsxPrecedenceConstraint node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitProperty::DtsxProperty
    /// <summary>
    /// Request delegate for DtsxProperty
    /// VisitProperty::DtsxProperty
    /// </summary>
    [DelegateRequest(1, 56, VisitorRequest.Visit)]
    protected virtual void VisitProperty(DtsxProperty node, TContext ctx)
    {
        // Properties fall back to the Compound visit. Calling base from an override keeps the
        // generic handling.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxProperty
    /// VisitProperty::DtsxProperty
    /// </summary>
    [DelegateRequest(1, 56, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenProperty(DtsxProperty node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxProperty
    /// VisitProperty::DtsxProperty
    /// </summary>
    [DelegateRequest(1, 56, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenProperty(DtsxProperty node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxProperty
    /// VisitProperty::DtsxProperty
    /// </summary>
    [DelegateRequest(1, 56, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeProperty(DtsxProperty node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxProperty
    /// VisitProperty::DtsxProperty
    /// </summary>
    [DelegateRequest(1, 56, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeProperty(DtsxProperty node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitPropertyExpression::DtsxPropertyExpression
    /// <summary>
    /// Request delegate for DtsxPropertyExpression
    /// VisitPropertyExpression::DtsxPropertyExpression
    /// </summary>
    [DelegateRequest(1, 57, VisitorRequest.Visit)]
    protected virtual void VisitPropertyExpression(DtsxPropertyExpression node, TContext ctx)
    {
        // Property expressions use their own priority slot but default to the Compound hooks, like
        // plain properties.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPropertyExpression
    /// VisitPropertyExpression::DtsxPropertyExpression
    /// </summary>
    [DelegateRequest(1, 57, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenPropertyExpression(DtsxPropertyExpression node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPropertyExpression
    /// VisitPropertyExpression::DtsxPropertyExpression
    /// </summary>
    [DelegateRequest(1, 57, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenPropertyExpression(DtsxPropertyExpression node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPropertyExpression
    /// VisitPropertyExpression::DtsxPropertyExpression
    /// </summary>
    [DelegateRequest(1, 57, VisitorRequest.EnterNode)]
    protected virtual void EnterNodePropertyExpression(DtsxPropertyExpression node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxPropertyExpression
    /// VisitPropertyExpression::DtsxPropertyExpression
    /// </summary>
    [DelegateRequest(1, 57, VisitorRequest.ExitNode)]
    protected virtual void ExitNodePropertyExpression(DtsxPropertyExpression node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitReferenceColumn::DtsxReferenceColumn
    /// <summary>
    /// Request delegate for DtsxReferenceColumn
    /// VisitReferenceColumn::DtsxReferenceColumn
    /// </summary>
    [DelegateRequest(1, 58, VisitorRequest.Visit)]
    protected virtual void VisitReferenceColumn(DtsxReferenceColumn node, TContext ctx)
    {
        // Reference columns default to the Compound chain.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxReferenceColumn
    /// VisitReferenceColumn::DtsxReferenceColumn
    /// </summary>
    [DelegateRequest(1, 58, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReferenceColumn(DtsxReferenceColumn node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxReferenceColumn
    /// VisitReferenceColumn::DtsxReferenceColumn
    /// </summary>
    [DelegateRequest(1, 58, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReferenceColumn(DtsxReferenceColumn node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxReferenceColumn
    /// VisitReferenceColumn::DtsxReferenceColumn
    /// </summary>
    [DelegateRequest(1, 58, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReferenceColumn(DtsxReferenceColumn node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxReferenceColumn
    /// VisitReferenceColumn::DtsxReferenceColumn
    /// </summary>
    [DelegateRequest(1, 58, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReferenceColumn(DtsxReferenceColumn node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitReferenceMetadata::DtsxReferenceMetadata
    /// <summary>
    /// Request delegate for DtsxReferenceMetadata
    /// VisitReferenceMetadata::DtsxReferenceMetadata
    /// </summary>
    [DelegateRequest(1, 59, VisitorRequest.Visit)]
    protected virtual void VisitReferenceMetadata(DtsxReferenceMetadata node, TContext ctx)
    {
        // Reference metadata defaults to the Compound chain.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxReferenceMetadata
    /// VisitReferenceMetadata::DtsxReferenceMetadata
    /// </summary>
    [DelegateRequest(1, 59, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenReferenceMetadata(DtsxReferenceMetadata node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxReferenceMetadata
    /// VisitReferenceMetadata::DtsxReferenceMetadata
    /// </summary>
    [DelegateRequest(1, 59, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenReferenceMetadata(DtsxReferenceMetadata node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxReferenceMetadata
    /// VisitReferenceMetadata::DtsxReferenceMetadata
    /// </summary>
    [DelegateRequest(1, 59, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeReferenceMetadata(DtsxReferenceMetadata node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxReferenceMetadata
    /// VisitReferenceMetadata::DtsxReferenceMetadata
    /// </summary>
    [DelegateRequest(1, 59, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeReferenceMetadata(DtsxReferenceMetadata node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitScriptProject::DtsxScriptProject
    /// <summary>
    /// Request delegate for DtsxScriptProject
    /// VisitScriptProject::DtsxScriptProject
    /// </summary>
    [DelegateRequest(1, 60, VisitorRequest.Visit)]
    protected virtual void VisitScriptProject(DtsxScriptProject node, TContext ctx)
    {
        // Script projects forward to the BaseExecutableObjectData hook, not to the Compound hook.
        // A subclass that overrides VisitBaseExecutableObjectData therefore also handles script
        // projects unless it overrides this method too.
        this.VisitBaseExecutableObjectData(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProject
    /// VisitScriptProject::DtsxScriptProject
    /// </summary>
    [DelegateRequest(1, 60, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenScriptProject(DtsxScriptProject node, TContext ctx)
    {
        // This goes to the executable-object chain rather than Compound, so before-children logic
        // written for executable object data also runs for script projects.
        this.BeforeChildrenBaseExecutableObjectData(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProject
    /// VisitScriptProject::DtsxScriptProject
    /// </summary>
    [DelegateRequest(1, 60, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenScriptProject(DtsxScriptProject node, TContext ctx)
    {
        // This goes to the executable-object chain, so after-children logic written for executable
        // object data also runs here unless this method is overridden.
        this.AfterChildrenBaseExecutableObjectData(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProject
    /// VisitScriptProject::DtsxScriptProject
    /// </summary>
    [DelegateRequest(1, 60, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeScriptProject(DtsxScriptProject node, TContext ctx)
    {
        // Entering a script project fires EnterNodeBaseExecutableObjectData. A subclass that
        // tracks executable nesting on enter and exit sees script projects as executables.
        this.EnterNodeBaseExecutableObjectData(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProject
    /// VisitScriptProject::DtsxScriptProject
    /// </summary>
    [DelegateRequest(1, 60, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeScriptProject(DtsxScriptProject node, TContext ctx)
    {
        // This pairs with the enter hook above. Both go to the executable-object chain, so any
        // stack pushed on enter is popped here for script projects as well.
        this.ExitNodeBaseExecutableObjectData(node, ctx);
    }
    #endregion
    #region Delegate Request VisitScriptProjectBinaryItem::DtsxScriptProjectBinaryItem
    /// <summary>
    /// Request delegate for DtsxScriptProjectBinaryItem
    /// VisitScriptProjectBinaryItem::DtsxScriptProjectBinaryItem
    /// </summary>
    [DelegateRequest(1, 61, VisitorRequest.Visit)]
    protected virtual void VisitScriptProjectBinaryItem(DtsxScriptProjectBinaryItem node, TContext ctx)
    {
        // Binary items inside a script project go to Compound, not to the executable chain used by
        // the script project itself. An override of the executable hooks does not reach them.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProjectBinaryItem
    /// VisitScriptProjectBinaryItem::DtsxScriptProjectBinaryItem
    /// </summary>
    [DelegateRequest(1, 61, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenScriptProjectBinaryItem(DtsxScriptProjectBinaryItem node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProjectBinaryItem
    /// VisitScriptProjectBinaryItem::DtsxScriptProjectBinaryItem
    /// </summary>
    [DelegateRequest(1, 61, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenScriptProjectBinaryItem(DtsxScriptProjectBinaryItem node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProjectBinaryItem
    /// VisitScriptProjectBinaryItem::DtsxScriptProjectBinaryItem
    /// </summary>
    [DelegateRequest(1, 61, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeScriptProjectBinaryItem(DtsxScriptProjectBinaryItem node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProjectBinaryItem
    /// VisitScriptProjectBinaryItem::DtsxScriptProjectBinaryItem
    /// </summary>
    [DelegateRequest(1, 61, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeScriptProjectBinaryItem(DtsxScriptProjectBinaryItem node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitScriptProjectBreakpoint::DtsxScriptProjectBreakpoint
    /// <summary>
    /// Request delegate for DtsxScriptProjectBreakpoint
    /// VisitScriptProjectBreakpoint::DtsxScriptProjectBreakpoint
    /// </summary>
    [DelegateRequest(1, 62, VisitorRequest.Visit)]
    protected virtual void VisitScriptProjectBreakpoint(DtsxScriptProjectBreakpoint node, TContext ctx)
    {
        // Breakpoints inside a script project go to Compound, unlike the enclosing script project,
        // which uses the executable chain.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProjectBreakpoint
    /// VisitScriptProjectBreakpoint::DtsxScriptProjectBreakpoint
    /// </summary>
    [DelegateRequest(1, 62, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenScriptProjectBreakpoint(DtsxScriptProjectBreakpoint node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProjectBreakpoint
    /// VisitScriptProjectBreakpoint::DtsxScriptProjectBreakpoint
    /// </summary>
    [DelegateRequest(1, 62, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenScriptProjectBreakpoint(DtsxScriptProjectBreakpoint node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProjectBreakpoint
    /// VisitScriptProjectBreakpoint::DtsxScriptProjectBreakpoint
    /// </summary>
    [DelegateRequest(1, 62, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeScriptProjectBreakpoint(DtsxScriptProjectBreakpoint node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProjectBreakpoint
    /// VisitScriptProjectBreakpoint::DtsxScriptProjectBreakpoint
    /// </summary>
    [DelegateRequest(1, 62, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeScriptProjectBreakpoint(DtsxScriptProjectBreakpoint node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitScriptProjectProjectItem::DtsxScriptProjectProjectItem
    /// <summary>
    /// Request delegate for DtsxScriptProjectProjectItem
    /// VisitScriptProjectProjectItem::DtsxScriptProjectProjectItem
    /// </summary>
    [DelegateRequest(1, 63, VisitorRequest.Visit)]
    protected virtual void VisitScriptProjectProjectItem(DtsxScriptProjectProjectItem node, TContext ctx)
    {
        // Project items inside a script project also use Compound, unlike their parent script
        // project.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProjectProjectItem
    /// VisitScriptProjectProjectItem::DtsxScriptProjectProjectItem
    /// </summary>
    [DelegateRequest(1, 63, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenScriptProjectProjectItem(DtsxScriptProjectProjectItem node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProjectProjectItem
    /// VisitScriptProjectProjectItem::DtsxScriptProjectProjectItem
    /// </summary>
    [DelegateRequest(1, 63, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenScriptProjectProjectItem(DtsxScriptProjectProjectItem node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProjectProjectItem
    /// VisitScriptProjectProjectItem::DtsxScriptProjectProjectItem
    /// </summary>
    [DelegateRequest(1, 63, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeScriptProjectProjectItem(DtsxScriptProjectProjectItem node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxScriptProjectProjectItem
    /// VisitScriptProjectProjectItem::DtsxScriptProjectProjectItem
    /// </summary>
    [DelegateRequest(1, 63, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeScriptProjectProjectItem(DtsxScriptProjectProjectItem node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitSelectedLogProvider::DtsxSelectedLogProvider
    /// <summary>
    /// Request delegate for DtsxSelectedLogProvider
    /// VisitSelectedLogProvider::DtsxSelectedLogProvider
    /// </summary>
    [DelegateRequest(1, 64, VisitorRequest.Visit)]
    protected virtual void VisitSelectedLogProvider(DtsxSelectedLogProvider node, TContext ctx)
    {
        // A single selected log provider defaults to the Compound chain, separately from the
        // collection hook below.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxSelectedLogProvider
    /// VisitSelectedLogProvider::DtsxSelectedLogProvider
    /// </summary>
    [DelegateRequest(1, 64, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSelectedLogProvider(DtsxSelectedLogProvider node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxSelectedLogProvider
    /// VisitSelectedLogProvider::DtsxSelectedLogProvider
    /// </summary>
    [DelegateRequest(1, 64, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSelectedLogProvider(DtsxSelectedLogProvider node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxSelectedLogProvider
    /// VisitSelectedLogProvider::DtsxSelectedLogProvider
    /// </summary>
    [DelegateRequest(1, 64, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSelectedLogProvider(DtsxSelectedLogProvider node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxSelectedLogProvider
    /// VisitSelectedLogProvider::DtsxSelectedLogProvider
    /// </summary>
    [DelegateRequest(1, 64, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSelectedLogProvider(DtsxSelectedLogProvider node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitSelectedLogProviders::DtsxSelectedLogProviders
    /// <summary>
    /// Request delegate for DtsxSelectedLogProviders
    /// VisitSelectedLogProviders::DtsxSelectedLogProviders
    /// </summary>
    [DelegateRequest(1, 65, VisitorRequest.Visit)]
    protected virtual void VisitSelectedLogProviders(DtsxSelectedLogProviders node, TContext ctx)
    {
        // The collection of selected log providers has its own slot but shares the Compound
        // fallback with its items.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxSelectedLogProviders
    /// VisitSelectedLogProviders::DtsxSelectedLogProviders
    /// </summary>
    [DelegateRequest(1, 65, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSelectedLogProviders(DtsxSelectedLogProviders node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxSelectedLogProviders
    /// VisitSelectedLogProviders::DtsxSelectedLogProviders
    /// </summary>
    [DelegateRequest(1, 65, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSelectedLogProviders(DtsxSelectedLogProviders node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxSelectedLogProviders
    /// VisitSelectedLogProviders::DtsxSelectedLogProviders
    /// </summary>
    [DelegateRequest(1, 65, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSelectedLogProviders(DtsxSelectedLogProviders node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxSelectedLogProviders
    /// VisitSelectedLogProviders::DtsxSelectedLogProviders
    /// </summary>
    [DelegateRequest(1, 65, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSelectedLogProviders(DtsxSelectedLogProviders node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitVariable::DtsxVariable
    /// <summary>
    /// Request delegate for DtsxVariable
    /// VisitVariable::DtsxVariable
    /// </summary>
    [DelegateRequest(1, 66, VisitorRequest.Visit)]
    protected virtual void VisitVariable(DtsxVariable node, TContext ctx)
    {
        // Variables default to the Compound chain. A subclass that collects variables usually
        // overrides this method or EnterNodeVariable.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxVariable
    /// VisitVariable::DtsxVariable
    /// </summary>
    [DelegateRequest(1, 66, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVariable(DtsxVariable node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxVariable
    /// VisitVariable::DtsxVariable
    /// </summary>
    [DelegateRequest(1, 66, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVariable(DtsxVariable node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxVariable
    /// VisitVariable::DtsxVariable
    /// </summary>
    [DelegateRequest(1, 66, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVariable(DtsxVariable node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxVariable
    /// VisitVariable::DtsxVariable
    /// </summary>
    [DelegateRequest(1, 66, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVariable(DtsxVariable node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitVariableValue::DtsxVariableValue
    /// <summary>
    /// Request delegate for DtsxVariableValue
    /// VisitVariableValue::DtsxVariableValue
    /// </summary>
    [DelegateRequest(1, 67, VisitorRequest.Visit)]
    protected virtual void VisitVariableValue(DtsxVariableValue node, TContext ctx)
    {
        // Variable values are dispatched apart from their variable, so a subclass can act on the
        // value without overriding the variable hook.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxVariableValue
    /// VisitVariableValue::DtsxVariableValue
    /// </summary>
    [DelegateRequest(1, 67, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenVariableValue(DtsxVariableValue node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxVariableValue
    /// VisitVariableValue::DtsxVariableValue
    /// </summary>
    [DelegateRequest(1, 67, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenVariableValue(DtsxVariableValue node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxVariableValue
    /// VisitVariableValue::DtsxVariableValue
    /// </summary>
    [DelegateRequest(1, 67, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeVariableValue(DtsxVariableValue node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxVariableValue
    /// VisitVariableValue::DtsxVariableValue
    /// </summary>
    [DelegateRequest(1, 67, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeVariableValue(DtsxVariableValue node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitSendMailTaskObjectData::DtsxSendMailTaskObjectData
    /// <summary>
    /// Request delegate for DtsxSendMailTaskObjectData
    /// VisitSendMailTaskObjectData::DtsxSendMailTaskObjectData
    /// </summary>
    [DelegateRequest(1, 68, VisitorRequest.Visit)]
    protected virtual void VisitSendMailTaskObjectData(DtsxSendMailTaskObjectData node, TContext ctx)
    {
        // A send-mail task's object data forwards to the BaseExecutableObjectData hook, like
        // script projects. Overriding the executable hook changes mail-task handling too, unless
        // this method is overridden.
        this.VisitBaseExecutableObjectData(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxSendMailTaskObjectData
    /// VisitSendMailTaskObjectData::DtsxSendMailTaskObjectData
    /// </summary>
    [DelegateRequest(1, 68, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenSendMailTaskObjectData(DtsxSendMailTaskObjectData node, TContext ctx)
    {
        // This uses the executable-object chain, not Compound, for the same reason as the visit
        // hook above.
        this.BeforeChildrenBaseExecutableObjectData(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxSendMailTaskObjectData
    /// VisitSendMailTaskObjectData::DtsxSendMailTaskObjectData
    /// </summary>
    [DelegateRequest(1, 68, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenSendMailTaskObjectData(DtsxSendMailTaskObjectData node, TContext ctx)
    {
        // This uses the executable-object chain, so after-children handling for executables also
        // applies to send-mail task data.
        this.AfterChildrenBaseExecutableObjectData(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxSendMailTaskObjectData
    /// VisitSendMailTaskObjectData::DtsxSendMailTaskObjectData
    /// </summary>
    [DelegateRequest(1, 68, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeSendMailTaskObjectData(DtsxSendMailTaskObjectData node, TContext ctx)
    {
        // Entering send-mail task data fires the executable enter hook. Keep it paired with the
        // exit hook below so any enter/exit bookkeeping stays balanced.
        this.EnterNodeBaseExecutableObjectData(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxSendMailTaskObjectData
    /// VisitSendMailTaskObjectData::DtsxSendMailTaskObjectData
    /// </summary>
    [DelegateRequest(1, 68, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeSendMailTaskObjectData(DtsxSendMailTaskObjectData node, TContext ctx)
    {
        // This pairs with EnterNodeSendMailTaskObjectData. Both must use the same parent chain, or
        // a subclass's enter/exit bookkeeping would become unbalanced.
        this.ExitNodeBaseExecutableObjectData(node, ctx);
    }
    #endregion
    #region Delegate Request VisitParameterBinding::DtsxParameterBinding
    /// <summary>
    /// Request delegate for DtsxParameterBinding
    /// VisitParameterBinding::DtsxParameterBinding
    /// </summary>
    [DelegateRequest(1, 69, VisitorRequest.Visit)]
    protected virtual void VisitParameterBinding(DtsxParameterBinding node, TContext ctx)
    {
        // Parameter bindings default to the Compound chain.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxParameterBinding
    /// VisitParameterBinding::DtsxParameterBinding
    /// </summary>
    [DelegateRequest(1, 69, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenParameterBinding(DtsxParameterBinding node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxParameterBinding
    /// VisitParameterBinding::DtsxParameterBinding
    /// </summary>
    [DelegateRequest(1, 69, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenParameterBinding(DtsxParameterBinding node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxParameterBinding
    /// VisitParameterBinding::DtsxParameterBinding
    /// </summary>
    [DelegateRequest(1, 69, VisitorRequest.EnterNode)]
    protected virtual void EnterNodeParameterBinding(DtsxParameterBinding node, TContext ctx)
    {
        this.EnterNodeCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxParameterBinding
    /// VisitParameterBinding::DtsxParameterBinding
    /// </summary>
    [DelegateRequest(1, 69, VisitorRequest.ExitNode)]
    protected virtual void ExitNodeParameterBinding(DtsxParameterBinding node, TContext ctx)
    {
        this.ExitNodeCompound(node, ctx);
    }
    #endregion
    #region Delegate Request VisitResultBinding::DtsxResultBinding
    /// <summary>
    /// Request delegate for DtsxResultBinding
    /// VisitResultBinding::DtsxResultBinding
    /// </summary>
    [DelegateRequest(1, 70, VisitorRequest.Visit)]
    protected virtual void VisitResultBinding(DtsxResultBinding node, TContext ctx)
    {
        // Result bindings default to the Compound chain. In this class only the visit,
        // before-children and after-children hooks exist for them.
        this.VisitCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxResultBinding
    /// VisitResultBinding::DtsxResultBinding
    /// </summary>
    [DelegateRequest(1, 70, VisitorRequest.BeforeChildren)]
    protected virtual void BeforeChildrenResultBinding(DtsxResultBinding node, TContext ctx)
    {
        this.BeforeChildrenCompound(node, ctx);
    }
    /// <summary>
    /// Request delegate for DtsxResultBinding
    /// VisitResultBinding::DtsxResultBinding
    /// </summary>
    [DelegateRequest(1, 70, VisitorRequest.AfterChildren)]
    protected virtual void AfterChildrenResultBinding(DtsxResultBinding node, TContext ctx)
    {
        this.AfterChildrenCompound(node, ctx);
    }
    #endregion
}
