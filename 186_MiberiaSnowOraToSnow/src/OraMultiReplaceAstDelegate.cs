/*
 * Declares two empty Oracle-specific bases over the multi-replace delegate, one without and one
 * with a struct local context. Neither adds any members; they only fix the context constraints.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common;

namespace Miberia.Snow.OraToSnow
{
    public abstract class OraMultiReplaceAstDelegate<TDelegator, TResult, TContext> : MultiReplaceAstDelegate<TDelegator, TResult, TContext>
        where TDelegator : class, IAst
        where TResult : class, IAst
        where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, ILocationContext
    {
    }

    /// <summary>
    /// This variant also requires the context to resolve symbols, through
    /// IReplacerSymbolResolverContext, and it carries a struct local context.
    /// </summary>
    public abstract class OraMultiReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext> : MultiReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
        where TDelegator : class, IAst
        where TResult : class, IAst
        where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, IReplacerSymbolResolverContext, ILocationContext
        where TLocalContext : struct
    {
    }
}
