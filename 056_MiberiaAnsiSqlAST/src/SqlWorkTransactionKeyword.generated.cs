/*
 * Defines a keyword atom whose kind is a WorkTransaction value cast to Keyword, with an implicit
 * conversion from that value and a serializer that is exported for composition.
 */
namespace Miberia.AnsiSql.AST {
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    public class SqlWorkTransactionKeyword : SqlKeyword, IUnfixedAtom {
        private const long uniqueKey = 639276723486649555L;
        /// <summary>
        /// The parameterless constructor is protected, so subclasses can reach it, and the
        /// serializer also uses it.
        /// </summary>
        protected SqlWorkTransactionKeyword() { }
        /// <summary>
        /// The WorkTransaction kind is cast to Keyword. The text-taking overload also keeps the
        /// source text with the atom metadata.
        /// </summary>
        internal SqlWorkTransactionKeyword(WorkTransaction kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal SqlWorkTransactionKeyword(string text, WorkTransaction kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.WorkTransactionKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Initialized once per type from Atom.GetNodeIndex when static fields are set, then
        /// returned by NodeIndex.
        /// </summary>
        readonly static int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Emits a WorkTransaction value as an atom through SqlEmit.Instance with default Comments.
        /// </summary>
        public static implicit operator SqlWorkTransactionKeyword(WorkTransaction kind) {
			return SqlEmit.Instance.WorkTransactionKeyword(kind, default(Comments));
		}
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlWorkTransactionKeyword> {
            /// <summary>
            /// Returns an instance from the parameterless constructor and reads nothing from ctx
            /// here.
            /// </summary>
            protected override SqlWorkTransactionKeyword CreateObject(SerializerContext ctx) {
                return new SqlWorkTransactionKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
