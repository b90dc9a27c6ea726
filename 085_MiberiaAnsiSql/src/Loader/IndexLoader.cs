/*
 * Registers an index or key constraint as an IndexSymbol that lists the simple names of its
 * referenced constraints. Derived loaders supply the node's explicit name, its constraint names,
 * and a default prefix used when no name is written.
 */
using System.Collections.Generic;
using System.Collections.Immutable;
using System.Linq;
using Miberia.AnsiSql.AST;

namespace Miberia.AnsiSql.Loader;

public abstract class IndexLoader<TIndex, TContext> : SymbolLoaderDelegate<TIndex, TContext>
    where TIndex : SqlCompound
    where TContext : SqlSymbolLoaderContext
{
    protected abstract string DefaultConstraintName { get; }
    
    protected abstract IEnumerable<ISqlName> GetReferentialConstraints(TIndex node);
    
    protected abstract ISqlName? GetIndexName(TIndex node);
    
    protected override IEnumerable<SymbolTable.SymbolData> CreateSymbolData(TIndex node, TContext ctx)
    {
        yield return new SymbolTable.SymbolData(GetIndexName(node, ctx));
    }

    protected override Miberia.Common.SymbolTable.Interfaces.ISymbol CreateSymbol(TIndex node, TContext ctx, ref SymbolTable.SymbolData data)
    {
        var referenceConstraints = GetReferentialConstraints(node)
            .Select(sqlName => sqlName.GetName(NameFormat.Simple))
            .ToImmutableList();
        
        return new SymbolTable.IndexSymbol(data.Key, data.Name, referenceConstraints);
    }
    
    private string GetIndexName(TIndex node, TContext ctx)
    {
        var indexName = GetIndexName(node);
        if (indexName is null)
        {
            // An unnamed index is named by the default prefix followed by each constraint's key
            // text with no separator. For example, prefix P and constraints a, b give P + key(a) +
            // key(b); a named index uses its own key text.
            return GetReferentialConstraints(node)
                .Aggregate(
                    DefaultConstraintName, 
                    (accumulated, next) => accumulated + ctx.Factory.KeyFactory.CreateKey(next.GetName(NameFormat.Simple)).Key);
        }
     
        return ctx.Factory.KeyFactory.CreateKey(indexName.GetName(NameFormat.Simple)).Key;
    }
}
