/*
 * Represents a TransactionTimeValidTime value as a keyword atom on top of TdKeyword. The internal
 * constructors and the implicit conversion produce instances, and AstType and NodeIndex give fixed
 * per-class values. The MEF-exported nested Serializer creates blank instances under its own key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdTransactionTimeValidTimeKeyword : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624458021;
        private TdTransactionTimeValidTimeKeyword() : base() { }

        /// <summary>
        /// kind is cast to Keyword by numeric value, so each TransactionTimeValidTime member
        /// becomes the Keyword member with the same underlying number.
        /// </summary>
        internal TdTransactionTimeValidTimeKeyword(TransactionTimeValidTime kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        internal TdTransactionTimeValidTimeKeyword(string text, TransactionTimeValidTime kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Lets a bare TransactionTimeValidTime value stand in for this atom. TdEmit.Instance
        /// performs the construction instead of a constructor here.
        /// </summary>
        public static implicit operator TdTransactionTimeValidTimeKeyword(TransactionTimeValidTime kind)
        {
            return TdEmit.Instance.TransactionTimeValidTimeKeyword(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.TransactionTimeValidTimeKeyword; }
        }

        /// <summary>
        /// Static and set once per class, so every instance reports this same NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdTransactionTimeValidTimeKeyword>
        {
            protected override TdTransactionTimeValidTimeKeyword CreateObject(SerializerContext ctx)
            {
                return new TdTransactionTimeValidTimeKeyword();
            }

            public override long Key { get { return TdTransactionTimeValidTimeKeyword.uniqueKey; } }
        }
    }
}
