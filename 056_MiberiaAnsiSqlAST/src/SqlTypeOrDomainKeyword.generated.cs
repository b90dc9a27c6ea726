/*
 * Defines a keyword atom whose kind is a TypeOrDomainKeyword value cast to Keyword, with an
 * implicit conversion from that value and a serializer registered for composition.
 */
namespace Miberia.AnsiSql.AST {
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    public class SqlTypeOrDomainKeyword : SqlKeyword, IUnfixedAtom {
        private const long uniqueKey = 639276723486649220L;
        private SqlTypeOrDomainKeyword() { }
        /// <summary>
        /// The kind is cast to Keyword. The emit-metadata form takes no text, while the
        /// atom-metadata form keeps the given text.
        /// </summary>
        internal SqlTypeOrDomainKeyword(TypeOrDomainKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal SqlTypeOrDomainKeyword(string text, TypeOrDomainKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.TypeOrDomainKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Assigned once per type during static initialization from Atom.GetNodeIndex, then
        /// reported by NodeIndex.
        /// </summary>
        readonly static int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Emits the keyword with default Comments, so assigning a TypeOrDomainKeyword value
        /// produces a full atom.
        /// </summary>
        public static implicit operator SqlTypeOrDomainKeyword(TypeOrDomainKeyword kind) {
			return SqlEmit.Instance.TypeOrDomainKeyword(kind, default(Comments));
		}
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlTypeOrDomainKeyword> {
            /// <summary>
            /// Builds the instance through the private parameterless constructor and reads nothing
            /// from ctx itself.
            /// </summary>
            protected override SqlTypeOrDomainKeyword CreateObject(SerializerContext ctx) {
                return new SqlTypeOrDomainKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
