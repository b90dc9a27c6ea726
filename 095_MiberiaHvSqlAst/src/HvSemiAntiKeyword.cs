/*
 * Keyword atom for the semi/anti words. An HvSemiAnti value is cast by number to Keyword for
 * HvKeyword, a composition-exported serializer recreates instances under this class's key, and an
 * implicit conversion obtains atoms from HvEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.CodeDom;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Hv.Sql.Ast
{
    public class HvSemiAntiKeyword : HvKeyword, IUnfixedAtom
    {
        static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return HvConstants.SemiAntiKeyword; } }
        /// <summary>
        /// Passes the given text through and casts the kind to the Keyword with the same number.
        /// </summary>
        internal HvSemiAntiKeyword(string text, HvSemiAnti kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal HvSemiAntiKeyword(HvSemiAnti kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        /// <summary>
        /// Private, yet still reachable from the nested Serializer's CreateObject.
        /// </summary>
        private HvSemiAntiKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<HvSemiAntiKeyword>
        {
            protected override HvSemiAntiKeyword CreateObject(SerializerContext ctx)
            {
                return new HvSemiAntiKeyword();
            }

            public override long Key { get { return HvSemiAntiKeyword.uniqueKey; } }
        }
        const long uniqueKey = 0x08df2acb0f143f18;

        /// <summary>
        /// Lets an HvSemiAnti value be used directly as this atom; HvEmit.Instance creates it.
        /// </summary>
        public static implicit operator HvSemiAntiKeyword(HvSemiAnti kind)
        {
            return HvEmit.Instance.SemiAntiKeyword(kind);
        }
    }
}
