/*
 * Represents a WITH-clause query as a SQL scope named by an alias. It holds a symbol key and
 * exposes its first child scope reference as Query. Symbol lookup asks that query first when an
 * alias is set. With no alias, or when the query finds nothing, it falls back to the ordinary
 * scope lookup. Only key and alias are cloned and serialized.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

[System.Diagnostics.CodeAnalysis.SuppressMessage("Major Code Smell", "S2094:Classes should not be empty", Justification = "This class is used for a serializer")]
public class WithQuerySymbol : SqlScope, IWithQuerySymbol
{
    /// <summary>
    /// The alias is passed to the base scope and also kept in Alias, which the resolution check
    /// depends on.
    /// </summary>
    internal WithQuerySymbol(ISymbolKey key, string alias) : base(alias)
    {
        Alias = alias;
        Key = key;
    }
    
    /// <summary>
    /// Leaves Alias and Key unset, so lookups through this instance skip the query-first step until
    /// Alias is assigned.
    /// </summary>
    internal WithQuerySymbol(Repository repository) : base(repository)
    {
    }
    
    WithQuerySymbol()
    {
    }

    public string Alias { get; set; }

    public IScope Query => GetScopeFromReference(Scopes.FirstOrDefault());

    public ISymbolKey Key { get; private set; }
    
    protected override ISymbol ResolveSymbol(ISymbolKey symbolKey, SymbolResolutionContext context, ExceptionHandler exceptionHandler, CancellationToken cancellationToken)
    {
        // Example: with Alias "cte" and a query that defines column x, a lookup of x returns the
        // query's x. With a null or empty alias, the query is not consulted here.
        var resolvedInSelfAlias = string.IsNullOrEmpty(this.Alias) ? null : Query?.GetSymbol(symbolKey, context, exceptionHandler, cancellationToken);

        return resolvedInSelfAlias ?? base.ResolveSymbol(symbolKey, context, exceptionHandler, cancellationToken);
    }

    protected override Scope CreateClone() => new WithQuerySymbol
    {
        Key = Key,
        Alias = Alias,
    };
    
    [Export(typeof(ISerializerDelegate))]
    [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
    protected class WithQuerySymbolSerializer : ScopeItemSerializer<WithQuerySymbol>
    {
        public override long Key => 636955964440858331;
        protected override WithQuerySymbol CreateObject(SerializerContext ctx) => new();
        protected override void DeserializeScope(WithQuerySymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<ISymbolKey>();
            node.Alias = ctx.Read<string>();
        }

        protected override void SerializeScope(WithQuerySymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.Alias);
        }
    }
}
