/*
 * Provides two abstract bases for postfix AST transform delegates, one without and one with a
 * struct local context, which differ only in that local context. Both convert the SCPriority level
 * into the framework's integer Priority, apply only to compound nodes not marked as errors, and
 * record any exception as a conversion error on the node.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Zenletia.JavaScript.AST;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Assessment;

namespace Miberia.Snow.Common.Delegates;

public abstract class BasePostfixTransformAstDelegate<TDelegator, TContext> :
    Zenletia.Common.Tools.Composition.PostfixTransformAstDelegate<TDelegator, TContext>
    where TDelegator : class, IAst
    where TContext : IPostfixTransformContext, IAssessmentContext
{
    /// <summary>
    /// Sealed so subclasses set their priority only through SCPriority, whose enum value is cast to
    /// int.
    /// </summary>
    public sealed override int Priority => (int)SCPriority;

    public virtual PriorityLevel SCPriority => PriorityLevel.Medium;

    protected static JSEmit Js => JSEmit.Instance;

    /// <summary>
    /// AllowDefault lets composition leave this null when no IEwiProcessor export exists, so users
    /// of EwiProcessor must allow for null.
    /// </summary>
    [Import(AllowDefault = true)]
    private IEwiProcessor ewiProcessor;

    protected IEwiProcessor EwiProcessor => ewiProcessor;

    /// <summary>
    /// Nodes that are not ICompound, and compounds whose IsError is true, are skipped.
    /// </summary>
    protected override bool IsApplicable(TDelegator delegator, TContext context) =>
        delegator is ICompound { IsError: false };

    protected override bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
    {
        AssessmentUtils.RegisterConversionError(ctx, node);
        return true;
    }
}

public abstract class BasePostfixTransformAstDelegate<TDelegator, TContext, TLocalContext> :
    Zenletia.Common.Tools.Composition.PostfixTransformAstDelegate<TDelegator, TContext, TLocalContext>
    where TDelegator : class, IAst
    where TContext : IPostfixTransformContext, IAssessmentContext
    where TLocalContext : struct
{
    public sealed override int Priority => (int)SCPriority;

    public virtual PriorityLevel SCPriority => PriorityLevel.Medium;

    protected static JSEmit Js => JSEmit.Instance;

    [Import(AllowDefault = true)]
    private IEwiProcessor ewiProcessor;

    protected IEwiProcessor EwiProcessor => ewiProcessor;

    protected override bool IsApplicable(TDelegator delegator, TContext context, out TLocalContext localCtx)
    {
        // The out parameter must be assigned on every path, so it is set to default even when the
        // node is rejected.
        localCtx = default;
        return delegator is ICompound { IsError: false };
    }

    protected override bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
    {
        AssessmentUtils.RegisterConversionError(ctx, node);
        return true;
    }
}
