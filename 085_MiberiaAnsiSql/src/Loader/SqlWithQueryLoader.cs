/*
 * Builds a scope symbol for each WITH/CTE node during full semantic analysis and records which
 * kind of statement the CTE feeds in the shared context. CreateScopeData yields a single entry
 * named from the node, and CreateScope turns that entry into a WithQuerySymbol. BeforeChildren
 * sets ctx.CurrenWithQueryKind before running the base step, so the kind is in place while the
 * descendants load. AfterChildren resets it to Default.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Extensions;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;

namespace Miberia.AnsiSql.Loader;

[Export(NamedDelegateClassification.FullSemanticAnalysis, typeof(IExtensibleAstDelegate))]
public class SqlWithQueryLoader : BaseScopeLoader<SqlWithCte, SqlSymbolLoaderContext>
{
    public override int Priority => 0;
    protected override IEnumerable<ScopeData> CreateScopeData(SqlWithCte node, SqlSymbolLoaderContext ctx)
    {
        // The name is derived from the node together with the current item instance, and exactly
        // one scope is produced per CTE node.
        var scopeName = node.GetScopeSymbolName(ctx.ItemInstance);
        return new[] { new ScopeData(scopeName) };
    }
    protected override IScopeSymbol CreateScope(SqlWithCte node, SqlSymbolLoaderContext ctx, ref ScopeData data)
    {
        // A null key gives a symbol built from the loader's repository instead of from a key and a
        // name.
        if(data.Key is null)
        {
            return new WithQuerySymbol(ctx.SymbolTableLoader.Repository);
        }
        return new WithQuerySymbol(data.Key, data.Name);
    }

    protected override void BeforeChildren(SqlWithCte node, SqlSymbolLoaderContext ctx)
    {
        // A nested WITH node overwrites this value, and AfterChildren sets Default rather than the
        // previous value.
        ctx.CurrenWithQueryKind = GetQueryKind(node.Statement);
        base.BeforeChildren(node, ctx);
    }

    protected override void AfterChildren(SqlWithCte node, SqlSymbolLoaderContext ctx)
    {
        ctx.CurrenWithQueryKind = WithQueryKind.Default;
    }

    private WithQueryKind GetQueryKind(ISqlStatement node)
    {
        // Maps the statement under the CTE to its kind; for example, a SqlDelete gives Delete. Any
        // other statement type falls through to Default, and so does null, because type patterns
        // never match null.
        return node switch
        {
            SqlSelect => WithQueryKind.Select,
            SqlInsertStatement => WithQueryKind.Insert,
            SqlUpdateStatement => WithQueryKind.Update,
            SqlDelete => WithQueryKind.Delete,
            _ => WithQueryKind.Default,
        }; 
    }
}
