/*
 * Two abstract bases that give a SQL node one unnamed scope, since each returns a single ScopeData
 * with a null name. The data-manipulation variant returns a bare QuerySymbol. The statement
 * variant builds a StatementSymbol through a builder and lets subclasses add inner symbols before
 * converting it to a scope.
 */
using System.Collections.Generic;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.Loader;

public abstract class AnonymousScopeLoader<TScope, TContext> : BaseScopeLoader<TScope, TContext>
	where TScope : SqlDataManipulationLanguage
	where TContext : SqlSymbolLoaderContext
{
	protected override IEnumerable<ScopeData> CreateScopeData(TScope node, TContext ctx)
	{
		return new[] { new ScopeData(null) };
	}

	protected override IScopeSymbol CreateScope(TScope node, TContext ctx, ref ScopeData data)
	{
		return new QuerySymbol(ctx.SymbolTableLoader.Repository);
	}
}

public abstract class AnonymousStatementScopeLoader<TScope, TContext> : BaseScopeLoader<TScope, TContext>
	where TScope : SqlStat
	where TContext : SqlSymbolLoaderContext
{
	protected override IEnumerable<ScopeData> CreateScopeData(TScope node, TContext ctx)
	{
		return new[] { new ScopeData(null) };
	}

	protected override IScopeSymbol CreateScope(TScope node, TContext ctx, ref ScopeData data)
	{
		var symbol = new StatementSymbol(ctx.SymbolTableLoader.Repository).ToBuilder(false);
		AddInnerScopeSymbol(node, ctx, ref symbol);
		return (IScopeSymbol)symbol.ToScope();
	}

	/// <summary>
	/// The builder is passed by ref, so an override can replace it, and whatever it holds on return
	/// is what gets converted into the scope.
	/// </summary>
	protected abstract void AddInnerScopeSymbol(TScope node, TContext ctx, ref IScopeBuilder scope);
}
