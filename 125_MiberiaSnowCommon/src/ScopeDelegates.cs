/*
 * Base delegates that bracket the handling of a node in a symbol scope. Each variant opens the
 * scope on EnterNode before the base logic runs. In the replace variants ReplaceNode is sealed:
 * subclasses implement ReplaceScope, and the scope is closed right after it with the produced
 * result. The replace variants also close it in HandleException, so a failed replacement does not
 * leave it open. The transform variants close the scope after base.AfterChildren, so child nodes
 * are processed inside it. Overloads with TLocalContext thread that struct by reference through
 * every step.
 */
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common
{
    [ExcludeFromCodeCoverage]
    public abstract class ScopeReplaceAstDelegate<TDelegator, TResult, TContext> : SingleReplaceAstDelegate<TDelegator, TResult, TContext>
        where TResult : class, ICompound
        where TDelegator : class, ICompound
        where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, IReplacerSymbolResolverContext, ILocationContext
    {
        /// <summary>
        /// Sealed so an override cannot skip the close step. The scope is closed against
        /// ctx.OriginalNode, not the replacement, and result is passed by ref, so closing may
        /// change it, together with this delegate's EwiProcessor.
        /// </summary>
        protected sealed override bool ReplaceNode(TDelegator node, TContext ctx, out TResult result)
        {
            var replace = ReplaceScope(node, ctx, out result);
            ctx.TryCloseScope((ICompound)ctx.OriginalNode, ref result, this.EwiProcessor);
            return replace;
        }

        protected override void EnterNode(TDelegator node, TContext ctx)
        {
            // Opening precedes base.EnterNode so the base entry logic already runs inside the new
            // scope.
            ctx.TryOpenScope(node);
            base.EnterNode(node, ctx);
        }

        protected override bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
        {
            // Closes the scope before the base handler decides the outcome, using the original
            // node as ReplaceNode does, but without a result or EwiProcessor.
            ctx.TryCloseScope((ICompound)ctx.OriginalNode);
            return base.HandleException(node, ctx, methodName, exception);
        }

        /// <summary>
        /// Implemented by subclasses in place of ReplaceNode; its return value becomes
        /// ReplaceNode's return value.
        /// </summary>
        protected abstract bool ReplaceScope(TDelegator node, TContext ctx, out TResult result);
    }

    [ExcludeFromCodeCoverage]
    public abstract class ScopeReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext> : SingleReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
        where TResult : class, ICompound
        where TDelegator : class, ICompound
        where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext, IReplacerSymbolResolverContext, ILocationContext
        where TLocalContext : struct
    {
        protected sealed override bool ReplaceNode(TDelegator node, TContext ctx, ref TLocalContext localCtx, out TResult result)
        {
            var replace = ReplaceScope(node, ctx, ref localCtx, out result);
            // Same order as the overload without a local context: replace first, then close with
            // the result by ref.
            ctx.TryCloseScope((ICompound)ctx.OriginalNode, ref result, this.EwiProcessor);
            return replace;
        }

        protected override void EnterNode(TDelegator node, TContext ctx, ref TLocalContext localCtx)
        {
            ctx.TryOpenScope(node);
            base.EnterNode(node, ctx, ref localCtx);
        }

        protected override bool HandleException(IAst node, TContext ctx, string methodName, Exception exception)
        {
            ctx.TryCloseScope((ICompound)ctx.OriginalNode);
            return base.HandleException(node, ctx, methodName, exception);
        }

        protected abstract bool ReplaceScope(TDelegator node, TContext ctx, ref TLocalContext localCtx, out TResult result);
    }

    public abstract class ScopeTransformAstDelegate<TDelegator, TContext> : BaseTransformAstDelegate<TDelegator, TContext>
        where TDelegator : class, ICompound
        where TContext : IPrefixTransformContext, IExtensibleAstDelegateContext, ITransformerSymbolResolverContext, IAssessmentContext
    {
        protected override void EnterNode(TDelegator node, TContext ctx)
        {
            ctx.TryOpenScope(node);
            base.EnterNode(node, ctx);
        }

        protected override void AfterChildren(TDelegator node, TContext ctx)
        {
            // Closing follows base.AfterChildren so the base post-children work still sees the
            // scope; here the node itself, not ctx.OriginalNode, is passed.
            base.AfterChildren(node, ctx);
            ctx.TryCloseScope(node);
        }
    }

    public abstract class ScopeTransformAstDelegate<TDelegator, TContext, TLocalContext> : BaseTransformAstDelegate<TDelegator, TContext, TLocalContext>
        where TDelegator : class, ICompound
        where TContext : SearchState, IPrefixTransformContext, IExtensibleAstDelegateContext, ITransformerSymbolResolverContext, IAssessmentContext
        where TLocalContext : struct
    {
        protected override void EnterNode(TDelegator node, TContext ctx, ref TLocalContext localCtx)
        {
            ctx.TryOpenScope(node);
            base.EnterNode(node, ctx, ref localCtx);
        }

        protected override void AfterChildren(TDelegator node, TContext ctx, ref TLocalContext localCtx)
        {
            // Same close-after-base order as the overload without a local context.
            base.AfterChildren(node, ctx, ref localCtx);
            ctx.TryCloseScope(node);
        }
    }
}
