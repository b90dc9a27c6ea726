/*
 * Keyword atom for a PrintSpecEnum value. It is built the same way as the other keyword atoms: an
 * enum-to-Keyword cast in the constructors, and an implicit conversion that calls
 * OrasEmit.Instance.PrintSpecKeyword. A nested exported Serializer keyed by uniqueKey supplies
 * blank nodes.
 */
namespace Miberia.Ora.Script.Ast
{
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;
    using Zenletia.Common.Serialization;

    public class OrasPrintSpecKeyword : OrasKeyword, Zenletia.Common.AST.IUnfixedAtom
    {
        internal OrasPrintSpecKeyword(PrintSpecEnum kind, ref Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        /// <summary>
        /// Parser-side overload that keeps the source text given by the caller, while the
        /// EmitMetadata overload passes none.
        /// </summary>
        internal OrasPrintSpecKeyword(string text, PrintSpecEnum kind, ref Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        protected OrasPrintSpecKeyword() { }

        public static implicit operator OrasPrintSpecKeyword(PrintSpecEnum kind)
        {
            // Empty Comments, so no comments are attached.
            return OrasEmit.Instance.PrintSpecKeyword(kind, new Zenletia.Common.AST.Comments { });
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.PrintSpecKeyword;

        /// <summary>
        /// The Serializer's Key; keep it unique across atom types.
        /// </summary>
        private const long uniqueKey = 639276724018063814L;

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasPrintSpecKeyword>, ISerializerDelegate
        {
            protected override OrasPrintSpecKeyword CreateObject(SerializerContext ctx) { return new OrasPrintSpecKeyword(); }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
