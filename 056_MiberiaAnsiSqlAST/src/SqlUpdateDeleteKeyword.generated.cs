/*
 * Defines a keyword atom whose kind is an UpdateDeleteKeyword value cast to Keyword, offering an
 * implicit conversion from that value and a serializer exported for composition.
 */
namespace Miberia.AnsiSql.AST {
    using System.Diagnostics.CodeAnalysis;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Serialization;

    public class SqlUpdateDeleteKeyword : SqlKeyword, IUnfixedAtom {
        private const long uniqueKey = 639276723486649334L;
        /// <summary>
        /// This parameterless constructor is protected, unlike the private one in sibling keyword
        /// types, so derived classes can call it.
        /// </summary>
        protected SqlUpdateDeleteKeyword() { }
        internal SqlUpdateDeleteKeyword(UpdateDeleteKeyword kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal SqlUpdateDeleteKeyword(string text, UpdateDeleteKeyword kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.UpdateDeleteKeyword; } }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Set once for this type when static fields initialize, from Atom.GetNodeIndex, and
        /// returned by NodeIndex.
        /// </summary>
        readonly static int nodeIndex = Atom.GetNodeIndex();
        /// <summary>
        /// Converts an UpdateDeleteKeyword value into an atom emitted through SqlEmit.Instance with
        /// default Comments.
        /// </summary>
        public static implicit operator SqlUpdateDeleteKeyword(UpdateDeleteKeyword kind) {
			return SqlEmit.Instance.UpdateDeleteKeyword(kind, default(Comments));
		}
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlUpdateDeleteKeyword> {
            /// <summary>
            /// Creates the instance through the parameterless constructor without reading anything
            /// from ctx here.
            /// </summary>
            protected override SqlUpdateDeleteKeyword CreateObject(SerializerContext ctx){
                return new SqlUpdateDeleteKeyword();
            }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
