/*
 * Defines a keyword atom whose kind is a UserSystemKeyword value cast to Keyword, with an implicit
 * conversion from that value and a serializer exported as an ISerializerDelegate.
 */
namespace Miberia.AnsiSql.AST {
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    public class SqlUserSystemKeyword : SqlKeyword, IUnfixedAtom {
        private const long uniqueKey = 639276723486649443L;
        private SqlUserSystemKeyword() { }
        /// <summary>
        /// Both constructors cast the kind to Keyword. Only the atom-metadata form also records
        /// source text.
        /// </summary>
        internal SqlUserSystemKeyword(UserSystemKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal SqlUserSystemKeyword(string text, UserSystemKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.UserSystemKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Assigned once for this type during static initialization through Atom.GetNodeIndex, and
        /// exposed by NodeIndex.
        /// </summary>
        readonly static int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Turns a UserSystemKeyword value into an atom emitted by SqlEmit.Instance with default
        /// Comments.
        /// </summary>
        public static implicit operator SqlUserSystemKeyword(UserSystemKeyword kind) {
			return SqlEmit.Instance.UserSystemKeyword(kind, default(Comments));
		}
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlUserSystemKeyword> {
            /// <summary>
            /// Uses the private parameterless constructor; this method reads nothing from ctx.
            /// </summary>
            protected override SqlUserSystemKeyword CreateObject(SerializerContext ctx) {
                return new SqlUserSystemKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
