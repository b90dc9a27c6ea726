/*
 * Runs replacement around code-unit tracking: each Replace overload takes a replace delegate
 * together with the node, context and out result that delegate's own signature needs and returns a
 * bool, while AddCodeUnit takes a node and UpdateCodeUnitContextFlags takes both the node and its
 * result under a ToSnowContext.
 */
using Zenletia.Common.AST;

namespace Miberia.Snow.Common;

public interface ISqlCodeUnitStateHandler
{
    /// <summary>
    /// The local context is a struct passed by ref, so changes the delegate makes to it reach the
    /// caller rather than a copy.
    /// </summary>
    bool Replace<TDelegator, TResult, TContext, TLocalContext>(ReplaceDelegate<TDelegator, TResult, TContext, TLocalContext> replaceDelegate, TDelegator node, TContext ctx, ref TLocalContext localCtx, out TResult result)
        where TDelegator : class, ICompound
        where TResult : class, ICompound
        where TContext : ToSnowContext
        where TLocalContext : struct;

    bool Replace<TDelegator, TResult, TContext>(ReplaceDelegate<TDelegator, TResult, TContext> replaceDelegate, TDelegator node, TContext ctx, out TResult result)
        where TDelegator : class, ICompound
        where TResult : class, ICompound
        where TContext : ToSnowContext;

    void AddCodeUnit<TDelegator, TContext>(TDelegator node, TContext ctx)
        where TDelegator : class, ICompound
        where TContext : ToSnowContext;

    void UpdateCodeUnitContextFlags<TDelegator, TResult, TContext>(TDelegator node, TResult result, TContext ctx)
        where TDelegator : class, ICompound
        where TResult : class, ICompound
        where TContext : ToSnowContext;

    /// <summary>
    /// The in modifiers make node and context contravariant, so a delegate written for a base node
    /// or context type fits a more derived one.
    /// </summary>
    public delegate bool ReplaceDelegate<in TDelegator, TResult, in TContext>(TDelegator node, TContext ctx, out TResult result)
        where TDelegator : class, ICompound
        where TResult : class, ICompound
        where TContext : ToSnowContext;

    /// <summary>
    /// Same shape with a ref struct local context; the result and local context type parameters
    /// stay invariant.
    /// </summary>
    public delegate bool ReplaceDelegate<in TDelegator, TResult, in TContext, TLocalContext>(TDelegator node, TContext ctx, ref TLocalContext localCtx, out TResult result)
        where TDelegator : class, ICompound
        where TResult : class, ICompound
        where TContext : ToSnowContext
        where TLocalContext : struct;
}
