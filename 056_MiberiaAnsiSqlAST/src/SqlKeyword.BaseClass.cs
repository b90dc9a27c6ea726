/*
 * Base class for keyword atoms. It keeps the keyword in a single ushort field and exposes it as
 * Kind and IntKind. SetKind writes that field and can return the keyword's text through
 * EnumValues.ToText. SEquals treats two keyword nodes as equal when their kinds match. Subclasses
 * for narrower keyword enums reuse this storage by casting their values to Keyword.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlKeyword : SqlAtom
    {
        private ushort kind;
        private const long uniqueKey = 639276723486646155L;

    	protected SqlKeyword() : base() { }
        internal SqlKeyword(Keyword kind, ref EmitMetadata md) : base((int)(kind), ref md)  { }
        internal SqlKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)(kind), ref md)  {}
        /// <summary>
        /// Explicit, unlike the subclasses' implicit conversions, so a Keyword value must be cast
        /// to SqlKeyword. The emitter builds the node with no comments.
        /// </summary>
        public static explicit operator SqlKeyword(Keyword keyword)
        {
            return SqlEmit.Instance.Keyword(keyword, default(Comments));
        }

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.Keyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        /// <summary> Kind </summary>
        [ExcludeFromCodeCoverage]
        public Keyword Kind { get { return (Keyword) kind; } }
        /// <summary> IntKind </summary>
        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }
        /// <summary> SetKind </summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // Truncates to 16 bits; in an unchecked context a value of 65537 would be stored as 1.
            kind = (ushort)(value);
            if(!getText) return null;
            return EnumValues.ToText((Keyword)kind);
        }
        /// <summary> SEquals </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Only the kind is compared, not text or location, so any SqlKeyword subclass with the
            // same kind matches. A null or non-keyword argument gives false.
            SqlKeyword node = other as SqlKeyword;
            return node != null
            && node.kind == this.kind
            ;
        }



        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
