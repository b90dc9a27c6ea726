/*
 * Keyword atom for set/unset keywords. Its constructors cast a SetUnsetKeywords value to the
 * general Keyword type before handing it to SqlKeyword. An implicit conversion lets a bare enum
 * value stand where this atom is expected by creating one through SqlEmit with default comments.
 * The atom reports the general keyword AST type, and its serializer is exported for MEF discovery.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlSetUnsetKeyword : SqlKeyword, IUnfixedAtom
    {
        protected SqlSetUnsetKeyword()
        {
        }

        internal SqlSetUnsetKeyword(SetUnsetKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal SqlSetUnsetKeyword(string text, SetUnsetKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        public static implicit operator SqlSetUnsetKeyword(SetUnsetKeywords kind)
        {
            return SqlEmit.Instance.SetUnsetKeyword(kind, default(Comments));
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.Keyword;} }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Computed once when the type is initialized and returned by NodeIndex on every call.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlSetUnsetKeyword>, IWellKnownDelegate
        {
            protected override SqlSetUnsetKeyword CreateObject(SerializerContext ctx)
            {
                // Returns an instance from the parameterless constructor, which sets no kind or
                // text itself.
                return new SqlSetUnsetKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
        private static readonly long uniqueKey = 638526787139474820;
    }
}
