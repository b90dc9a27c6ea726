/*
 * Wraps one EmptyErrorKeyword kind as a SQL keyword atom, handing the kind to the SqlKeyword base
 * as a Keyword. The two internal constructors cover emitted nodes with EmitMetadata and parsed
 * text with AtomMetadata. The implicit operator builds atoms through SqlEmit, and the nested
 * Serializer, exported for composition, recreates them.
 */
namespace Miberia.AnsiSql.AST
{
    public class SqlEmptyErrorKeyword : SqlKeyword, global::Zenletia.Common.AST.IUnfixedAtom
    { 
        private const long uniqueKey = 639276723486644569L;

        #region ctor
        /// <summary>
        /// Only CreateObject in the nested Serializer calls this constructor.
        /// </summary>
        protected SqlEmptyErrorKeyword() { }

        internal SqlEmptyErrorKeyword(EmptyErrorKeyword kind, ref global::Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal SqlEmptyErrorKeyword(string text, EmptyErrorKeyword kind, ref global::Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit Operator
        public static implicit operator SqlEmptyErrorKeyword(EmptyErrorKeyword kind)
        {
            // Each call hands SqlEmit its own new Comments object.
            return SqlEmit.Instance.EmptyErrorKeyword(kind , new global::Zenletia.Common.AST.Comments());
        }
        #endregion

        #region AstType
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.EmptyErrorKeyword; } }
        #endregion

        #region NodeIndex

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Cached per class at type initialization so NodeIndex does no further lookup.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion

        #region Serializer
        
        /// <summary>
        /// Exposed to composition as an ISerializerDelegate.
        /// </summary>
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : global::Zenletia.Common.AST.Atom.Serializer<SqlEmptyErrorKeyword>
        {
            
            protected override SqlEmptyErrorKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlEmptyErrorKeyword();
            }

            
            /// <summary>
            /// Matches no other serializer key in this document.
            /// </summary>
            public override long Key { get { return SqlEmptyErrorKeyword.uniqueKey; } }
        }
        #endregion

    }
}
