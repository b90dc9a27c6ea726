/*
 * Wraps one date-time keyword kind as a SQL keyword atom, casting the kind to Keyword for the
 * SqlKeyword base. One internal constructor serves parsed source text with AtomMetadata and the
 * other serves emitted nodes with EmitMetadata. The implicit conversion lets a bare kind stand
 * where the atom is expected, and the nested Serializer recreates instances from serialized data.
 */
namespace Miberia.AnsiSql.AST
{
    public class SqlDateTimeKeyword : SqlKeyword, global::Zenletia.Common.AST.IUnfixedAtom
    { 
        private const long uniqueKey = 639276723486644006L;

        #region ctor
        /// <summary>
        /// Called only by CreateObject in the nested Serializer below.
        /// </summary>
        protected SqlDateTimeKeyword() { }

        internal SqlDateTimeKeyword(string text, DatetimeKeyword kind, ref global::Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md)
        {
        }

        internal SqlDateTimeKeyword(DatetimeKeyword kind, ref global::Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md)
        {
        }
        #endregion

        #region Implicit Operator

        public static implicit operator SqlDateTimeKeyword(DatetimeKeyword kind)
        {
            // Builds the atom through the shared SqlEmit instance, passing a new Comments object
            // on every conversion.
            return SqlEmit.Instance.DateTimeKeyword(
                kind,
                new global::Zenletia.Common.AST.Comments()
            );
        }
        #endregion

        #region AstType
        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.DateTimeKeyword; } }
        #endregion

        #region NodeIndex

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Computed once per class when the type initializes. NodeIndex returns this cached value
        /// without calling GetNodeIndex again.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion

        #region Serializer
        
        [global::System.ComponentModel.Composition.Export(typeof(global::Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : global::Zenletia.Common.AST.Atom.Serializer<SqlDateTimeKeyword>
        {
            
            protected override SqlDateTimeKeyword CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlDateTimeKeyword();
            }

            
            /// <summary>
            /// Returns uniqueKey. Every serializer in this document reports a different constant.
            /// </summary>
            public override long Key { get { return SqlDateTimeKeyword.uniqueKey; } }
        }
        #endregion

    }
}
