/*
 * Keyword node whose values come from the RSDistSyleOptionKeywords enum. RSKeyword underneath
 * keeps the number as a 16-bit field and supplies text and equality. Nodes come from the implicit
 * operator via RSEmit or from the internal constructors, and the nested Serializer creates them
 * empty.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    public class RSDistStyleOptionKeyword : RSKeyword, IUnfixedAtom
    {

        private static readonly Nil InitToken = RSLanguageServices.InitToken;
		
        protected RSDistStyleOptionKeyword() { }
		
        /// <summary>
        /// Passes text to the base unchanged instead of looking it up, so the stored spelling is
        /// not checked against the RSKeywordExt.Values entry for kind.
        /// </summary>
        internal RSDistStyleOptionKeyword(string text, RSDistSyleOptionKeywords kind, ref AtomMetadata md)
			:base(text, (Keyword)kind, ref md) { }
		
        internal RSDistStyleOptionKeyword(RSDistSyleOptionKeywords kind, 
        	ref Zenletia.Common.AST.EmitMetadata md) 
			: base ((Keyword)kind, ref md) { }
		
		public static implicit operator RSDistStyleOptionKeyword(RSDistSyleOptionKeywords kind)
        {
        	return RSEmit.Instance.DistStyleOptionKeyword(kind);
        }
		
		
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.DistStyleOptionKeyword; } }
		
        
        #region NodeIndex
        /// <summary>
        /// Obtained once when the class is initialized and shared by every instance of this class.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion
        
        #region Serializer
        private const long uniqueKey = 639276723833043434L;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSDistStyleOptionKeyword>, ISerializerDelegate
        {
            protected override RSDistStyleOptionKeyword CreateObject(SerializerContext ctx)
            {
                return new RSDistStyleOptionKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion

    }
}
