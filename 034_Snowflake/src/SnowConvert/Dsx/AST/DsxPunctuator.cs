using System;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Serialization;
using Zenletia.Common.AST;

namespace Snowflake.SnowConvert.Dsx.AST {
    /// <summary>
    /// Text conversion for <see cref="Punctuator"/> values.
    /// </summary>
    public static class PunctuatorExt {
        /// <summary>
        /// Gets the DSX text of a punctuator.
        /// </summary>
        /// <param name="punc">Punctuator to convert</param>
        /// <returns>The text of the punctuator</returns>
        public static string ToText(this Punctuator punc) {
            // All three punctuator kinds print as the same text, so the printed form cannot show
            // which one a token was; the kind keeps that difference, and SEquals compares it.
            switch (punc) {
                case Punctuator.EqualsTerminator: return "=+=+=+=";
                case Punctuator.StartTerminator: return "=+=+=+=";
                case Punctuator.EndTerminator: return "=+=+=+=";
                // A Punctuator value with no case here throws, including during SetKind when text
                // is requested.
                default: throw new NotImplementedException();
            }
        }
    }

    /// <summary>
    /// DSX Punctuator token AST nodes
    /// </summary>
    /// <remarks>
    /// <para>
    /// Do not use directly. Instead use <see cref="DsxEmit.Punctuator"/> to instantiate
    /// punctuator tokens such as `=+=+=+=`.
    /// </para>
    /// </remarks>
    /// <category>Dsx AST Nodes</category>
    /// <category>Dsx AST.Atoms Nodes</category>
    /// <category>Dsx AST.IAtom Abstraction</category>
    /// <visibility>public</visibility>
    /// <warning>Do not use directly</warning>
    /// <warning>
    /// Use of the <see cref="DsxPrettyPrinter"/> is necessary to synthesize DSX text source code. This
    /// imput is mandatory for using "=+=+=+=", for instance.
    /// </warning>
    public class DsxPunctuator : DsxAtom, IAtomWithKind<Punctuator> {
        /// <summary>
        /// <see cref="Punctuator"/>. Although int arithmetics creates considerable unsafety,
        /// storing it as int creates a lighter node for management, i.e. 16-bit versus 64-bit.
        /// </summary>
        private UInt16 kind;

        /// <summary>
        /// PRIVATE, DO NOT USE.
        /// Package's empty constructor. Cannot be invoked, see remarks.
        /// </summary>
        /// <remarks>
        /// The constructor exists because it is mandatory for this type to have it to be able
        /// to inherit from <see cref="DsxAtom"/>, and by extension, from <see cref="PlainAtom"/>.
        /// It is used by the serializer, which sets the <see cref="kind"/> field afterwards.
        /// </remarks>
        protected DsxPunctuator() { }

        /// <summary>
        /// <para>
        /// PRIVATE, DO NOT USE.
        /// Internal constructor for <see cref="Punctuator"/>.
        /// </para>
        /// <para>
        /// If <paramref name="kind"/> is associated with a string, it is stored in <see cref="atom"/>
        /// property. Otherwise, the string is <see langword="null"/>.
        /// </para>
        /// See also <see cref="DsxPunctuator(string, Punctuator, in AtomMetadata)"/>.
        /// </summary>
        /// <param name="kind">Kind of the <see cref="DsxPunctuator"/> AST node</param>
        /// <param name="md">
        /// Node metadata. It's a <see langword="ref"/> so it can be marked with as <see cref="NodeState.Mutable"/>
        /// when needed, regardless its other value. If the node has been definitely fixed, and marked
        /// as <see cref="NodeState.Immutable"/> this property will be ignored.
        /// </param>
        internal DsxPunctuator(Punctuator kind, ref EmitMetadata md) : base((int)kind, ref md) { }
        
        /// <summary>
        /// <para>
        /// PRIVATE, DO NOT USE.
        /// Internal constructor for <see cref="Punctuator"/>.
        /// </para>
        /// <para>
        /// If <paramref name="kind"/> is associated with a string, it is stored in <see cref="atom"/>
        /// property. Otherwise, the string is <see langword="null"/>.
        /// </para>
        /// <para>
        /// If <paramref name="text"/> is <see langword="null"/>, the AST cannot have a <see cref="NodeState.Mutable"/>
        /// state, so it must be set to <see cref="NodeState.Immutable"/> simultaneously.
        /// In such cases, <see cref="Artinsoft.Common.AST.IAtom.Kind"/> cannot be changed, thus making
        /// the text and the kind to underlie a <em>strong dependency</em>.
        /// See <see cref="SetKind(int, bool)"/>.
        /// </para>
        /// See also <see cref="DsxPunctuator(Punctuator, in EmitMetadata)"/> and
        /// <see cref="DsxPunctuator(string, Punctuator, in AtomMetadata)"/>.
        /// </summary>
        /// <param name="text">Writting of the <see cref="DsxPunctuator"/> AST node</param>
        /// <param name="kind">Kind of the <see cref="DsxPunctuator"/> AST node</param>
        /// <param name="md">
        /// Node metadata. It's a <see langword="ref"/> so it can be marked with as <see cref="NodeState.Mutable"/>
        /// when needed, regardless its other value. If the node has been definitely fixed, and marked
        /// as <see cref="NodeState.Immutable"/> this property will be ignored.
        /// </param>
        internal DsxPunctuator(string text, Punctuator kind, ref AtomMetadata md) : base(text, (int)kind, ref md) { }

        #region Implementation of the IAtom abstraction

        /// <summary>
        /// The punctuator node type constant; equality and serialization also separate the types by
        /// class and key.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType => DsxConstants.Punctuator;

        // ALL nodes must have this line!!!
        static readonly int nodeIndex = GetNodeIndex();
        /// <summary>
        /// Returns the index computed once for this type by the static field above.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /// <summary>
        /// Converts the 16-bit field back into the enum; the value is only meaningful if it fit
        /// into 16 bits when stored.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public Punctuator Kind => (Punctuator)kind;


        /// <summary>
        /// Exposes the stored 16-bit kind to the base class as an int.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int IntKind => kind;

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText) {
            // Values outside 0 to 65535 wrap when stored, which changes the kind without any
            // error.
            kind = (UInt16)value;
            // The field is assigned before ToText is called, so an unmapped kind leaves the new
            // value stored when the exception is thrown.
            return getText ? (((Punctuator)kind).ToText()) : null;
        }
        #endregion

        /// <inheritdoc/>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other) => other is DsxPunctuator dp ? dp.kind == kind : false;

        #region Serializers
        /// <summary>
        /// <see cref="DsxPunctuator"/> node serializer.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<DsxPunctuator>, ISerializerDelegate {
            /// <summary>
            /// Creates an empty node for the serializer, which restores the kind afterwards.
            /// </summary>
            protected override DsxPunctuator CreateObject(SerializerContext ctx) => new DsxPunctuator();
            /// <summary>
            /// This key identifies the type in serialized data and must not collide with any other
            /// node's key.
            /// </summary>
            public override long Key => uniqueKey;
        }

        /// <summary>
        /// Unique type key in the system.
        /// </summary>
        const long uniqueKey = 639276723401741794L;
        #endregion Serializer
    }
}
