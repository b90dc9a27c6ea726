/*
 * Describes a routine parameter: its key, name, SQL type, mode and an optional default expression.
 * The nested MEF-exported delegate writes these fields in a fixed order and reads them back in
 * that same order after CreateObject has produced an empty instance.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.SymbolTable;
public partial class ParameterSymbol : IParameterSymbol
{
    public ParameterSymbol(ISymbolKey key, string parameterName, SqlSymbolType type, ParameterModeKind parameterMode, SqlExpr? defaultValue = default)
    {
        Key = key;
        Name = parameterName;
        Type = type;
        Mode = parameterMode;
        DefaultValue = defaultValue;
    }
    /// <summary>
    /// Parameterless form exists only for the serializer's CreateObject.
    /// </summary>
    private ParameterSymbol() { }

    /// <summary>
    /// Fixed display label returned for every instance.
    /// </summary>
    public string SymbolTypeName { get { return "PARAMETER"; } }

    [Export(typeof(ISerializerDelegate))]
    [ExcludeFromCodeCoverage]
    protected class ParameterSymbolSerializer : SerializerDelegate<ParameterSymbol>
    {
        public override long Key => 756955964140254865L;

        protected override ParameterSymbol CreateObject(SerializerContext ctx)
        {
            return new ParameterSymbol();
        }

        protected override void Deserialize(ParameterSymbol node, SerializerContext ctx)
        {
            base.Deserialize(node, ctx);
            node.Key = (ISymbolKey)ctx.Read();
            node.Name = (string)ctx.Read();
            node.Type = (SqlSymbolType)ctx.Read();
            // The value read here is cast straight to ParameterModeKind, while Serialize writes
            // the mode as an int.
            node.Mode = (ParameterModeKind)ctx.Read();
            node.DefaultValue = (SqlExpr)ctx.Read();
        }

        protected override void Serialize(ParameterSymbol node, SerializerContext ctx)
        {
            ctx.Write(node.Key); 
            ctx.Write(node.Name);
            ctx.Write(node.Type);
            // The mode is written as its int value rather than as the enum itself.
            ctx.Write((int)node.Mode);
            ctx.Write(node.DefaultValue);
        }

        private static T Create<T>()
        {
            return default;
        }
    }
}
