/*
 * Keyword atom for the stored-as words, taking HvStoredByKeywords values. Each value is cast by
 * number to Keyword for HvKeyword, with or without explicit text. The serializer is exported under
 * this class's key and recreates instances, and an implicit conversion creates atoms through
 * HvEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public class HvStoredAsKeyword : HvKeyword, IUnfixedAtom
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.StoredAsKeyword; } }
        protected HvStoredAsKeyword() { }
        /// <summary>
        /// The base class receives the Keyword member whose number equals the HvStoredByKeywords
        /// value.
        /// </summary>
        internal HvStoredAsKeyword(string text, HvStoredByKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal HvStoredAsKeyword(HvStoredByKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<HvStoredAsKeyword>
        {
            protected override HvStoredAsKeyword CreateObject(SerializerContext ctx)
            {
                return new HvStoredAsKeyword();
            }

            public override long Key { get { return HvStoredAsKeyword.uniqueKey; } }
        }
        /// <summary>
        /// Distinct from the other keys in these files.
        /// </summary>
        const long uniqueKey = 0x08df2acb0f14405b;

        /// <summary>
        /// Implicit conversion, so an HvStoredByKeywords value can be used where this atom is
        /// expected.
        /// </summary>
        public static implicit operator HvStoredAsKeyword(HvStoredByKeywords kind)
        {
            return HvEmit.Instance.StoredAsKeyword(kind);
        }
    }
}
