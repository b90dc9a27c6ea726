/*
 * Represents a column that is an alias for another column, named by a string reference. Type,
 * constraint types and target name are forwarded to the column that the reference resolves to in
 * the parent scope, using KeyFactory to build the lookup key. The constraint types and target name
 * fall back to the base values when resolution fails. The serializer persists the reference and
 * the key factory rather than the resolved values.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.Collections.Immutable;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.SymbolTable;
internal partial class LazyColumnNameSymbol : ColumnSymbol, ILazyColumnNameSymbol
{
    internal LazyColumnNameSymbol(ISymbolKey key, string name, string columnReference, IScope parent, SqlSymbolKeyFactory keyFactory) 
        : base(key, name, default, default, string.Empty, parent) 
    {
        ColumnReference = columnReference;
        KeyFactory = keyFactory;
    }
    /// <summary>
    /// Used only by the serializer's CreateObject before Deserialize fills the fields.
    /// </summary>
    private LazyColumnNameSymbol() { }

    public override SqlSymbolType Type => GetTypeSafe(new(this));
    /// <summary>
    /// Null from either the resolved symbol or its property makes the getter fall through to the
    /// base value.
    /// </summary>
    public override ImmutableHashSet<string> ColumnConstraintTypes => GetReferencedSymbolSafe()?.ColumnConstraintTypes ?? base.ColumnConstraintTypes;
    public override string ColumnTargetName => GetReferencedSymbolSafe()?.ColumnTargetName ?? base.ColumnTargetName;

    public virtual SqlSymbolType GetTypeSafe(LazySymbolSolverRecursionContext recursionContext)
    {
        // The lookup runs through the recursion context. If the result is not a SqlSymbolType, the
        // as-cast returns null.
        return recursionContext.GetSymbolTypeSafe(x => Parent.GetSymbol(x, token: default), KeyFactory.CreateKey(ColumnReference)) as SqlSymbolType;
    }

    /// <summary>
    /// A direct one-step lookup with no recursion context, so it does not follow chains of aliases.
    /// </summary>
    private ColumnSymbol? ReferencedSymbol => Parent.GetSymbol(KeyFactory.CreateKey(ColumnReference), token: default) as ColumnSymbol;
    private ColumnSymbol? GetReferencedSymbolSafe()
    {
        // Follows alias chains while sharing one recursion context across the whole walk. Example:
        // A references B, and B references plain column C. The loop moves A to B, and because B is
        // still lazy it moves on to C and stops there. A non-column result becomes null and ends
        // the loop.
        ISymbol? symbol = this;
        LazySymbolSolverRecursionContext recursionContext = new(this);
        while (symbol is LazyColumnNameSymbol lazySymbol)
            symbol = recursionContext.GetSymbolSafe(x => lazySymbol.Parent.GetSymbol(x, token: default), KeyFactory.CreateKey(lazySymbol.ColumnReference)) as ColumnSymbol;
        return symbol as ColumnSymbol;
    }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class LazyColumnNameSymbolSerializer : SerializerDelegate<LazyColumnNameSymbol>
    {
        public override long Key => 636955964036951949L;

        protected override LazyColumnNameSymbol CreateObject(SerializerContext ctx)
        {
            return new LazyColumnNameSymbol();
        }

        protected override void Deserialize(LazyColumnNameSymbol node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            node.Key = (ISymbolKey)ctx.Read();
            node.Name = (string)ctx.Read();
            node.ColumnReference = (string)ctx.Read();
            node.Parent = (IScope)ctx.Read();
            // KeyFactory is read last, matching its position in Serialize.
            node.KeyFactory = (SqlSymbolKeyFactory)ctx.Read();
        }

        protected override void Serialize(LazyColumnNameSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key); 
            ctx.Write(node.Name);
            ctx.Write(node.ColumnReference);
            ctx.Write(node.Parent);
            ctx.Write(node.KeyFactory);
        }
    }
}
