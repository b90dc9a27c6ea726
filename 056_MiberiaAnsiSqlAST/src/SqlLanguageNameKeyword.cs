/*
 * Wraps a LanguageName value as a keyword atom. The internal constructors widen it to Keyword
 * before SqlKeyword stores it. The implicit conversion lets an enum value stand in for a node by
 * asking SqlEmit.Instance.LanguageNameKeyword to build one. The nested serializer, exported
 * through MEF under ISerializerDelegate, recreates instances with the protected parameterless
 * constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlLanguageNameKeyword : SqlKeyword
    {
        private const long uniqueKey = 639276723486646263L;

        #region Factory methods
    	protected SqlLanguageNameKeyword() : base() { }
        /// <summary>
        /// Takes EmitMetadata and no text; the overload below takes the source text with
        /// AtomMetadata.
        /// </summary>
        internal SqlLanguageNameKeyword(LanguageName kind, ref EmitMetadata md) : base((Keyword)(kind), ref md)  { }
        internal SqlLanguageNameKeyword(string text, LanguageName kind, ref AtomMetadata md) : base(text, (Keyword)(kind), ref md)  {}
        public static implicit operator SqlLanguageNameKeyword(LanguageName kind)
        {
            return SqlEmit.Instance.LanguageNameKeyword(kind, default(Comments));
        }

        #endregion

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.LanguageNameKeyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Set once per class, when the type is initialized.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlLanguageNameKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlLanguageNameKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // ctx is unused.
                return new SqlLanguageNameKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
