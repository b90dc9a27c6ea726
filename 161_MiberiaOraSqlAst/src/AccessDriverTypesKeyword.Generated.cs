/*
 * Represents an AccessDriverTypes value as an Oracle keyword node. Both internal constructors cast
 * the value to Keyword for the OraKeyword base; one takes emitter metadata and the other adds
 * source text and atom metadata. An implicit conversion hands the value to the OraEmit factory,
 * and an exported Serializer supplies blank instances.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Represents the <c>AccessDriverTypesKeyword</c>.
	/// </summary>
    public class OraAccessDriverTypesKeyword : OraKeyword, IUnfixedAtom
    {
        #region Constructors

        private OraAccessDriverTypesKeyword():base(){ }

        /// <summary>
        /// Used with emitter metadata when there is no source text; the AccessDriverTypes value is
        /// cast to Keyword for the base class.
        /// </summary>
        internal OraAccessDriverTypesKeyword(AccessDriverTypes kind, ref EmitMetadata md): base((Keyword)kind, ref md)    {}

        internal OraAccessDriverTypesKeyword(string text, AccessDriverTypes kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md){}

        #endregion

        #region Operators

            static OraAccessDriverTypesKeyword()
    {
      InitToken = OraLanguageServices.InitToken;
      nodeIndex = GetNodeIndex();
    }
		/// <summary>
		/// Converting a value calls OraEmit.Instance.AccessDriverTypesKeyword with a new Comments
		/// object, so the emitter rather than a constructor here builds the node.
		/// </summary>
		public static implicit operator OraAccessDriverTypesKeyword(AccessDriverTypes kind)
		{
            return OraEmit.Instance.AccessDriverTypesKeyword(kind, new Comments());
		}

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<OraAccessDriverTypesKeyword>
        {
            protected override OraAccessDriverTypesKeyword CreateObject(SerializerContext ctx)
            {
                return new OraAccessDriverTypesKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }

        #endregion

    #region Non-public members

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AccessDriverTypesKeyword; } }
        
        /// <summary>
        /// Returns the index computed once in the static constructor instead of recomputing it on
        /// each call.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
    

        private const long uniqueKey = 639276723781007390L;

        private static readonly Zenletia.Common.Nil InitToken;
        private static readonly int nodeIndex;
        #endregion
    }
}
