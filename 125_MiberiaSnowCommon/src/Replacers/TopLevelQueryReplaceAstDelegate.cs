using Miberia.AnsiSql.AST;
using Zenletia.Common.AST;
using Miberia.Snow.Common.Replacers;
using Miberia.AnsiSql.SymbolTable.Interfaces;

namespace Miberia.Snow.Common.Replacers;

/// <summary>
/// Base delegate for replacing AST nodes that are top-level query statements.
/// </summary>
/// <typeparam name="TDelegator">
/// The concrete AST statement type being replaced.
/// Must implement <see cref="ISqlTopLevelStatement"/> so the framework recognizes it as a
/// top-level query statement.
/// </typeparam>
/// <typeparam name="TResult">
/// The type of node returned by the replacement operation.
/// Must implement <see cref="ICompound"/> (i.e. be a valid AST node).
/// </typeparam>
/// <typeparam name="TContext">
/// The migration context type, which must derive from <see cref="ToSnowContext"/>.
/// Provides access to shared migration state such as the symbol table.
/// </typeparam>
/// <typeparam name="TLocalContext">
/// Per-node local state container. Implement this as a <c>struct</c> to carry information
/// between the applicability check and the replacement without extra allocations.
/// If no local state is needed, use the non-generic version of this class.
/// </typeparam>
public abstract class TopLevelQueryReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext> : BaseTopLevelReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
    where TDelegator : class, ISqlTopLevelStatement
    where TResult : class, ICompound
    where TContext : ToSnowContext
    where TLocalContext : struct
{
}

/// <summary>
/// Convenience variant of <see cref="TopLevelQueryReplaceAstDelegate{TDelegator,TResult,TContext,TLocalContext}"/>
/// for replacers that do not need any local per-node state.
/// </summary>
/// <typeparam name="TDelegator">
/// The concrete AST statement type being replaced.
/// Must implement <see cref="ISqlTopLevelStatement"/> so the framework recognizes it as a
/// top-level query statement.
/// </typeparam>
/// <typeparam name="TResult">
/// The type of node returned by the replacement operation.
/// Must implement <see cref="ICompound"/> (i.e. be a valid AST node).
/// </typeparam>
/// <typeparam name="TContext">
/// The migration context type, which must derive from <see cref="ToSnowContext"/>.
/// Provides access to shared migration state such as the symbol table.
/// </typeparam>
public abstract class TopLevelQueryReplaceAstDelegate<TDelegator, TResult, TContext> : BaseTopLevelReplaceAstDelegate<TDelegator, TResult, TContext>
    where TDelegator : class, ISqlTopLevelStatement
    where TResult : class, ICompound
    where TContext : ToSnowContext
{
}
