/*
 * Represents a keyword atom whose kind comes from BreakActionEnum, stored through OrasKeyword as a
 * Keyword. It is built by the emit constructor with text from the keyword table, by the
 * AtomMetadata constructor with text supplied by the caller, or by implicit conversion through
 * OrasEmit. An exported serializer keyed by uniqueKey creates empty instances.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Ora.Script.Ast
{
    public class OrasBreakKeyword : OrasKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276724018061671;

        /// <summary>
        /// The cast keeps the numeric value, so each BreakActionEnum member must equal the Keyword
        /// whose text it should print.
        /// </summary>
        internal OrasBreakKeyword(BreakActionEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        { }

        internal OrasBreakKeyword(string text, BreakActionEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        { }

        protected OrasBreakKeyword()
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return OrasConstants.BreakKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Lets a BreakActionEnum value be used where a node is expected; the node carries default
        /// comments.
        /// </summary>
        public static implicit operator OrasBreakKeyword(BreakActionEnum kind)
        {
            return OrasEmit.Instance.BreakKeyword(kind, default(Comments));
        }

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<OrasBreakKeyword>, IWellKnownDelegate
        {
            protected override OrasBreakKeyword CreateObject(SerializerContext ctx)
            {
                return new OrasBreakKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
