/*
 * Models a named query from a WITH clause as a scope whose first child scope is taken as that
 * query. Lookups first try the CTE's own scope. They fall back to the query's local symbols, and
 * whatever is found passes through SetupRepositoryIfRequired before it is returned. The symbol
 * list works the same way: the CTE's own members when there are any, otherwise the query's
 * symbols. Cloning and serialization keep only the key, query kind and name.
 */
using System.Collections;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.Store;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

/// <summary>
/// Represents a common table expression defined on a WITH statement
/// </summary>
public class CommonTableExpressionSymbol : SqlScope, ICommonTableExpressionSymbol
{
    /// <summary>
    /// The name serves as both the scope name and CteName.
    /// </summary>
    public CommonTableExpressionSymbol(ISymbolKey key, string name, WithQueryKind queryKind) : base(name)
    {
        Key = key;
        QueryKind = queryKind;
        CteName = name;
    }

    /// <summary>
    /// Parameterless form for the clone and the serializer; it is protected so derived types can
    /// build empty instances too.
    /// </summary>
    protected CommonTableExpressionSymbol() { }

    public WithQueryKind? QueryKind { get; private set;}
    
    public ISymbolKey Key { get; private set;}
    

    /// <summary>
    /// CTE Only contains one query
    /// </summary>
    public IScope Query => GetScopeFromReference(Scopes.FirstOrDefault());

    public string CteName { get; private set;}

    public Scope TableReference => this;
    
    /// <summary>
    /// An empty own list still falls through to the query, because Any is checked rather than null
    /// alone. The result is empty when both sources are empty or missing.
    /// </summary>
    public override IEnumerable<ISymbol> Symbols => (base.Symbols?.Any() == true ? base.Symbols : Query?.Symbols) ?? [];

    protected override ISymbol ResolveSymbol(
        ISymbolKey symbolKey,
        SymbolResolutionContext context, 
        ExceptionHandler exceptionHandler, 
        CancellationToken cancellationToken)
    {
        // GetLocalSymbol limits the fallback to the query's own members. A query that is not an
        // ISqlScope gives null.
        var symbol = base.ResolveSymbol(symbolKey, context, exceptionHandler, cancellationToken)
                     ?? (Query as ISqlScope)?.GetLocalSymbol(symbolKey, context, exceptionHandler, cancellationToken);

        return SetupRepositoryIfRequired(symbol);
    }

    protected override Scope CreateClone()
    {
        return new CommonTableExpressionSymbol()
        {
            Key = Key,
            QueryKind = QueryKind,
            CteName = CteName,
        };
    }

    #region Serialization

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class CommonTableExpressionSerializer : ScopeItemSerializer<CommonTableExpressionSymbol>
    {
        public override long Key => 637757805564565011L;

        protected override CommonTableExpressionSymbol CreateObject(SerializerContext ctx)
        {
            return new CommonTableExpressionSymbol();
        }

        protected override void DeserializeScope(CommonTableExpressionSymbol node, SerializerContext ctx)
        {
            // The read order mirrors SerializeScope: key, query kind, name.
            node.Key = (ISymbolKey)ctx.Read();
            node.QueryKind = (WithQueryKind)ctx.Read();
            node.CteName = (string)ctx.Read();
        }

        protected override void SerializeScope(CommonTableExpressionSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write((int?)node.QueryKind);
            ctx.Write(node.CteName);
        }
    }

    #endregion Serialization
}
