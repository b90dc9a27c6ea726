/*
 * Describes a trigger as a DDL symbol tagged with the CREATE TRIGGER element kind and the TRIGGER
 * type name. The constructor always passes false for the built-in flag. Neither the clone nor the
 * serializer carries IsBuiltInElement; both copy only key, object name, schema and database. The
 * serializer reads those four values in the order it writes them.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable;

public class TriggerSymbol : DdlSymbol
{
    internal TriggerSymbol(ISymbolKey key, string name, string schema, string database)
        : base(key, name, schema, false, database)

    {
    }

    /// <summary>
    /// Lets the clone and the serializer build a blank instance before they assign the stored
    /// values.
    /// </summary>
    TriggerSymbol()
    {
    }

    public override ElementKind ReferencedElementKind => ElementKind.CreateTrigger;

    public override string SymbolTypeName => "TRIGGER";

    protected override Scope CreateClone() => new TriggerSymbol
    {
        Key = Key,
        ObjectName = ObjectName,
        SchemaName = SchemaName,
        DatabaseName = DatabaseName,
    };
    
    [Export(typeof(ISerializerDelegate))]
    protected class TriggerSymbolSerializer : ScopeItemSerializer<TriggerSymbol>
    {
        protected override TriggerSymbol CreateObject(SerializerContext ctx) => new();
        public override long Key { get => 638813683728144320; }
        protected override void SerializeScope(TriggerSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key);
            ctx.Write(node.ObjectName);
            ctx.Write(node.SchemaName);
            ctx.Write(node.DatabaseName);
        }

        protected override void DeserializeScope(TriggerSymbol node, SerializerContext ctx)
        {
            node.Key = ctx.Read<ISymbolKey>();
            node.ObjectName = ctx.Read<string>();
            node.SchemaName = ctx.Read<string>();
            node.DatabaseName = ctx.Read<string>();
        }
    }
}
