/*
 * Represents a FinalInstantiableKeyword value as a keyword atom in the SQL syntax tree. The
 * internal constructors widen the enum to Keyword and hand it to SqlKeyword. The implicit
 * conversion lets callers write a bare enum value and has the shared SqlEmit instance build the
 * node. The nested serializer is exported through MEF and recreates nodes through the
 * parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlFinalInstantiableKeyword : SqlKeyword
    {
        private const long uniqueKey = 639276723486645138L;

        #region Factory methods
        internal SqlFinalInstantiableKeyword(FinalInstantiableKeyword kind, ref EmitMetadata md) : base((Keyword)(kind), ref md)  { }
        internal SqlFinalInstantiableKeyword(string text, FinalInstantiableKeyword kind, ref AtomMetadata md) : base(text, (Keyword)(kind), ref md)  {}
    	protected SqlFinalInstantiableKeyword() : base() { }
        /// <summary>
        /// Passes default(Comments), so a node made by this conversion carries no comments.
        /// </summary>
        public static implicit operator SqlFinalInstantiableKeyword(FinalInstantiableKeyword kind)
        {
            return SqlEmit.Instance.FinalInstantiableKeyword(kind, default(Comments));
        }

        #endregion

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.FinalInstantiableKeyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        /// <summary>
        /// Computed once per class at type initialization, so every instance reports the same
        /// index.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlFinalInstantiableKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlFinalInstantiableKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlFinalInstantiableKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
