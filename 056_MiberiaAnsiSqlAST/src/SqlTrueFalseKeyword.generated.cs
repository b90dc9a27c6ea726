/*
 * Defines a keyword atom whose kind is a TrueFalse value cast to Keyword, plus an implicit
 * conversion from that value and a serializer.
 */
namespace Miberia.AnsiSql.AST {
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    public class SqlTrueFalseKeyword : SqlKeyword, IUnfixedAtom {
        private const long uniqueKey = 639276723486649110L;
        /// <summary>
        /// Both constructors cast the TrueFalse kind to Keyword. The first also keeps the given
        /// text, while the second works from emit metadata alone.
        /// </summary>
        internal SqlTrueFalseKeyword(string text, TrueFalse kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        internal SqlTrueFalseKeyword(TrueFalse kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        private SqlTrueFalseKeyword() { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.TrueFalseKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Set once for this type during static initialization from Atom.GetNodeIndex, then
        /// returned by NodeIndex.
        /// </summary>
        readonly static int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Lets a TrueFalse value stand where this keyword is expected, emitting it with default
        /// Comments.
        /// </summary>
        public static implicit operator SqlTrueFalseKeyword(TrueFalse kind) {
			return SqlEmit.Instance.TrueFalseKeyword(kind, default(Comments));
		}
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlTrueFalseKeyword> {
            /// <summary>
            /// Returns an instance from the private parameterless constructor and reads nothing
            /// from ctx here.
            /// </summary>
            protected override SqlTrueFalseKeyword CreateObject(SerializerContext ctx) {
                return new SqlTrueFalseKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
