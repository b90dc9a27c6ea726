/*
 * Turns an AccessCreationModification value into an Oracle keyword node. The value is cast to
 * Keyword and stored by the OraKeyword base, either with emitter metadata alone or with source
 * text and atom metadata. The implicit conversion goes through OraEmit.Instance, and the exported
 * Serializer creates blank instances.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Miberia.AnsiSql.AST;

namespace Miberia.Ora.Sql.Ast
{
	/// <summary>
	/// Represents the <c>AccessCreationModificationKeyword</c>.
	/// </summary>
    public class OraAccessCreationModificationKeyword : OraKeyword, IUnfixedAtom
    {
        #region Constructors

        /// <summary>
        /// Private, so blank instances come only from code inside this class, such as the nested
        /// Serializer's CreateObject.
        /// </summary>
        private OraAccessCreationModificationKeyword():base(){ }

        internal OraAccessCreationModificationKeyword(AccessCreationModification kind, ref EmitMetadata md): base((Keyword)kind, ref md)    {}

        internal OraAccessCreationModificationKeyword(string text, AccessCreationModification kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md){}

        #endregion

        #region Operators

            /// <summary>
            /// Runs once per type: it reads OraLanguageServices.InitToken so that class is set up,
            /// then caches the node index that NodeIndex returns.
            /// </summary>
            static OraAccessCreationModificationKeyword()
    {
      InitToken = OraLanguageServices.InitToken;
      nodeIndex = GetNodeIndex();
    }
		public static implicit operator OraAccessCreationModificationKeyword(AccessCreationModification kind)
		{
            return OraEmit.Instance.AccessCreationModificationKeyword(kind, new Comments());
		}

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<OraAccessCreationModificationKeyword>
        {
            protected override OraAccessCreationModificationKeyword CreateObject(SerializerContext ctx)
            {
                return new OraAccessCreationModificationKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }

        #endregion

    #region Non-public members

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return OraConstants.AccessCreationModificationKeyword; } }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
    

        /// <summary>
        /// The nested Serializer reports this value as its Key for this node type.
        /// </summary>
        private const long uniqueKey = 639276723781007220L;

        private static readonly Zenletia.Common.Nil InitToken;
        private static readonly int nodeIndex;
        #endregion
    }
}
