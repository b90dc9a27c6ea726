/*
 * Represents a user-defined type symbol held as a scope in the symbol table. It keeps a key, the
 * kind of type it refers to, a SqlType value and a built-in flag. The constructor fixes the value
 * to UserDefined. CreateClone copies the same four members into a fresh instance. The nested
 * serializer persists those four members so the symbol can be restored after a save and reload.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;

namespace Miberia.AnsiSql.SymbolTable
{
    public class SqlEmbeddedCustomTypeSymbol : SqlScope, IEmbeddedCustomTypeSymbol
    {
        /// <summary>
        /// CreateClone and the serializer's CreateObject use this constructor. They then set the
        /// members through an object initializer or through DeserializeScope.
        /// </summary>
        public SqlEmbeddedCustomTypeSymbol() { }

        public SqlEmbeddedCustomTypeSymbol(
            ISymbolKey key, 
            string customTypeName, 
            ISqlSymbolType kind,
            bool isBuiltIn = false) : base(customTypeName)
        {
            Key = key;
            Kind = kind;
            // The value is always UserDefined here, whatever the kind is. The specific type is
            // carried by Kind.
            Value = SqlType.UserDefined;
            IsBuiltInElement = isBuiltIn;
        }

        public ISqlSymbolType Kind { get; set; }

        public bool IsBuiltInElement { get; private set; }

        public SqlType Value { get; set; }

        public ISymbolKey Key { get; set; }

        protected override Scope CreateClone()
        {
            return new SqlEmbeddedCustomTypeSymbol
            {
                Value = Value,
                Kind = Kind,
                Key = Key,
                IsBuiltInElement = IsBuiltInElement
            };
        }

        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class SqlEmbeddedCustomTypeSymbolSerializer : ScopeItemSerializer<SqlEmbeddedCustomTypeSymbol>
        {
            public override long Key => 637516251949475546;

            protected override SqlEmbeddedCustomTypeSymbol CreateObject(SerializerContext ctx)
            {
                return new SqlEmbeddedCustomTypeSymbol();
            }

            /// <summary>
            /// Reads Value, Kind, Key and the built-in flag in the order SerializeScope writes
            /// them. Kind is cast to SqlSymbolType, so the cast throws on read if a Kind of any
            /// other ISqlSymbolType was written.
            /// </summary>
            protected override void DeserializeScope(SqlEmbeddedCustomTypeSymbol node, SerializerContext ctx)
            {
                node.Value = (SqlType)ctx.ReadPacked();
                node.Kind = (SqlSymbolType)ctx.Read();
                node.Key = (ISymbolKey)ctx.Read();
                node.IsBuiltInElement = (bool)ctx.Read();
            }

            protected override void SerializeScope(SqlEmbeddedCustomTypeSymbol node, SerializerContext ctx)
            {
                ctx.WritePacked((uint)node.Value);
                ctx.Write(node.Kind);
                ctx.Write(node.Key);
                ctx.Write(node.IsBuiltInElement);
            }
        }
    }
}
