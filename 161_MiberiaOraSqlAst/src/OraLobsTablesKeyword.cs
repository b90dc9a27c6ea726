/*
 * Defines the keyword node whose kind is a LobsTables value. Nodes come from OraEmit, either
 * called directly or through the implicit conversion. The MEF-exported nested Serializer restores
 * a node by creating it empty and reporting uniqueKey as its Key.
 */
namespace Miberia.Ora.Sql.Ast
{
    public class OraLobsTablesKeyword : OraKeyword
    {
        /// <summary>
        /// Computed once at type initialization and returned through NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.LobsTablesKeyword; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private const long uniqueKey = 639276723781019387L;
        /// <summary>
        /// Protected, so subclasses and the nested Serializer can create an empty instance for
        /// deserialization.
        /// </summary>
        protected OraLobsTablesKeyword() : base() { }
        internal OraLobsTablesKeyword(LobsTables kind, ref global::Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        /// <summary>
        /// Stores the source text with atom metadata; the overload above uses emit metadata and no
        /// text.
        /// </summary>
        internal OraLobsTablesKeyword(string text, LobsTables kind, ref global::Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Routes the conversion through OraEmit.Instance instead of calling a constructor here.
        /// </summary>
        public static implicit operator OraLobsTablesKeyword(LobsTables kind)
        {
            return OraEmit.Instance.LobsTablesKeyword(kind);
        }

        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<OraLobsTablesKeyword>
        {
            protected override OraLobsTablesKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx) { return new OraLobsTablesKeyword(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
