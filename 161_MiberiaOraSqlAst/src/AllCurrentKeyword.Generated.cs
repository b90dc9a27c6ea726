/*
 * Wraps an AllCurrent value as an Oracle keyword node. Constructors cast the value to Keyword for
 * the OraKeyword base, with emitter metadata or with source text and atom metadata. Implicit
 * conversion goes through OraEmit.Instance, and the MEF-exported Serializer rebuilds nodes from a
 * blank instance.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Represents the <c>AllCurrentKeyword</c>.
	/// </summary>
    public class OraAllCurrentKeyword : OraKeyword, IUnfixedAtom
    {
        #region Constructors

        /// <summary>
        /// Protected, so both derived classes and the nested Serializer can create a blank
        /// instance.
        /// </summary>
        protected OraAllCurrentKeyword():base(){ }

        internal OraAllCurrentKeyword(AllCurrent kind, ref EmitMetadata md): base((Keyword)kind, ref md)    {}

        internal OraAllCurrentKeyword(string text, AllCurrent kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md){}

        #endregion

        #region Operators

            /// <summary>
            /// Reads OraLanguageServices.InitToken so that class is initialized, then computes
            /// nodeIndex once for NodeIndex to return.
            /// </summary>
            static OraAllCurrentKeyword()
    {
      InitToken = OraLanguageServices.InitToken;
      nodeIndex = GetNodeIndex();
    }
		/// <summary>
		/// Hands the AllCurrent value and a new Comments object to OraEmit.Instance, which builds
		/// the node.
		/// </summary>
		public static implicit operator OraAllCurrentKeyword(AllCurrent kind)
		{
            return OraEmit.Instance.AllCurrentKeyword(kind, new Comments());
		}

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<OraAllCurrentKeyword>
        {
            protected override OraAllCurrentKeyword CreateObject(SerializerContext ctx)
            {
                return new OraAllCurrentKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }

        #endregion

    #region Non-public members

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AllCurrentKeyword; } }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
    

        private const long uniqueKey = 639276723781007844L;

        private static readonly Zenletia.Common.Nil InitToken;
        private static readonly int nodeIndex;
        #endregion
    }
}
