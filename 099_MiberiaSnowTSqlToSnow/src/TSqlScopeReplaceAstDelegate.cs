/*
 * Declares three abstract bases that bind the generic scope replace and transform delegates to
 * T-SQL compound nodes and the context interfaces these replacers rely on. The first base also
 * exposes the TSql and TSqls emitter singletons as static shorthands for subclasses. The second
 * base adds a struct local-context type parameter. The third base is the transform counterpart,
 * with prefix-transform, symbol-resolver and assessment context constraints.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow;

public abstract class TSqlScopeReplaceAstDelegate<TDelegator, TResult, TContext> : ScopeReplaceAstDelegate<TDelegator, TResult, TContext>
    where TDelegator : class, ICompound
    where TResult : class, ICompound
    where TContext : ReplaceState,
                     IReplaceContext,
                     IExtensibleAstDelegateContext,
                     IReplacerSymbolResolverContext,
                     ILocationContext
{

    /// <summary>
    /// Static and shared by all subclasses; each access returns TSqlEmit.Instance.
    /// </summary>
    protected static TSqlEmit TSql => TSqlEmit.Instance;

    protected static TSqlsEmit TSqls => TSqlsEmit.Instance;

}

/// <summary>
/// TLocalContext must be a value type.
/// </summary>
public abstract class TSqlScopeReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
    : ScopeReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
    where TDelegator : class, ICompound
    where TResult : class, ICompound
    where TContext : ReplaceState,
                     IReplaceContext,
                     IExtensibleAstDelegateContext,
                     IReplacerSymbolResolverContext,
                     ILocationContext
    where TLocalContext : struct
{
}

/// <summary>
/// Unlike the replace bases, TContext here is not required to derive from ReplaceState.
/// </summary>
public abstract class TSqlScopeTransformAstDelegate<TDelegator, TContext>
    : ScopeTransformAstDelegate<TDelegator, TContext>
    where TDelegator : class, ICompound
    where TContext : IPrefixTransformContext,
                     IExtensibleAstDelegateContext,
                     ITransformerSymbolResolverContext,
                     IAssessmentContext
{
}
