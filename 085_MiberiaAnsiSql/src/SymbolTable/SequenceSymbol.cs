/*
 * Describes a sequence object as a DDL symbol that adds no state of its own, only its element kind
 * and the type name "SEQUENCE". The nested serializer persists the five inherited fields in a
 * fixed order, and CreateClone copies the same five.
 */
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable;
using Miberia.Common.SymbolTable.Interfaces;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.AnsiSql.SymbolTable
{
    public class SequenceSymbol : DdlSymbol, ISequenceSymbol
    {
        #region serialization

        /// <summary>
        /// Exported through MEF as ISerializerDelegate. Its Key constant is distinct from those of
        /// the other serializers in these files.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class SequenceSymbolSerializer : ScopeItemSerializer<SequenceSymbol>
        {
            #region Properties

            public override long Key => 639290113742650880;

            #endregion

            #region Methods

            protected override SequenceSymbol CreateObject(SerializerContext ctx)
            {
                return new SequenceSymbol();
            }

            /// <summary>
            /// The reads mirror SerializeScope field for field: Key, ObjectName, SchemaName,
            /// IsBuiltInElement and then DatabaseName.
            /// </summary>
            protected override void DeserializeScope(SequenceSymbol node, SerializerContext ctx)
            {
                node.Key = (ISymbolKey)ctx.Read();
                node.ObjectName = (string)ctx.Read();
                node.SchemaName = (string)ctx.Read();

                node.IsBuiltInElement = (bool)ctx.Read();
                node.DatabaseName = (string)ctx.Read();
            }

            protected override void SerializeScope(SequenceSymbol node, SerializerContext ctx)
            {
                ctx.Write(node.Key);
                ctx.Write(node.ObjectName);
                ctx.Write(node.SchemaName);

                ctx.Write(node.IsBuiltInElement);
                ctx.Write(node.DatabaseName);
            }

            #endregion
        }
        #endregion

        /// <summary>
        /// The schemaCustomName argument is passed to the base as the schema name. Both
        /// constructors are protected internal, so outside code in other assemblies can create
        /// instances only through derived types.
        /// </summary>
        protected internal SequenceSymbol(ISymbolKey key, string sequenceName, string schemaCustomName, bool isBuiltInElement = false, string databaseName = null) :
            base(key, sequenceName, schemaCustomName, isBuiltInElement, databaseName)
        {
        }

        protected internal SequenceSymbol() { }

        public override Miberia.AnsiSql.AST.ElementKind ReferencedElementKind => Miberia.AnsiSql.AST.ElementKind.CreateSequence;

        public override string SymbolTypeName => "SEQUENCE";

        /// <summary>
        /// The property order here differs from the serializer's, which has no effect because
        /// object initializers just assign independent properties.
        /// </summary>
        protected override Scope CreateClone() =>
            new SequenceSymbol()
            {
                Key = this.Key,
                ObjectName = this.ObjectName,
                SchemaName = this.SchemaName,
                DatabaseName = this.DatabaseName,
                IsBuiltInElement = this.IsBuiltInElement
            };
    }
}
