using System.Collections.Generic;
using System.Collections.Immutable;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;
using Miberia.AnsiSql.SymbolTable;
using Miberia.AnsiSql.SymbolTable.Interfaces;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Ora.SymbolTable.Interfaces;

namespace Miberia.Ora.SymbolTable
{
    /// <summary>
    /// Represents a custom record defined by the user into a pl/sql package into the global symbol table
    /// </summary>
    public class OraRecordCustomTypeSymbol 
        : SqlCustomSymbolType, IOraRecordCustomTypeSymbol, ISqlMemberNamesSymbol
    {
        /// <summary>
        /// Initializes a new instance of the <see cref="OraRecordCustomTypeSymbol"/> class.
        /// </summary>
        public OraRecordCustomTypeSymbol()
        {
        }

        /// <summary>
        /// Initializes a new instance of the <see cref="OraRecordCustomTypeSymbol"/> class.
        /// </summary>
        internal OraRecordCustomTypeSymbol(
            string name, 
            ImmutableList<string> fieldNames,
            bool isBuiltIn = false)
        {
            // Value is not set here and keeps its default until something else assigns it.
            this.Name = name;
            this.TypeElementNameList = fieldNames;
            this.IsBuiltIn = isBuiltIn;
        }

        /// <summary>
        /// Gets the type of the element name list.
        /// </summary>
        /// <remarks>
        /// Sorted, with the less important member first, in order to make pop
        /// / add operations less expensive.
        /// </remarks>
        public ImmutableList<string> TypeElementNameList { get; protected set; }

        /// <summary>
        /// Gets a value indicating whether this instance is built in.
        /// </summary>
        /// <value>
        ///   <c>true</c> if this instance is built in; otherwise, <c>false</c>.
        /// </value>
        public bool IsBuiltIn { get; private set; }

        /// <summary>
        /// Specialization of the <see cref="SerializerDelegate{SqlCustomSymbolType}"/> delegate for records
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        [ExcludeFromCodeCoverage]
        protected class OraRecordSymbolSerializer
            : SerializerDelegate<OraRecordCustomTypeSymbol>
        {
            /// <summary>
            /// Gets the unique identifier to discriminate between serialization delegates.
            /// </summary>
            public override long Key
            {
                // Discriminator for this delegate; keep it unique and unchanged.
                get { return 737587279346237242l; }
            }


            /// <summary>
            /// Creates an empty version of the object, without executing the constructor.
            /// </summary>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            /// <returns>The requested object.</returns>
            protected override OraRecordCustomTypeSymbol CreateObject(SerializerContext ctx)
            {
                // Empty instance for deserialization.
                return new OraRecordCustomTypeSymbol();
            }

            /// <summary>
            /// Fills up the provided empty object with the data that was serialized previously.
            /// </summary>
            /// <param name="node">The <see cref="OraRecordCustomTypeSymbol"/> to be filled up.</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Deserialize(OraRecordCustomTypeSymbol node, SerializerContext ctx)
            {
                base.Deserialize(node, ctx);
                node.Name = (string)ctx.Read();
                // Serialize writes Value as an int, so this cast assumes the read returns it as
                // the enum type.
                node.Value = (SqlType)ctx.Read();
                // A null collection reads back as null because of the null-conditional; otherwise
                // the names are read one string at a time, in order.
                node.TypeElementNameList = ctx
                    .ReadCollection(
                        n => new List<string>(), 
                        (i,set,ctx2) => set.Add(ctx2.Reader.ReadString()))?.ToImmutableList();
                // The flag is read last, after the name list, matching Serialize.
                node.IsBuiltIn = (bool)ctx.Read();
            }

            /// <summary>
            /// Write the member values of the given object to the provided <see cref="SerializerContext"/> 
            /// using the type relevant writer methods.
            /// </summary>
            /// <param name="node">The <see cref="OraRecordCustomTypeSymbol"/> instance 
            /// to be serialized</param>
            /// <param name="ctx">The <see cref="SerializerContext"/> to be used for serialization.</param>
            protected override void Serialize(OraRecordCustomTypeSymbol node, SerializerContext ctx)
            {
                // Layout is name, value as int, counted name list, built-in flag; Deserialize must
                // follow it exactly.
                ctx.Write(node.Name);
                ctx.Write((int)node.Value);
                ctx.Write(node.TypeElementNameList,
                    (item,ctx2) => ctx2.Writer.Write(item));
                ctx.Write(node.IsBuiltIn);
            }
        }
    }
}
