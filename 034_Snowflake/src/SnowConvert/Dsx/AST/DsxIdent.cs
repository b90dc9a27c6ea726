using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;
using Zenletia.Common.AST.Interfaces;

namespace Snowflake.SnowConvert.Dsx.AST {
    /// <summary>
    /// DSX Identifier AST node. An identifier in a DSX source code, such as a variable name, function name, or type name.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class cannot be instantiated by the user.
    /// Use <see cref="DsxEmit.Ident(string, Comments)"/> to create a DSX identifier AST node.
    /// </para>
    /// </remarks>
    /// <category>Dsx AST Nodes</category>
    /// <visibility>public</visibility>
    /// <category>Dsx AST.Atom Nodes</category>
    /// <category>Dsx AST.IAtom Abstraction</category>
    public class DsxIdent : DsxAtom, IUnfixedAtom, IIdentifier {
        /// <summary>
        /// <para>
        /// PRIVATE, DO NOT USE.
        /// Package's empty constructor. Cannot be invoked, see remarks.
        /// </para>
        /// <para>
        /// The constructor exists because it is mandatory for this type to have it to be able
        /// to inherit from <see cref="DsxAtom"/>, and by extension, from <see cref="PlainAtom"/>.
        /// It is used by the serializer to create the instance before its contents are read.
        /// </para>
        /// </summary>
        DsxIdent() { }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="value">String value of this <see cref="DsxIdent"/></param>
        /// <param name="md">Metadata information of the node</param>
        internal DsxIdent(string value, ref AtomMetadata md) : base(value, ref md) { }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="value">String value of this <see cref="DsxIdent"/></param>
        /// <param name="md">Metadata information of the node</param>
        internal DsxIdent(string value, ref EmitMetadata md) : base(value, ref md) {}

        /// <inheritdoc/>
        public override bool SEquals(IAst other) => other is DsxIdent oo ? oo.Text == Text : false;

        #region IAst

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        protected override int AstType => DsxConstants.Ident;

        /// <summary>
        /// The index is taken once per node type in its static initializer; every concrete node
        /// type needs its own field, or NodeIndex would return another type's index.
        /// </summary>
        static readonly int nodeIndex = GetNodeIndex(); // ALL nodes must have this line!!!
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        #endregion

        #region Serializer
        /// <inheritdoc/>
        [Export(typeof(ISerializerDelegate))]
        new class Serializer : Atom.Serializer<DsxIdent>, ISerializerDelegate {
            /// <inheritdoc/>
            protected override DsxIdent CreateObject(SerializerContext ctx) => new DsxIdent();
            /// <inheritdoc/>
            public override long Key => uniqueKey;
        }

        /// <summary>
        /// Unique type key in the system.
        /// </summary>
        const long uniqueKey = 639276723401740755L;
        #endregion Serializer
    }
}
