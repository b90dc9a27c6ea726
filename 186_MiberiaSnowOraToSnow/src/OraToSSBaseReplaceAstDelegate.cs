/*
 * Narrows a single-replace delegate with a local context to Ora->Snow conversions that produce
 * Snowflake Scripting: it applies only when the base check passes, the context is an
 * OraToSnowContext and IsSnowScriptTarget returns true.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow;

public abstract class OraToSSBaseReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
    : SingleReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
    where TDelegator : class, IAst
    where TResult : class, IAst
    where TContext : Zenletia.Common.Tools.ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, IReplacerSymbolResolverContext, ILocationContext
    where TLocalContext : struct
{
    protected override bool IsApplicable(TDelegator node, TContext context, out TLocalContext localCtx)
    {
        // The base check runs first, so localCtx is always assigned by it, even when this method
        // returns false.
        if (base.IsApplicable(node, context, out localCtx) && context is OraToSnowContext snCtx)
        {
            return snCtx.IsSnowScriptTarget();
        }
        return false;
    }
}
