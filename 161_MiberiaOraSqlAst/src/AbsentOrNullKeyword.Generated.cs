/*
 * Wraps an AbsentNull value as an Oracle keyword node. Nodes come from the internal constructors,
 * which cast the value to the shared Keyword type, or from the implicit conversion through the
 * OraEmit factory. The MEF-exported serializer starts from a bare instance.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Represents the <c>AbsentOrNullKeyword</c>.
	/// </summary>
    public class OraAbsentOrNullKeyword : OraKeyword, IUnfixedAtom
    {
        #region Constructors

        private OraAbsentOrNullKeyword():base(){ }

        internal OraAbsentOrNullKeyword(AbsentNull kind, ref EmitMetadata md): base((Keyword)kind, ref md)    {}

        /// <summary>
        /// Unlike the metadata-only overload above, this one also keeps the source text the keyword
        /// was read from.
        /// </summary>
        internal OraAbsentOrNullKeyword(string text, AbsentNull kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md){}

        #endregion

        #region Operators

            /// <summary>
            /// Reads OraLanguageServices.InitToken first, so that class is initialized before
            /// nodeIndex is computed once and cached for NodeIndex.
            /// </summary>
            static OraAbsentOrNullKeyword()
    {
      InitToken = OraLanguageServices.InitToken;
      nodeIndex = GetNodeIndex();
    }
		/// <summary>
		/// Lets an AbsentNull value be used where this node is expected, and passes a freshly
		/// created Comments object to the emitter.
		/// </summary>
		public static implicit operator OraAbsentOrNullKeyword(AbsentNull kind)
		{
            return OraEmit.Instance.AbsentOrNullKeyword(kind, new Comments());
		}

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<OraAbsentOrNullKeyword>
        {
            protected override OraAbsentOrNullKeyword CreateObject(SerializerContext ctx)
            {
                return new OraAbsentOrNullKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }

        #endregion

    #region Non-public members

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AbsentOrNullKeyword; } }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
    

        private const long uniqueKey = 639276723781006740L;

        private static readonly Zenletia.Common.Nil InitToken;
        private static readonly int nodeIndex;
        #endregion
    }
}
