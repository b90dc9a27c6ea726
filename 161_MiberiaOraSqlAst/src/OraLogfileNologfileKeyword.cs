/*
 * Defines the keyword node whose kind is a LogfileNologfile value. Callers obtain nodes from
 * OraEmit, either directly or through the implicit conversion that calls it. For deserialization,
 * the MEF-exported nested Serializer creates an empty instance through the private constructor and
 * reports uniqueKey as its Key.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraLogfileNologfileKeyword : OraKeyword
    {
        /// <summary>
        /// Obtained from GetNodeIndex once, when the type initializes.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LogfileNologfileKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private const long uniqueKey = 639276723781019807L;
        /// <summary>
        /// Private, so only this class and its nested Serializer can call it, and subclasses
        /// cannot.
        /// </summary>
        private OraLogfileNologfileKeyword() : base() { }
        /// <summary>
        /// Emit-time constructor without source text; the kind is cast to Keyword for the base, as
        /// in the text-carrying overload below.
        /// </summary>
        internal OraLogfileNologfileKeyword(LogfileNologfile kind, ref global::Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal OraLogfileNologfileKeyword(string text, LogfileNologfile kind, ref global::Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        public static implicit operator OraLogfileNologfileKeyword(LogfileNologfile kind)
        {
            return OraEmit.Instance.LogfileNologfileKeyword(kind);
        }

        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraLogfileNologfileKeyword>
        {
            protected override OraLogfileNologfileKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) { return new OraLogfileNologfileKeyword(); }
            /// <summary>
            /// Returns uniqueKey; no other keyword class shown here uses the same value.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
