namespace Miberia.Ora.Sql.Ast
{
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common;
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using Miberia.AnsiSql.AST;

    public partial class  OraKeyword : SqlAtom
    {
        

        #region Ctor
        /// <summary>
        /// Field initializers run before the static constructor body, so this is read before the
        /// node index is assigned.
        /// </summary>
        static readonly Nil InitToken = OraLanguageServices.InitToken;


        /// <summary>Default constructor. For internal use of serialization services.</summary>
        protected OraKeyword() 
        {
        }

        /// <summary>
        /// The kind is widened to int for the base. It is narrowed back to ushort when stored
        /// through SetKind.
        /// </summary>
        internal OraKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md)
        {
        }

        internal OraKeyword(string text, Keyword kind, ref AtomMetadata md) : base(text, (int)kind, ref md)
        {
        }

        #endregion

        #region Explicit cast operators
        /// <summary>Explicit cast from keyword to keyword node.</summary>
        public static explicit operator OraKeyword (Keyword keyword)
        {
            // This cast is explicit, while the group node types convert implicitly from their
            // narrower enums.
            return OraEmit.Instance.Keyword(keyword);
        }

        #endregion

        #region Accessors
        /// <summary>Kind accessor.</summary>
        [ExcludeFromCodeCoverage]
        public Keyword Kind {get {return (Keyword)this.kind; }}
        #endregion

        #region Implementations
        /// <summary>
        /// This is a separate static from the ones in the derived types, so each type has its own
        /// index.
        /// </summary>
        static readonly int nodeIndex;

        /// <summary>
        /// This field hides the base kind. Kind, IntKind, SetKind and SEquals all read this copy.
        /// </summary>
        new ushort kind;

        /// <summary>Node type accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get {return OraConstants.Keyword;} }
        /// <summary>Node index accessor.</summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get {return nodeIndex; } }
        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText) {
            // The cast is unchecked, so values outside 0..65535 wrap; 65536 would be stored as 0.
            kind = (ushort)value;
            if (getText) {
                // The text is derived only when asked for. Otherwise null is returned.
                return OraKeywordExt.ToText((Keyword)kind);
            }
            return null;
        }

        /// <summary>
        /// Gets a boolean that indicates whether some other object is "structurally equal to" this one.
        /// </summary>
        /// <param name="other">The other node to match to this one.</param>
        /// <returns>True if the specified object is structurally equal to this one; otherwise, false.</returns>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other) {
            // The 'as' check accepts derived keyword nodes too, so an OraIsAsKeyword and a plain
            // OraKeyword holding the same kind are equal.
            var o = other as OraKeyword;
            // Only the kind is compared. Text and metadata are ignored, and null or a non-keyword
            // node gives false.
            return o != null && o.kind == kind;
        }

        /// <summary>
        /// This Serializer is private to OraKeyword. MEF still finds it through the export.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        class Serializer : Zenletia.Common.AST.Atom.Serializer<OraKeyword>
        {
            protected override OraKeyword CreateObject (SerializerContext ctx) {
                return new OraKeyword();
            }

            public override long Key {

                get { return uniqueKey; }
            }
        }

        /// <summary>
        /// Stored plain keyword nodes are matched by this key. It must stay fixed and distinct from
        /// the keys of the group node types.
        /// </summary>
        const long uniqueKey = 639276723781018612;

        static OraKeyword()
        {
            // Assigned once per type, and shared by every plain OraKeyword instance.
            nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        }

        #endregion
    }
}
