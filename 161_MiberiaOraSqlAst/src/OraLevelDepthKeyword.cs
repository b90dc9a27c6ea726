/*
 * Defines the keyword node for a LevelDepth value. Nodes are made by the OraEmit factory or by the
 * implicit conversion, which calls that factory. The MEF-exported nested Serializer rebuilds a
 * node from an empty instance and identifies itself by uniqueKey.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraLevelDepthKeyword : OraKeyword
    {
        /// <summary>
        /// Set once at type initialization and shared by all instances.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LevelDepthKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private const long uniqueKey = 639276723781018991L;
        /// <summary>
        /// Protected, so both subclasses and the nested Serializer can create an empty node for
        /// deserialization to fill.
        /// </summary>
        protected OraLevelDepthKeyword() : base() { }
        /// <summary>
        /// Use this constructor when emitting without source text; the overload below also stores
        /// the parsed text with atom metadata.
        /// </summary>
        internal OraLevelDepthKeyword(LevelDepth kind, ref global::Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal OraLevelDepthKeyword(string text, LevelDepth kind, ref global::Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        public static implicit operator OraLevelDepthKeyword(LevelDepth kind)
        {
            return OraEmit.Instance.LevelDepthKeyword(kind);
        }

        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraLevelDepthKeyword>
        {
            protected override OraLevelDepthKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) { return new OraLevelDepthKeyword(); }
            /// <summary>
            /// Returns uniqueKey; each keyword class shown here declares a different value.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
