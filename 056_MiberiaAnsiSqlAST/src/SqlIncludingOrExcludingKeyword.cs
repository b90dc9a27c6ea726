/*
 * Holds an IncludingExcluding value as a keyword atom in the syntax tree. Both internal
 * constructors cast the value to Keyword and pass it to SqlKeyword, together with either emit or
 * atom metadata; the text overload also carries the source text. The implicit conversion builds
 * nodes through SqlEmit.Instance, and the nested serializer creates blank nodes for
 * deserialization.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlIncludingOrExcludingKeyword : SqlKeyword
    {
        private const long uniqueKey = 639276723486645804L;

        #region Factory methods
    	protected SqlIncludingOrExcludingKeyword() : base() { }
        internal SqlIncludingOrExcludingKeyword(IncludingExcluding kind, ref EmitMetadata md) : base((Keyword)(kind), ref md)  { }
        internal SqlIncludingOrExcludingKeyword(string text, IncludingExcluding kind, ref AtomMetadata md) : base(text, (Keyword)(kind), ref md)  {}
        /// <summary>
        /// Delegates to the shared emitter instead of calling a constructor, and passes
        /// default(Comments) so no comments are attached.
        /// </summary>
        public static implicit operator SqlIncludingOrExcludingKeyword(IncludingExcluding kind)
        {
            return SqlEmit.Instance.IncludingOrExcludingKeyword(kind, default(Comments));
        }

        #endregion

    	/// <summary> AstType </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return SqlConstants.IncludingOrExcludingKeyword; } }

        /// <summary> NodeIndex </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();


        /// <summary> Basic serializer </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlIncludingOrExcludingKeyword>
        {
            /// <summary> Create object </summary>
            protected override SqlIncludingOrExcludingKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                // The context argument is not read, and the kind is left at its default.
                return new SqlIncludingOrExcludingKeyword();
            }
            /// <summary> Object key </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
