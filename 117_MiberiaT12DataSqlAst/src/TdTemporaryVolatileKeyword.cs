/*
 * Represents a TemporaryVolatileKeyword value as a keyword atom on top of TdKeyword. Instances are
 * made by the internal constructors or by the implicit conversion through TdEmit.Instance. The
 * nested Serializer, exported for MEF discovery, creates blank instances under this class's key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdTemporaryVolatileKeyword : TdKeyword, IUnfixedAtom
    {
        /// <summary>
        /// The nested Serializer returns this as its Key, and no other keyword class in this group
        /// uses the same constant.
        /// </summary>
        private const long uniqueKey = 639276723624457715;
        private TdTemporaryVolatileKeyword() : base() { }

        /// <summary>
        /// Casting to Keyword keeps the numeric value, so a TemporaryVolatileKeyword member maps to
        /// the Keyword member with the same number.
        /// </summary>
        internal TdTemporaryVolatileKeyword(TemporaryVolatileKeyword kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        internal TdTemporaryVolatileKeyword(string text, TemporaryVolatileKeyword kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        public static implicit operator TdTemporaryVolatileKeyword(TemporaryVolatileKeyword kind)
        {
            return TdEmit.Instance.TemporaryVolatileKeyword(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.TemporaryVolatileKeyword; }
        }

        /// <summary>
        /// Initialized once per class at type initialization, so NodeIndex is identical for all
        /// instances.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdTemporaryVolatileKeyword>
        {
            protected override TdTemporaryVolatileKeyword CreateObject(SerializerContext ctx)
            {
                return new TdTemporaryVolatileKeyword();
            }

            public override long Key { get { return TdTemporaryVolatileKeyword.uniqueKey; } }
        }
    }
}
