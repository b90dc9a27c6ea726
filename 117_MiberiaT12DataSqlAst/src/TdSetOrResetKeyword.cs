/*
 * Represents a SetOrResetKeyword value as a keyword atom on top of TdKeyword. Instances come from
 * the internal constructors or the implicit conversion, and the MEF-exported nested Serializer
 * starts from a blank instance made by the private constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdSetOrResetKeyword : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624456826;
        /// <summary>
        /// Private, so only the nested Serializer's CreateObject can call it, and it gets an atom
        /// with no kind passed in.
        /// </summary>
        private TdSetOrResetKeyword() : base() { }

        internal TdSetOrResetKeyword(SetOrResetKeyword kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        internal TdSetOrResetKeyword(string text, SetOrResetKeyword kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Lets a bare enum value stand wherever this atom type is expected. Creation is left to
        /// the shared TdEmit.Instance instead of calling a constructor here.
        /// </summary>
        public static implicit operator TdSetOrResetKeyword(SetOrResetKeyword kind)
        {
            return TdEmit.Instance.SetOrResetKeyword(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.SetOrResetKeyword; }
        }

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdSetOrResetKeyword>
        {
            protected override TdSetOrResetKeyword CreateObject(SerializerContext ctx)
            {
                return new TdSetOrResetKeyword();
            }

            public override long Key { get { return TdSetOrResetKeyword.uniqueKey; } }
        }
    }
}
