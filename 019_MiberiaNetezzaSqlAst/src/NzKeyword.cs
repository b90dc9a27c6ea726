/*
 * NzKeyword is a syntax tree atom for one Netezza keyword. It stores the keyword's kind as a small
 * integer and gets the keyword's text on demand from the NzKeywordExt table. Nodes are built from
 * a Keyword through the internal constructors or through the explicit cast, which asks NzEmit for
 * the node. Two keywords compare equal by kind alone. The nested Serializer is exported for
 * discovery and rebuilds an empty node under a fixed key.
 */
namespace Miberia.Netezza.Sql.Ast
{
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Miberia.AnsiSql.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary> Describes the category of the keyword words. </summary>
    /// <remarks>
    /// The keyword category does not belong to the syntax, but it is used for special context sensitive cases.
    /// </remarks>
    public class NzKeyword : SqlAtom
    {
        #region Constructors
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal NzKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        internal NzKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected NzKeyword()
        {
        }
        /// <summary>
        /// The cast does not construct the node itself; it returns whatever NzEmit.Instance.Keyword
        /// produces for this kind.
        /// </summary>
        public static explicit operator NzKeyword(Keyword keyword) => NzEmit.Instance.Keyword(keyword);
        #endregion
        
        #region IAST Implementation
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return NzConstants.Keyword; }
        }
        static readonly Nil InitToken = NzLanguageServices.InitToken;
        /// <summary>
        /// Each atom type takes one index from Atom.GetNodeIndex when its statics are initialised,
        /// and every NzKeyword reports that same index through NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion

        #region Kind Properties
        private const long uniqueKey = 639276723820779776L;

        /// <summary>
        /// The kind is kept as a ushort, so only values up to 65535 survive the cast in SetKind;
        /// the 874 keyword values fit.
        /// </summary>
        private ushort kind;
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public Keyword Kind { get { return (Keyword)kind; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int IntKind { get { return kind; } }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override string SetKind(int value, bool getText)
        {
            // The int is narrowed and stored first. The text lookup only runs when getText is true
            // and otherwise returns null. ToText indexes NzKeywordExt.Values directly, so a kind
            // outside 0 to 873 throws IndexOutOfRangeException.
            kind = (ushort)value;
            return getText ? NzKeywordExt.ToText((Keyword)kind) : null;
        }
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        public override bool SEquals(IAst other) => other is NzKeyword want && want.kind == kind;
        #endregion

        #region Serialization
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        class Serializer : Zenletia.Common.AST.Atom.Serializer<NzKeyword>
        {
            /// <summary>
            /// Creates the node with the protected parameterless constructor, so it starts with
            /// kind 0.
            /// </summary>
            protected override NzKeyword CreateObject(SerializerContext ctx) => new NzKeyword();
            /// <summary>
            /// The key identifies this node type in serialized data, so changing uniqueKey stops
            /// data written under the current key from matching this serializer.
            /// </summary>
            public override long Key => NzKeyword.uniqueKey;
        }
        #endregion
    }
}
