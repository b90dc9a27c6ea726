/*
 * Wraps one DeletePreserve kind as a SQL keyword atom, passing the kind to the SqlKeyword base as
 * a Keyword. Parsed text arrives with AtomMetadata and emitted nodes with EmitMetadata. The
 * implicit operator produces atoms through SqlEmit, and the nested Serializer recreates them from
 * serialized data.
 */
namespace Miberia.AnsiSql.AST
{
    public class SqlDeletePreserveKeyword : SqlKeyword, global::Zenletia.Common.AST.IUnfixedAtom
    { 
        private const long uniqueKey = 639276723486644345L;

        #region ctor
        /// <summary>
        /// Private, so only code inside the class, here the nested Serializer, can create an
        /// instance through it.
        /// </summary>
        private SqlDeletePreserveKeyword() { }

        internal SqlDeletePreserveKeyword(DeletePreserve kind, ref global::Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal SqlDeletePreserveKeyword(string text, DeletePreserve kind, ref global::Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit Operator

        public static implicit operator SqlDeletePreserveKeyword(DeletePreserve kind)
        {
            // Every conversion supplies a new Comments object to the emit call.
            return SqlEmit.Instance.DeletePreserveKeyword(
                kind,
                new global::Zenletia.Common.AST.Comments()
            );
        }
        #endregion

        #region AstType
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.DeletePreserveKeyword; } }
        #endregion

        #region NodeIndex

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Filled once per class at type initialization and returned as is by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion

        #region Serializer
        
        /// <summary>
        /// Composition picks up this serializer through its ISerializerDelegate export.
        /// </summary>
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : global::Zenletia.Common.AST.Atom.Serializer<SqlDeletePreserveKeyword>
        {
            
            protected override SqlDeletePreserveKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlDeletePreserveKeyword();
            }

            
            /// <summary>
            /// This constant is not repeated by any other serializer key in this document.
            /// </summary>
            public override long Key { get { return SqlDeletePreserveKeyword.uniqueKey; } }
        }
        #endregion

    }
}
