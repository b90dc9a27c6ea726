/*
 * Keyword node for RSForPrivilegeKeywords values on top of RSKeyword. Parsed nodes keep their
 * source text through the AtomMetadata constructor, generated ones get their text from
 * RSKeywordExt.Values through the EmitMetadata constructor, and the nested Serializer makes empty
 * nodes.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    public class RSForPrivilegeKeyword : RSKeyword, IUnfixedAtom
    {

        private static readonly Nil InitToken = RSLanguageServices.InitToken;
		
        protected RSForPrivilegeKeyword() { }
		
        /// <summary>
        /// The enum number is cast to Keyword unchanged, so RSForPrivilegeKeywords members must
        /// share numbers with the matching Keyword members for the looked-up text to be right.
        /// </summary>
        internal RSForPrivilegeKeyword(RSForPrivilegeKeywords kind, 
        	ref Zenletia.Common.AST.EmitMetadata md) 
			: base ((Keyword)kind, ref md) { }
		
        internal RSForPrivilegeKeyword(string text, RSForPrivilegeKeywords kind, ref AtomMetadata md)
			:base(text, (Keyword)kind, ref md) { }
		
		public static implicit operator RSForPrivilegeKeyword(RSForPrivilegeKeywords kind)
        {
        	return RSEmit.Instance.ForPrivilegeKeyword(kind);
        }
		
		
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ForPrivilegeKeyword; } }
		
        
        #region NodeIndex
        /// <summary>
        /// Static fields belong to each class, so every keyword class keeps its own value here,
        /// separate from RSKeyword's.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion
        
        #region Serializer
        private const long uniqueKey = 639276723833043898L;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSForPrivilegeKeyword>, ISerializerDelegate
        {
            protected override RSForPrivilegeKeyword CreateObject(SerializerContext ctx)
            {
                return new RSForPrivilegeKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion

    }
}
