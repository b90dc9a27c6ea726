/*
 * Represents a UdtGrantKeywords value as a keyword atom on top of TdKeyword. Instances are created
 * by the internal constructors or the implicit conversion, and the exported nested Serializer
 * produces blank instances under this class's key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdUdtGrantKeyword : TdKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Reported as Key by the nested Serializer, and distinct from the other keyword classes'
        /// constants here.
        /// </summary>
        private const long uniqueKey = 639276723624458314;
        private TdUdtGrantKeyword() : base() { }

        /// <summary>
        /// The cast to Keyword is numeric, so each UdtGrantKeywords member maps to the Keyword
        /// member with the same value.
        /// </summary>
        internal TdUdtGrantKeyword(UdtGrantKeywords kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        internal TdUdtGrantKeyword(string text, UdtGrantKeywords kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        public static implicit operator TdUdtGrantKeyword(UdtGrantKeywords kind)
        {
            return TdEmit.Instance.UdtGrantKeyword(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.UdtGrantKeyword; }
        }

        /// <summary>
        /// Computed once when the class is initialized, and NodeIndex returns it for every
        /// instance.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdUdtGrantKeyword>
        {
            protected override TdUdtGrantKeyword CreateObject(SerializerContext ctx)
            {
                return new TdUdtGrantKeyword();
            }

            public override long Key { get { return TdUdtGrantKeyword.uniqueKey; } }
        }
    }
}
