/*
 * Represents a punctuation token as a leaf atom that stores its Punctuator kind as a ushort. The
 * text comes from the enum through EnumValues. Equality compares the kind only. A Punctuator value
 * converts implicitly to a node through PyEmit.Instance. The serializer creates a blank instance
 * for the base atom serializer to fill in.
 */
using System;
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Punctuator node.
    /// </summary>
    public class PyPunctuator
        : PyAtom
        , IAtomWithKind<Punctuator>
    {
        /// <summary>
        /// Narrowed to ushort in SetKind, so kinds are kept to the 0 to 65535 range.
        /// </summary>
        ushort kind;

        /// <summary>
        /// Leaves kind at 0; the serializer calls this constructor before the base serializer sets
        /// the real kind.
        /// </summary>
        protected PyPunctuator() : base()
        {
        }

        /// <summary>
        /// Passes the enum's text and its integer value to the base atom.
        /// </summary>
        internal PyPunctuator(Punctuator kind, ref EmitMetadata md)
            : base(EnumValues.GetText(kind), (int)kind, ref md)
        {
        }

        internal PyPunctuator(Punctuator kind, ref AtomMetadata md)
            : base(EnumValues.GetText(kind), (int)kind, ref md)
        {
        }

        protected override Atom.Flag Flags => Flag.NodeKind;

        public static implicit operator PyPunctuator(Punctuator value) => 
            PyEmit.Instance.Punctuator(value);

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.Punctuator;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public Punctuator Kind => (Punctuator)this.kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind => this.kind;

        /// <summary>
        /// Stores the kind and returns the matching text only when getText is true; otherwise it
        /// returns null.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            this.kind = (ushort)value;
            return getText ? EnumValues.ToText((Punctuator)this.kind) : null;
        }

        /// <summary>
        /// Null or a non-punctuator gives false. Because of the as cast, a PySemiColon equals any
        /// PyPunctuator that has the same kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var node = other as PyPunctuator;
            return node != null
                && node.kind == this.kind;
        }

        /// <summary>
        /// Assigned once when the type is initialised, so every instance of this class shares one
        /// node index.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        const long uniqueKey = 638309936253425640L;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<PyPunctuator>
        {
            protected override PyPunctuator CreateObject(SerializerContext ctx) => 
                new PyPunctuator();

            public override long Key => uniqueKey;
        }
    }
}
