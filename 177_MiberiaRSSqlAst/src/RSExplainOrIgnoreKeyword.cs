/*
 * Keyword node type for RSExplainOrIgnoreKeywords values. Storage, text lookup and equality are
 * inherited from RSKeyword, and this class adds its own AstType, node index and serializer key.
 * The implicit operator hands node creation to RSEmit, while the constructors stay internal to the
 * assembly.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    /// <summary>
    /// Equality inherited from RSKeyword looks at the number alone, so this node equals a plain
    /// RSKeyword or any other keyword subclass with the same number.
    /// </summary>
    public class RSExplainOrIgnoreKeyword : RSKeyword, IUnfixedAtom
    {

        private static readonly Nil InitToken = RSLanguageServices.InitToken;
		
        protected RSExplainOrIgnoreKeyword() { }
		
        internal RSExplainOrIgnoreKeyword(string text, RSExplainOrIgnoreKeywords kind, ref AtomMetadata md)
			:base(text, (Keyword)kind, ref md) { }
		
        internal RSExplainOrIgnoreKeyword(RSExplainOrIgnoreKeywords kind, 
        	ref Zenletia.Common.AST.EmitMetadata md) 
			: base ((Keyword)kind, ref md) { }
		
		public static implicit operator RSExplainOrIgnoreKeyword(RSExplainOrIgnoreKeywords kind)
        {
        	return RSEmit.Instance.ExplainOrIgnoreKeyword(kind);
        }
		
		
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ExplainOrIgnoreKeyword; } }
		
        
        #region NodeIndex
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion
        
        #region Serializer
        /// <summary>
        /// This constant differs from those of the other keyword classes shown, and the Serializer
        /// reports it as its Key.
        /// </summary>
        private const long uniqueKey = 639276723833043737L;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSExplainOrIgnoreKeyword>, ISerializerDelegate
        {
            protected override RSExplainOrIgnoreKeyword CreateObject(SerializerContext ctx)
            {
                return new RSExplainOrIgnoreKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion

    }
}
