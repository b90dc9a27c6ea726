/*
 * Keyword atom for the set/unset words. An HvSetUnsetKeywords value is cast by number to Keyword
 * and given to HvKeyword. The exported serializer recreates instances under this class's key, and
 * an implicit conversion asks HvEmit.Instance for new atoms.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public class HvSetUnsetKeyword : HvKeyword, IUnfixedAtom
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.SetUnsetKeyword; } }
        protected HvSetUnsetKeyword() { }
        /// <summary>
        /// Keeps the supplied text; the kind reaches the base as the Keyword member with the same
        /// number.
        /// </summary>
        internal HvSetUnsetKeyword(string text, HvSetUnsetKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Passes only the kind, leaving the text to HvKeyword.
        /// </summary>
        internal HvSetUnsetKeyword(HvSetUnsetKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<HvSetUnsetKeyword>
        {
            protected override HvSetUnsetKeyword CreateObject(SerializerContext ctx)
            {
                return new HvSetUnsetKeyword();
            }

            public override long Key { get { return HvSetUnsetKeyword.uniqueKey; } }
        }
        const long uniqueKey = 0x08df2acb0f143fbd;

        /// <summary>
        /// Implicit, so an HvSetUnsetKeywords value converts into a new atom wherever one is
        /// expected.
        /// </summary>
        public static implicit operator HvSetUnsetKeyword(HvSetUnsetKeywords kind)
        {
            return HvEmit.Instance.SetUnsetKeyword(kind);
        }
    }
}
