/*
 * Two base classes limit multi-replace delegates to Ora->Snow conversions whose output is
 * Snowflake Scripting. The one without a local context seals IsApplicable: it tests the context
 * type and the target, then calls the CustomIsApplicable hook, which returns true unless a
 * subclass overrides it, and it never calls the base IsApplicable. The one with a local context
 * calls the base check first and then requires an OraToSnowContext with a Snowflake Scripting
 * target. The first also exposes a shared OraEmit instance for building Ora nodes.
 */
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

public abstract class OraToSSMultiReplaceAstDelegate<TDelegator, TResult, TContext> 
    : MultiReplaceAstDelegate<TDelegator, TResult, TContext>
        where TDelegator : class, IAst
        where TResult : class, IAst
        where TContext: Zenletia.Common.Tools.ReplaceState, IReplaceContext, Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext, ILocationContext
{
    /// <summary>
    /// Being sealed, this method leaves CustomIsApplicable as the only place where subclasses add
    /// conditions.
    /// </summary>
    protected sealed override bool IsApplicable(TDelegator node, TContext context)
    {
        if ( context is not OraToSnowContext snCtx) return false;
        // Limited to Snowflake Scripting output (procedures, functions and anonymous blocks), as OraToSSSingleReplaceAstDelegate.
        if (!snCtx.IsSnowScriptTarget()) return false;
        // The hook runs only after both target checks pass, so an override never sees a
        // non-OraToSnowContext context.
        return CustomIsApplicable(node, context);
    }
    /// <summary>
    /// Additional checks to enable the delegate
    /// </summary>
    protected virtual bool CustomIsApplicable(TDelegator node, TContext context)
    {
        return true;
    }
    
    /// <summary>
    /// Common instance to emit Ora nodes from code
    /// </summary>
    protected static OraEmit Ora => OraEmit.Instance;
}
public abstract class OraToSSMultiReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
        : MultiReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
        where TDelegator : class, IAst
        where TResult : class, IAst
        where TContext : Zenletia.Common.Tools.ReplaceState, IReplaceContext, Zenletia.Common.Tools.Composition.IExtensibleAstDelegateContext, IReplacerSymbolResolverContext, ILocationContext
        where TLocalContext : struct
{
    protected override bool IsApplicable(TDelegator node, TContext context, out TLocalContext localCtx)
    {
        // Here the base check runs before the context test, so the local context is filled in
        // first.
        if (base.IsApplicable(node, context, out localCtx) && context is OraToSnowContext snCtx)
        {
            return snCtx.IsSnowScriptTarget();
        }
        return false;
    }
}
