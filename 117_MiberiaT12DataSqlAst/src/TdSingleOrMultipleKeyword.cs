/*
 * Represents a SingleOrMultipleKeyword value as a keyword atom on top of TdKeyword. Instances come
 * from the internal constructors or the implicit conversion, and the exported nested Serializer
 * creates empty ones under this class's key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdSingleOrMultipleKeyword : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624457261;
        /// <summary>
        /// Private, so the nested Serializer's CreateObject is the only code that can build an
        /// instance without a kind.
        /// </summary>
        private TdSingleOrMultipleKeyword() : base() { }

        internal TdSingleOrMultipleKeyword(SingleOrMultipleKeyword kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        internal TdSingleOrMultipleKeyword(string text, SingleOrMultipleKeyword kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Lets code assign a SingleOrMultipleKeyword value directly where this atom is expected.
        /// The work is delegated to the TdEmit.Instance factory rather than to a constructor.
        /// </summary>
        public static implicit operator TdSingleOrMultipleKeyword(SingleOrMultipleKeyword kind)
        {
            return TdEmit.Instance.SingleOrMultipleKeyword(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.SingleOrMultipleKeyword; }
        }

        /// <summary>
        /// Assigned once when the class is initialized, so every instance reports the same
        /// NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdSingleOrMultipleKeyword>
        {
            protected override TdSingleOrMultipleKeyword CreateObject(SerializerContext ctx)
            {
                return new TdSingleOrMultipleKeyword();
            }

            public override long Key { get { return TdSingleOrMultipleKeyword.uniqueKey; } }
        }
    }
}
