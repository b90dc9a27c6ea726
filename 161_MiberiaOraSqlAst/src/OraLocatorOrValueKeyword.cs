/*
 * Defines the keyword node for a LocatorOrValue kind. Creation runs through the OraEmit factory,
 * and the implicit conversion calls that same factory. The nested Serializer is exported through
 * MEF for deserialization, begins with an empty node and is identified by uniqueKey.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraLocatorOrValueKeyword : OraKeyword
    {
        /// <summary>
        /// Evaluated once when the type is initialized, so all instances share one index.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LocatorOrValueKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private const long uniqueKey = 639276723781019507L;
        /// <summary>
        /// Protected, so derived classes and the nested Serializer can create the blank node that
        /// deserialization then populates.
        /// </summary>
        protected OraLocatorOrValueKeyword() : base() { }
        /// <summary>
        /// This overload takes emit metadata without text; the next keeps the given text with atom
        /// metadata. Both cast kind to Keyword for the base.
        /// </summary>
        internal OraLocatorOrValueKeyword(LocatorOrValue kind, ref global::Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal OraLocatorOrValueKeyword(string text, LocatorOrValue kind, ref global::Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        public static implicit operator OraLocatorOrValueKeyword(LocatorOrValue kind)
        {
            return OraEmit.Instance.LocatorOrValueKeyword(kind);
        }

        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraLocatorOrValueKeyword>
        {
            protected override OraLocatorOrValueKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) { return new OraLocatorOrValueKeyword(); }
            /// <summary>
            /// Returns uniqueKey, which differs in each keyword class shown here.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
