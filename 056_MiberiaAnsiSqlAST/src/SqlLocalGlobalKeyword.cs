/*
 * Represents LocalGlobalKeyword values as keyword nodes. It casts the value to Keyword for
 * SqlKeyword and builds nodes for implicit conversion through SqlEmit.Instance with default
 * comments. It reports SqlConstants.LocalGlobalKeyword as its AstType and relies on a MEF-exported
 * nested serializer that returns empty nodes keyed by uniqueKey.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlLocalGlobalKeyword : SqlKeyword
    {
        private const long uniqueKey = 639276723486646382L;

        #region Factory methods
    	protected SqlLocalGlobalKeyword() : base() { }
        internal SqlLocalGlobalKeyword(LocalGlobalKeyword kind, ref EmitMetadata md) : base((Keyword)(kind), ref md)  { }
        internal SqlLocalGlobalKeyword(string text, LocalGlobalKeyword kind, ref AtomMetadata md) : base(text, (Keyword)(kind), ref md)  {}
        /// <summary>
        /// The argument is an enum value, so no null case arises; any LocalGlobalKeyword, including
        /// an undefined one, is passed straight to the emitter.
        /// </summary>
        public static implicit operator SqlLocalGlobalKeyword(LocalGlobalKeyword kind)
        {
            return SqlEmit.Instance.LocalGlobalKeyword(kind, default(Comments));
        }

        #endregion

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.LocalGlobalKeyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Static readonly and initialized once, so NodeIndex is the same for all instances of this
        /// class.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlLocalGlobalKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlLocalGlobalKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlLocalGlobalKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
