/*
 * Keyword atom for LongAlias values. Construction casts the LongAlias to Keyword and passes it to
 * SqlKeyword, while the implicit operator asks SqlEmit.Instance.LongAliasKeyword for a node
 * without comments. The nested serializer is exported for MEF and creates blank nodes through the
 * protected parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlLongAliasKeyword : SqlKeyword
    {
        private const long uniqueKey = 639276723486646498L;

        #region Factory methods
    	protected SqlLongAliasKeyword() : base() { }
        /// <summary>
        /// The cast keeps the numeric value, so the stored kind equals the LongAlias number.
        /// </summary>
        internal SqlLongAliasKeyword(LongAlias kind, ref EmitMetadata md) : base((Keyword)(kind), ref md)  { }
        internal SqlLongAliasKeyword(string text, LongAlias kind, ref AtomMetadata md) : base(text, (Keyword)(kind), ref md)  {}
        public static implicit operator SqlLongAliasKeyword(LongAlias kind)
        {
            return SqlEmit.Instance.LongAliasKeyword(kind, default(Comments));
        }

        #endregion

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.LongAliasKeyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Each class has its own field, so Atom.GetNodeIndex is called once for this class.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlLongAliasKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlLongAliasKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // ctx is not read, and no kind is assigned here.
                return new SqlLongAliasKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
