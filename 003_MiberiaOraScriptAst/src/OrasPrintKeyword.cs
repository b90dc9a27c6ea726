/*
 * Keyword atom for a PrintEnum value. Both constructors cast the value to Keyword for OrasKeyword,
 * the implicit conversion goes through OrasEmit.Instance with no comments, and the nested
 * Serializer creates empty nodes that it identifies by uniqueKey.
 */
namespace Miberia.Ora.Script.Ast
{
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;
    using Zenletia.Common.Serialization;

    public class OrasPrintKeyword : OrasKeyword, Zenletia.Common.AST.IUnfixedAtom
    {
        internal OrasPrintKeyword(PrintEnum kind, ref Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal OrasPrintKeyword(string text, PrintEnum kind, ref Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Only the Serializer below calls this, to get an empty node.
        /// </summary>
        protected OrasPrintKeyword() { }

        public static implicit operator OrasPrintKeyword(PrintEnum kind)
        {
            return OrasEmit.Instance.PrintKeyword(kind, new Zenletia.Common.AST.Comments { });
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.PrintKeyword;

        /// <summary>
        /// Distinct from every other key in these files; two types sharing a key would be ambiguous
        /// to the serializer.
        /// </summary>
        private const long uniqueKey = 639276724018063555L;

        /// <summary>
        /// Computed once per type when the class is initialized.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasPrintKeyword>, ISerializerDelegate
        {
            protected override OrasPrintKeyword CreateObject(SerializerContext ctx) { return new OrasPrintKeyword(); }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
