/*
 * Wraps a Position value as a keyword atom. The value is cast to Keyword for OrasKeyword, and an
 * implicit conversion from Position creates nodes through the shared OrasEmit instance. An
 * exported nested Serializer hands out blank nodes that serialization then populates.
 */
namespace Miberia.Ora.Script.Ast
{
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;
    using Zenletia.Common.Serialization;

    public class OrasPositionKeyword : OrasKeyword, Zenletia.Common.AST.IUnfixedAtom
    {
        internal OrasPositionKeyword(Position kind, ref Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal OrasPositionKeyword(string text, Position kind, ref Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Blank instance for the Serializer's CreateObject.
        /// </summary>
        protected OrasPositionKeyword() { }

        public static implicit operator OrasPositionKeyword(Position kind)
        {
            // No comments are attached to nodes made this way.
            return OrasEmit.Instance.PositionKeyword(kind, new Zenletia.Common.AST.Comments { });
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.PositionKeyword;

        /// <summary>
        /// Returned as the Serializer's Key; it differs from the other atom types' keys.
        /// </summary>
        private const long uniqueKey = 639276724018063399L;

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /// <summary>
        /// Export registers this class with composition as an ISerializerDelegate, and new hides
        /// the Serializer inherited from the base.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasPositionKeyword>, ISerializerDelegate
        {
            protected override OrasPositionKeyword CreateObject(SerializerContext ctx) { return new OrasPositionKeyword(); }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
