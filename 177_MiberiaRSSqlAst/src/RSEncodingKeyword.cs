/*
 * Keyword node for values of RSEncodingKeywords, reusing RSKeyword for the stored number, its text
 * lookup and equality. The class adds only its own AstType constant, a per-class node index, an
 * enum conversion and a serializer delegate exported as ISerializerDelegate.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    public class RSEncodingKeyword : RSKeyword, IUnfixedAtom
    {

        private static readonly Nil InitToken = RSLanguageServices.InitToken;
		
        protected RSEncodingKeyword() { }
		
        internal RSEncodingKeyword(string text, RSEncodingKeywords kind, ref AtomMetadata md)
			:base(text, (Keyword)kind, ref md) { }
		
        /// <summary>
        /// RSKeyword derives the text from the number through RSKeywordExt.ToText.
        /// </summary>
        internal RSEncodingKeyword(RSEncodingKeywords kind, 
        	ref Zenletia.Common.AST.EmitMetadata md) 
			: base ((Keyword)kind, ref md) { }
		
		/// <summary>
		/// Implicit, so assigning an RSEncodingKeywords value to this type calls
		/// RSEmit.Instance.EncodingKeyword each time.
		/// </summary>
		public static implicit operator RSEncodingKeyword(RSEncodingKeywords kind)
        {
        	return RSEmit.Instance.EncodingKeyword(kind);
        }
		
		
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.EncodingKeyword; } }
		
        
        #region NodeIndex
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion
        
        #region Serializer
        private const long uniqueKey = 639276723833043583L;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSEncodingKeyword>, ISerializerDelegate
        {
            /// <summary>
            /// Creates an empty node through the protected constructor, and its kind is 0 until
            /// SetKind runs.
            /// </summary>
            protected override RSEncodingKeyword CreateObject(SerializerContext ctx)
            {
                return new RSEncodingKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion

    }
}
