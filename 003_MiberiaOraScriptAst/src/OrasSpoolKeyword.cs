/*
 * Keyword atom for a SpoolKindEnum value. The enum is cast to Keyword for OrasKeyword, and an
 * implicit conversion creates nodes with no comments through OrasEmit.Instance. The exported
 * nested Serializer creates empty nodes under uniqueKey for deserialization.
 */
namespace Miberia.Ora.Script.Ast
{
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;
    using Zenletia.Common.Serialization;

    public class OrasSpoolKeyword : OrasKeyword, Zenletia.Common.AST.IUnfixedAtom
    {
        internal OrasSpoolKeyword(SpoolKindEnum kind, ref Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal OrasSpoolKeyword(string text, SpoolKindEnum kind, ref Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Used by the Serializer's CreateObject for an empty node.
        /// </summary>
        protected OrasSpoolKeyword() { }

        public static implicit operator OrasSpoolKeyword(SpoolKindEnum kind)
        {
            // The conversion attaches no comments.
            return OrasEmit.Instance.SpoolKeyword(kind, new Zenletia.Common.AST.Comments { });
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.SpoolKeyword;

        /// <summary>
        /// Key reported by the Serializer; unique among these atoms.
        /// </summary>
        private const long uniqueKey = 639276724018064290L;

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasSpoolKeyword>, ISerializerDelegate
        {
            protected override OrasSpoolKeyword CreateObject(SerializerContext ctx) { return new OrasSpoolKeyword(); }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
