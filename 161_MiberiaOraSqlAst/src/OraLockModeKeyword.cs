/*
 * Defines the keyword node whose kind is a LockModeKeywords value. OraEmit creates these nodes,
 * including through the implicit conversion. The nested Serializer, exported through MEF as an
 * ISerializerDelegate, rebuilds nodes from an empty instance made with the private constructor.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraLockModeKeyword : OraKeyword
    {
        /// <summary>
        /// Set once at type initialization and then shared.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LockModeKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private const long uniqueKey = 639276723781019663L;
        /// <summary>
        /// Private, so no derived class can call it; only members of this class, including the
        /// nested Serializer, can create the empty node.
        /// </summary>
        private OraLockModeKeyword() : base() { }
        internal OraLockModeKeyword(LockModeKeywords kind, ref global::Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        /// <summary>
        /// Keeps the given text together with the kind; the overload above takes emit metadata and
        /// no text.
        /// </summary>
        internal OraLockModeKeyword(string text, LockModeKeywords kind, ref global::Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Goes through OraEmit.Instance, so a LockModeKeywords value converts into a factory-built
        /// node.
        /// </summary>
        public static implicit operator OraLockModeKeyword(LockModeKeywords kind)
        {
            return OraEmit.Instance.LockModeKeyword(kind);
        }

        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraLockModeKeyword>
        {
            protected override OraLockModeKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) { return new OraLockModeKeyword(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
