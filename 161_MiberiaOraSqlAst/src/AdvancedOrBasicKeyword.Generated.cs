/*
 * Holds an AdvancedOrBasic value as an Oracle keyword node. Its constructors cast the value to
 * Keyword and hand it to OraKeyword, with or without source text. The implicit conversion routes
 * through OraEmit.Instance, and the serializer, discovered through MEF, starts from a blank
 * instance.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Represents the <c>AdvancedOrBasicKeyword</c>.
	/// </summary>
    public class OraAdvancedOrBasicKeyword : OraKeyword, IUnfixedAtom
    {
        #region Constructors

        /// <summary>
        /// Protected, unlike the private one in the first three keyword types, so derived classes
        /// can also create blank instances; the Serializer uses it in CreateObject.
        /// </summary>
        protected OraAdvancedOrBasicKeyword():base(){ }

        internal OraAdvancedOrBasicKeyword(AdvancedOrBasic kind, ref EmitMetadata md): base((Keyword)kind, ref md)    {}

        internal OraAdvancedOrBasicKeyword(string text, AdvancedOrBasic kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md){}

        #endregion

        #region Operators

            /// <summary>
            /// Reads OraLanguageServices.InitToken before calling GetNodeIndex, so that class is
            /// initialized first; the result is stored once for NodeIndex.
            /// </summary>
            static OraAdvancedOrBasicKeyword()
    {
      InitToken = OraLanguageServices.InitToken;
      nodeIndex = GetNodeIndex();
    }
		public static implicit operator OraAdvancedOrBasicKeyword(AdvancedOrBasic kind)
		{
            return OraEmit.Instance.AdvancedOrBasicKeyword(kind, new Comments());
		}

        #endregion

        #region Serialization

        /// <summary>
        /// Exported under ISerializerDelegate so MEF can find it; Key ties serialized data to this
        /// type.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<OraAdvancedOrBasicKeyword>
        {
            protected override OraAdvancedOrBasicKeyword CreateObject(SerializerContext ctx)
            {
                return new OraAdvancedOrBasicKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }

        #endregion

    #region Non-public members

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AdvancedOrBasicKeyword; } }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
    

        private const long uniqueKey = 639276723781007550L;

        private static readonly Zenletia.Common.Nil InitToken;
        private static readonly int nodeIndex;
        #endregion
    }
}
