/*
 * An empty abstract base that fixes the ScopeReplaceAstDelegate context to
 * T12ToSnowReplacerContext, so subclasses supply only the node and result types.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Snow.Common;

namespace Miberia.Snow.T12ToSnow
{
    [ExcludeFromCodeCoverage]
    public abstract class TdScopeReplaceAstDelegate<TDelegator, TResult> : ScopeReplaceAstDelegate<TDelegator, TResult, T12ToSnowReplacerContext>
         where TDelegator : class, ICompound
         where TResult : class, ICompound
    {
    }
}
