/*
 * Two abstract bases for delegates that replace one T-SQL node with several results. The
 * four-parameter form adds a struct TLocalContext type parameter and requires the context to also
 * be a symbol-resolver context. Both expose the shared TSqlEmit singleton as TSql for derived
 * delegates; only the three-parameter form also exposes TSqls.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.Transform;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow;

public abstract class TSqlMultiReplaceAstDelegate
    <TDelegator, TResult, TContext> :
    MultiReplaceAstDelegate<TDelegator, TResult, TContext>
    where TDelegator : class, IAst
    where TResult : class, IAst
    where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext,
    ILocationContext
{
    protected static TSqlEmit TSql => TSqlEmit.Instance;
    protected static TSqlsEmit TSqls => TSqlsEmit.Instance;
}

public abstract class TSqlMultiReplaceAstDelegate
        <TDelegator, TResult, TContext, TLocalContext> :
    MultiReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
    where TDelegator : class, IAst
    where TResult : class, IAst
    where TContext : ReplaceState, IReplaceContext, IExtensibleAstDelegateContext,
    ISymbolResolverContext, ILocationContext
    where TLocalContext : struct
{
    protected static TSqlEmit TSql => TSqlEmit.Instance;
}
