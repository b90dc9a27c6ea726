/*
 * Holds a local variable's key, name, SQL type, a flag for whether it was declared at script
 * level, and an optional default expression. A nested MEF-exported delegate serializes these five
 * fields. Deserialize reads them back in the same order Serialize writes them, starting from an
 * empty instance made by CreateObject.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.SymbolTable;
public partial class LocalVariableSymbol : ILocalVariableSymbol
{
    public LocalVariableSymbol(ISymbolKey key, string variableName, SqlSymbolType type, bool atScriptLevel = false, SqlExpr? defaultValue = default)
    {
        Key = key;
        Name = variableName;
        Type = type;
        AtScriptLevel = atScriptLevel;
        DefaultValue = defaultValue;
    }
    /// <summary>
    /// Parameterless form exists only for the serializer's CreateObject.
    /// </summary>
    private LocalVariableSymbol() { }

    /// <summary>
    /// Fixed display label returned for every instance.
    /// </summary>
    public string SymbolTypeName { get { return "LOCAL VARIABLE"; } }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class LocalVariableSymbolSerializer : SerializerDelegate<LocalVariableSymbol>
    {
        public override long Key => 7560714140258375L;

        protected override LocalVariableSymbol CreateObject(SerializerContext ctx)
        {
            return new LocalVariableSymbol();
        }

        protected override void Deserialize(LocalVariableSymbol node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            node.Key = (ISymbolKey)ctx.Read();
            node.Name = (string)ctx.Read();
            node.Type = (SqlSymbolType)ctx.Read();
            // The flag is written as a bool and unboxed back with a direct cast, so the two sides
            // must keep the same type.
            node.AtScriptLevel = (bool)ctx.Read();
            node.DefaultValue = (SqlExpr)ctx.Read();
        }

        protected override void Serialize(LocalVariableSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key); 
            ctx.Write(node.Name);
            ctx.Write(node.Type);
            ctx.Write(node.AtScriptLevel);
            ctx.Write(node.DefaultValue);
        }

        private static T Create<T>()
        {
            return default;
        }
    }
}
