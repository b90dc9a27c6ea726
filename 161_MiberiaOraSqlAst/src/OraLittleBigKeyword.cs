/*
 * Defines the keyword node for a LittleBig value. OraEmit builds the nodes, either called directly
 * or reached through the implicit conversion. The nested Serializer, exported through MEF as an
 * ISerializerDelegate, recreates nodes from an empty instance.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraLittleBigKeyword : OraKeyword
    {
        /// <summary>
        /// Evaluated once per type, so every instance shares it.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LittleBigKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private const long uniqueKey = 639276723781019259L;
        /// <summary>
        /// Protected, so subclasses and the nested Serializer can both produce the blank node used
        /// by deserialization.
        /// </summary>
        protected OraLittleBigKeyword() : base() { }
        /// <summary>
        /// The kind is converted to Keyword for the base; this overload has no source text, unlike
        /// the next one.
        /// </summary>
        internal OraLittleBigKeyword(LittleBig kind, ref global::Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal OraLittleBigKeyword(string text, LittleBig kind, ref global::Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        public static implicit operator OraLittleBigKeyword(LittleBig kind)
        {
            return OraEmit.Instance.LittleBigKeyword(kind);
        }

        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraLittleBigKeyword>
        {
            protected override OraLittleBigKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) { return new OraLittleBigKeyword(); }
            /// <summary>
            /// Serializer identity comes from uniqueKey, which differs from the key of each other
            /// keyword class shown here.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
