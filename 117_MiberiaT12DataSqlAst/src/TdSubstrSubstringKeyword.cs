/*
 * Represents a SubstrSubstring value as a keyword atom on top of TdKeyword. The internal
 * constructors or the implicit conversion create instances, and the MEF-exported nested Serializer
 * creates blank ones under a per-class key.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdSubstrSubstringKeyword : TdKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723624457558;
        private TdSubstrSubstringKeyword() : base() { }

        /// <summary>
        /// kind is converted to Keyword by numeric value, not by name, so the two enums' numbers
        /// have to correspond for the stored kind to be meaningful.
        /// </summary>
        internal TdSubstrSubstringKeyword(SubstrSubstring kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        { }

        internal TdSubstrSubstringKeyword(string text, SubstrSubstring kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Lets a bare SubstrSubstring value be used as this atom. TdEmit.Instance does the
        /// construction instead of a constructor here.
        /// </summary>
        public static implicit operator TdSubstrSubstringKeyword(SubstrSubstring kind)
        {
            return TdEmit.Instance.SubstrSubstringKeyword(kind);
        }

        protected override int AstType
        {
            [ExcludeFromCodeCoverage]
            get { return TdConstants.SubstrSubstringKeyword; }
        }

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        protected override int NodeIndex
        {
            [ExcludeFromCodeCoverage]
            get { return nodeIndex; }
        }

        [Export(typeof(ISerializerDelegate))]

        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<TdSubstrSubstringKeyword>
        {
            /// <summary>
            /// This is the only caller of the private parameterless constructor, and it hands back
            /// an instance without any kind set here.
            /// </summary>
            protected override TdSubstrSubstringKeyword CreateObject(SerializerContext ctx)
            {
                return new TdSubstrSubstringKeyword();
            }

            public override long Key { get { return TdSubstrSubstringKeyword.uniqueKey; } }
        }
    }
}
