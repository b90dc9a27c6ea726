/*
 * Defines the keyword node carrying a LevelParent kind. Construction runs through OraEmit,
 * including from the implicit conversion, while deserialization uses the nested Serializer. That
 * Serializer is exported through MEF, starts from the parameterless constructor and reports this
 * class's uniqueKey.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraLevelParentKeyword : OraKeyword
    {
        /// <summary>
        /// Obtained once from GetNodeIndex when the type initializes, then returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LevelParentKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private const long uniqueKey = 639276723781019131L;
        /// <summary>
        /// Protected rather than private, so derived classes can call it as well as the nested
        /// Serializer.
        /// </summary>
        protected OraLevelParentKeyword() : base() { }
        internal OraLevelParentKeyword(LevelParent kind, ref global::Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        /// <summary>
        /// Keeps the given text alongside the kind; the overload above takes emit metadata instead
        /// and passes no text.
        /// </summary>
        internal OraLevelParentKeyword(string text, LevelParent kind, ref global::Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Delegates to OraEmit.Instance, so converted nodes are built the same way as factory-made
        /// ones.
        /// </summary>
        public static implicit operator OraLevelParentKeyword(LevelParent kind)
        {
            return OraEmit.Instance.LevelParentKeyword(kind);
        }

        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraLevelParentKeyword>
        {
            protected override OraLevelParentKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) { return new OraLevelParentKeyword(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
