using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.Snow.Assessment;
using Miberia.Snow.Common.Replacers;
using System.ComponentModel.Composition;

namespace Miberia.Snow.Common.Replacers;

/// <summary>
/// Base delegate for <b>top-level unit</b> AST nodes, such as DDL statements
/// (<c>ALTER TABLE</c>, <c>DROP TABLE</c>, etc.) that occupy a complete statement position in the
/// parse tree.
///
/// <para>
/// This class extends <see cref="BaseTopLevelReplaceAstDelegate{TDelegator,TResult,TContext}"/> with access to an
/// optional <see cref="OutOfScopeCodeUnitCalculator"/>.
/// </para>
/// </summary>
/// <typeparam name="TDelegator">
/// The concrete AST node type being replaced. Must implement <see cref="ICompound"/>.
/// </typeparam>
/// <typeparam name="TResult">
/// The result type of the replacement. Must implement <see cref="ICompound"/>.
/// </typeparam>
/// <typeparam name="TContext">
/// The migration context type, which must derive from <see cref="ToSnowContext"/>.
/// </typeparam>
public abstract class TopLevelUnitReplaceAstDelegate<TDelegator, TResult, TContext> :
    BaseTopLevelReplaceAstDelegate<TDelegator, TResult, TContext>
    where TDelegator : class, ICompound
    where TResult : class, ICompound
    where TContext : ToSnowContext
{
    /// <summary>
    /// Optional import: when no calculator is exported, the field stays null rather than failing
    /// composition, so derived classes must check OutOfScopeCodeUnitCalculator for null.
    /// </summary>
    [Import(AllowDefault = true)]
    private IOutOfScopeCodeUnitCalculator? outOfScopeCodeUnitCalculator;

    /// <summary>
    /// Gets the out-of-scope code unit calculator injected from the dependency container,
    /// or <see langword="null"/> when no calculator has been registered.
    /// </summary>
    protected IOutOfScopeCodeUnitCalculator? OutOfScopeCodeUnitCalculator { get => outOfScopeCodeUnitCalculator; }

}

/// <summary>
/// Generic variant of <see cref="TopLevelUnitReplaceAstDelegate{TDelegator,TResult,TContext}"/>
/// that carries its own per-node local context type (<c>TLocalContext</c>) between the
/// applicability check and the replacement.
/// </summary>
/// <typeparam name="TDelegator">
/// The concrete AST node type being replaced. Must implement <see cref="ICompound"/>.
/// </typeparam>
/// <typeparam name="TResult">
/// The result type of the replacement. Must implement <see cref="ICompound"/>.
/// </typeparam>
/// <typeparam name="TContext">
/// The migration context type, which must derive from <see cref="ToSnowContext"/>.
/// </typeparam>
/// <typeparam name="TLocalContext">
/// A value type (struct) used to carry data between the applicability check and the replacement.
/// </typeparam>
public abstract class TopLevelUnitReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext> :
    BaseTopLevelReplaceAstDelegate<TDelegator, TResult, TContext, TLocalContext>
    where TDelegator : class, ICompound
    where TResult : class, ICompound
    where TContext : ToSnowContext
    where TLocalContext : struct
{
}
