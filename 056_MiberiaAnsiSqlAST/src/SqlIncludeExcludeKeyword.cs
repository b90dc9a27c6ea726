/*
 * Turns IncludeExclude values into keyword atoms. The internal constructors cast the value to
 * Keyword for SqlKeyword, and the implicit conversion goes through
 * SqlEmit.Instance.IncludeExcludeKeyword with empty comments. A MEF-exported nested serializer
 * rebuilds nodes from the parameterless constructor and identifies itself by uniqueKey.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlIncludeExcludeKeyword : SqlKeyword
    {
        private const long uniqueKey = 639276723486645694L;

        #region Factory methods
    	protected SqlIncludeExcludeKeyword() : base() { }
        internal SqlIncludeExcludeKeyword(IncludeExclude kind, ref EmitMetadata md) : base((Keyword)(kind), ref md)  { }
        internal SqlIncludeExcludeKeyword(string text, IncludeExclude kind, ref AtomMetadata md) : base(text, (Keyword)(kind), ref md)  {}
        /// <summary>
        /// Implicit, so an IncludeExclude value can be assigned or passed directly wherever a
        /// SqlIncludeExcludeKeyword is expected.
        /// </summary>
        public static implicit operator SqlIncludeExcludeKeyword(IncludeExclude kind)
        {
            return SqlEmit.Instance.IncludeExcludeKeyword(kind, default(Comments));
        }

        #endregion

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.IncludeExcludeKeyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Static readonly, so Atom.GetNodeIndex runs once for this class, and NodeIndex returns
        /// that same number for all its instances.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlIncludeExcludeKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlIncludeExcludeKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlIncludeExcludeKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
