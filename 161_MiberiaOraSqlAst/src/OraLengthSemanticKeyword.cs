/*
 * Defines the syntax-tree keyword node whose kind is a LengthSemantics value. Callers get nodes
 * from the shared OraEmit factory, either directly or through the implicit conversion. The nested
 * Serializer is exported through MEF as an ISerializerDelegate and rebuilds nodes from an empty
 * instance.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraLengthSemanticKeyword : OraKeyword
    {
        /// <summary>
        /// Computed once when the type is initialized, so every instance reports the same index.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LengthSemanticKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private const long uniqueKey = 639276723781018860L;
        /// <summary>
        /// Private, so only code inside this class, such as the nested Serializer, can create the
        /// empty node that deserialization fills in.
        /// </summary>
        private OraLengthSemanticKeyword() : base() { }
        /// <summary>
        /// This form takes emit metadata and no text; the next keeps the given source text with
        /// atom metadata. Both hand kind to the base as a Keyword.
        /// </summary>
        internal OraLengthSemanticKeyword(LengthSemantics kind, ref global::Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal OraLengthSemanticKeyword(string text, LengthSemantics kind, ref global::Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Every conversion goes through the shared OraEmit instance, so a bare LengthSemantics
        /// value can stand wherever this node is expected.
        /// </summary>
        public static implicit operator OraLengthSemanticKeyword(LengthSemantics kind)
        {
            return OraEmit.Instance.LengthSemanticKeyword(kind);
        }

        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraLengthSemanticKeyword>
        {
            protected override OraLengthSemanticKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) { return new OraLengthSemanticKeyword(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
