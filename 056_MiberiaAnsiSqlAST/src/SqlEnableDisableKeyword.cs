/*
 * Wraps one EnableDisable kind as a SQL keyword atom, casting the kind to Keyword for the
 * SqlKeyword base. EmitMetadata accompanies emitted nodes and AtomMetadata accompanies parsed
 * text. The implicit conversion builds atoms through the shared SqlEmit instance, and the nested
 * Serializer recreates them from serialized data.
 */
namespace Miberia.AnsiSql.AST
{
    public class SqlEnableDisableKeyword : SqlKeyword, global::Zenletia.Common.AST.IUnfixedAtom
    { 
        private const long uniqueKey = 639276723486644793L;

        #region ctor
        /// <summary>
        /// Private; within this document the nested Serializer is its only caller.
        /// </summary>
        private SqlEnableDisableKeyword() { }

        internal SqlEnableDisableKeyword(EnableDisable kind, ref global::Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }

        internal SqlEnableDisableKeyword(string text, EnableDisable kind, ref global::Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        #endregion

        #region Implicit Operator
        
        public static implicit operator SqlEnableDisableKeyword(EnableDisable kind)
        {
            // Supplies a new Comments object for every converted kind.
            return SqlEmit.Instance.EnableDisableKeyword(
                kind,
                new global::Zenletia.Common.AST.Comments()
            );
        }
        #endregion

        #region AstType
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.EnableDisableKeyword; } }
        #endregion

        #region NodeIndex

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Evaluated once for the class when the type initializes and kept for NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion

        #region Serializer
        
        /// <summary>
        /// The export lets composition discover this serializer as an ISerializerDelegate.
        /// </summary>
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : global::Zenletia.Common.AST.Atom.Serializer<SqlEnableDisableKeyword>
        {
            
            protected override SqlEnableDisableKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlEnableDisableKeyword();
            }

            
            /// <summary>
            /// This value is distinct from the keys of all other serializers in this document.
            /// </summary>
            public override long Key { get { return SqlEnableDisableKeyword.uniqueKey; } }
        }
        #endregion

    }
}
