/*
 * Base class for search delegates that sorts each visited node into ignored, applicable or
 * neither, and turns exceptions into inventory entries. EnterNode is sealed: it skips nodes
 * flagged Ignore together with their subtree, runs EnterNodeLogic only when IsApplicable agrees,
 * then runs AlwaysOnEnter. When a search fails during pre-processing or pre-conversion assessment,
 * the error is also registered with the assessment utilities and the exception is treated as
 * handled.
 */
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Interfaces;
using Miberia.Snow.Constants;
using Miberia.Snow.Issues;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using System.Runtime.CompilerServices;

namespace Miberia.Snow.Common;

public abstract class BaseSearchAstDelegate<TDelegator, TContext> : SearchAstDelegate<TDelegator, TContext>
    where TDelegator : class, IAst
    where TContext : SearchState, ISearchContext, IExtensibleAstDelegateContext
{
    [Import]
    private IExceptionsInventory exceptionsInventory;

    private const string PreProcessing = "Pre-Processing - ";

    private const string PreConversionAssessment = "Pre-Conversion Assessment - ";

    public sealed override int Priority => (int)SCPriority;

    /// <summary>
    /// Without an override this returns the enum's default value, which Priority converts to an
    /// int.
    /// </summary>
    public virtual PriorityLevel SCPriority { get; }

    protected sealed override void EnterNode(TDelegator node, TContext ctx)
    {     
        // Kind is a flag set, so this tests one bit. Returning here means neither EnterNodeLogic
        // nor AlwaysOnEnter runs, so BaseScopeSearchAstDelegate opens no scope for an ignored
        // node.
        if ((node.Kind & NodeKind.Ignore) != 0) {
            ctx.SearchContext.Visitor.SkipChildren(true);
            return;
        }
        if (IsApplicable(node, ctx)) {
            EnterNodeLogic(node, ctx);
        }
        AlwaysOnEnter(node, ctx);
    }

    /// <summary>
    /// Use this virtual method to write logic that needs to run in all nodes despite the applicability.
    /// </summary>
    /// <param name="node">The current node</param>
    /// <param name="ctx">The current context</param>
    protected virtual void AlwaysOnEnter(TDelegator node, TContext ctx)
    {

    }

    protected virtual bool IsApplicable(TDelegator node, TContext ctx)
    {
        return true;
    }

    protected virtual void EnterNodeLogic(TDelegator node, TContext ctx)
    {
        // Here goes the logic for the search
    }

    protected override bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
    {
        bool isPreProcess = ctx is PreProcessContext;
        bool isPreConversionAssessment = ctx is PreConversionAssessmentContext;
        bool isAssessment = isPreProcess || isPreConversionAssessment;

        if (isAssessment)
        {
            var searchContext = ctx as SearchContext;
            AssessmentUtils.RegisterPreProcessAndPreConversionError(exceptionsInventory.GetLogger(), searchContext, exception);
        }
        AddExceptionToInventory(isPreProcess, isPreConversionAssessment, node, ctx, exception);

        // For either assessment context the short-circuit returns true without consulting the base
        // class; otherwise the base class decides.
        return isAssessment || base.HandleException(node, ctx, methodName, exception);
    }

    private void AddExceptionToInventory(bool isPreProcess, bool isPreConversionAssessment, IAst node, TContext ctx, Exception exception)
    {        
        // Example: inside a PreProcessContext the inventory key becomes "Pre-Processing - "
        // followed by the delegate's runtime type name; outside both assessment contexts it is the
        // bare type name.
        var transformAssessmentPrefix = isPreProcess ? PreProcessing : isPreConversionAssessment ? PreConversionAssessment : string.Empty;

        Location location = default;
        node.GetLocation(ctx.CurrentItem.SourceBuilder.Origin.GetLocatorToken(), ref location);

        var errorMessage = $"{exception.Message} At line {location.Line}";
        exceptionsInventory?.AddException($"{transformAssessmentPrefix}{this.GetType().Name}", ctx.CurrentItem.SourceBuilder.Name, errorMessage);
    }

}
