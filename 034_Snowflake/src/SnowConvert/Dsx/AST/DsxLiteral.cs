using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dsx.AST {
    /// <summary>
    /// DSX Literal AST node. A literal in a DSX source code, such as a string literal, number literal, or boolean
    /// literal.
    /// </summary>
    /// <remarks>
    /// <para>
    /// This class cannot be instantiated by the user.
    /// Use <see cref="DsxEmit.Literal(string, Comments)"/> to create a DSX literal AST node.
    /// </para>
    /// </remarks>
    /// <category>Dsx AST Nodes</category>
    /// <visibility>public</visibility>
    /// <category>Dsx AST.Atom Nodes</category>
    /// <category>Dsx AST.IAtom Abstraction</category>
    public class DsxLiteral : DsxAtom, IUnfixedAtom {
        /// <inheritdoc/>
        protected override Flag Flags => Flag.MultiLineString;

        /// <summary>
        /// <para>
        /// PRIVATE, DO NOT USE.
        /// Package's empty constructor. Cannot be invoked, see remarks.
        /// </para>
        /// <para>
        /// The constructor exists because it is mandatory for this type to have it to be able
        /// to inherit from <see cref="Atom"/>. No instance of this type can be build with it.
        /// </para>
        /// </summary>
        private DsxLiteral() { }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="value">String value of this <see cref="DsxLiteral"/></param>
        /// <param name="md">Metadata information of the node</param>
        internal DsxLiteral(string value, ref AtomMetadata md) : base(value, ref md) { }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="value">String value of this <see cref="DsxLiteral"/></param>
        /// <param name="md">Metadata information of the node</param>
        internal DsxLiteral(string value, ref EmitMetadata md) : base(value, ref md) {}

        /// <inheritdoc/>
        public override bool SEquals(IAst other) => other is DsxLiteral oo ? oo.Text == Text : false;

        #region IAst
        /// <summary>
        /// Gives this atom the literal node type, which sets it apart from identifiers even though
        /// both store only text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => DsxConstants.Literal;

        /// <summary>
        /// Each concrete node type needs its own copy of this static field; it is not inherited in
        /// a useful way.
        /// </summary>
        static readonly int nodeIndex = GetNodeIndex(); // ALL nodes must have this line!!!
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;
        #endregion

        #region Serializer
        /// <summary>
        /// <see cref="DsxLiteral"/> node serializer exported as <see cref="ISerializerDelegate"/>.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        new class Serializer : Atom.Serializer<DsxLiteral>, ISerializerDelegate {
            /// <summary>
            /// The private parameterless constructor is reachable here only because this serializer
            /// is nested in the class.
            /// </summary>
            protected override DsxLiteral CreateObject(SerializerContext ctx) => new DsxLiteral();
            /// <summary>
            /// Serialized literals are linked to this delegate by the key, so changing the constant
            /// makes earlier serialized data unreadable.
            /// </summary>
            public override long Key => uniqueKey;
        }

        /// <summary>
        /// Unique type key in the system.
        /// </summary>
        const long uniqueKey = 639276723401741636L;
        #endregion
    }
}
