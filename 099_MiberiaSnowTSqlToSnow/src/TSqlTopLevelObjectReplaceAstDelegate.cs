/*
 * Fix the context of the base top-level replace delegates to TSqlToSnowContext, in one form
 * without and one with a per-node struct local context; both take and produce only compound nodes.
 */
using Zenletia.Common.AST;
using Miberia.Snow.Common.Replacers;

namespace Miberia.Snow.TSqlToSnow;

public abstract class TSqlTopLevelObjectReplaceAstDelegate<TDelegator, TResult> : BaseTopLevelReplaceAstDelegate<TDelegator, TResult, TSqlToSnowContext>
    where TDelegator : class, ICompound
    where TResult : class, ICompound
{
}

public abstract class TSqlTopLevelObjectReplaceAstDelegate<TDelegator, TResult, TLocalContext> : BaseTopLevelReplaceAstDelegate<TDelegator, TResult, TSqlToSnowContext, TLocalContext>
    where TDelegator : class, ICompound
    where TResult : class, ICompound
    where TLocalContext : struct
{
}
