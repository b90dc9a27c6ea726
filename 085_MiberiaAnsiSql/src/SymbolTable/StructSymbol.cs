/*
 * Represents a struct declaration as a scope that also acts as a typed symbol, carrying its key,
 * name and struct type. It is created through the internal constructor and copied through
 * CreateClone. A scope-item serializer writes the key, name and type and reads them back in that
 * order. SymbolTypeName is always "STRUCT".
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class StructSymbol : SqlScope, ISqlTypeSymbol, IScopeSymbol
{
    internal StructSymbol(ISymbolKey key , string name , SqlSymbolType type)
            : base(name)
    {
        Key = key;
        Name = name;
        Type = type;
    }

    private StructSymbol()
    {
    }

    public ISymbolKey Key { get; private set; }

    /// <summary>
    /// This property hides the base Name. The constructor sets both, so they agree after
    /// construction.
    /// </summary>
    public new string Name { get; private set; }

    public SqlSymbolType Type { get; private set; }

    public string SymbolTypeName => "STRUCT";

    /// <summary>
    /// The clone shares the same Type instance as the original. Only the symbol object itself is
    /// new.
    /// </summary>
    protected override Scope CreateClone() =>
            new StructSymbol { Key = Key, Name = Name, Type = Type };

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class StructSymbolSerializer : ScopeItemSerializer<StructSymbol>
    {
        public override long Key => 468_554_646_468_468_185L;

        protected override StructSymbol CreateObject(SerializerContext ctx) => new();

        protected override void SerializeScope(StructSymbol node , SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.Name);
            ctx.Write(node.Type);
        }

        protected override void DeserializeScope(StructSymbol node , SerializerContext ctx)
        {
            node.Key = (ISymbolKey)ctx.Read();
            node.Name = (string)ctx.Read();
            node.Type = (SqlSymbolType)ctx.Read();
        }
    }
}
