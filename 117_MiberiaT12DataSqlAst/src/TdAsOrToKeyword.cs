/*
 * Defines a keyword atom whose kind is one of the AsOrToKeywordEnum values, passed to the base as
 * a general Keyword by cast. One constructor builds it from emit metadata, another from source
 * text with atom metadata, and the private parameterless one exists for the serializer. The
 * implicit conversion lets an enum value stand wherever this node is expected by emitting it with
 * empty comments.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.T12Data.Sql.Ast
{
    public class TdAsOrToKeyword : TdKeyword
    {
        private const long uniqueKey = 639276723624460101;

        private TdAsOrToKeyword()
        {
        }

        internal TdAsOrToKeyword(AsOrToKeywordEnum kind, ref EmitMetadata md)
          : base((Keyword)kind, ref md)
        {
        }

        internal TdAsOrToKeyword(string text, AsOrToKeywordEnum kind, ref AtomMetadata md)
          : base(text, (Keyword)kind, ref md)
        {
        }

        public static implicit operator TdAsOrToKeyword(AsOrToKeywordEnum kind) =>
          TdEmit.Instance.AsOrToKeyword(kind, new Comments());

        protected override int AstType => TdConstants.AsOrToKeyword;

        protected override int NodeIndex => TdAsOrToKeyword.nodeIndex;

        /// <summary>
        /// Computed once, when the type initializes, and returned by NodeIndex for every instance.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdAsOrToKeyword>
        {
            protected override TdAsOrToKeyword CreateObject(SerializerContext ctx) => new TdAsOrToKeyword();

            public override long Key => TdAsOrToKeyword.uniqueKey;
        }
    }
}
