/*
 * Wraps a value of RSContinueExitHandlerKeywords as a keyword node on top of RSKeyword, which
 * keeps the number and looks up the text. Instances come from three paths: parsed source with its
 * text and metadata, RSEmit through the implicit conversion, or an empty object created by the
 * nested Serializer.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    public class RSContinueExitHandlerKeyword : RSKeyword, IUnfixedAtom
    {

        private static readonly Nil InitToken = RSLanguageServices.InitToken;
		
        protected RSContinueExitHandlerKeyword() { }
		
        /// <summary>
        /// A cast between enum types keeps the numeric value, so each member must equal the number
        /// of the Keyword whose word it stands for.
        /// </summary>
        internal RSContinueExitHandlerKeyword(string text, RSContinueExitHandlerKeywords kind, ref AtomMetadata md)
			:base(text, (Keyword)kind, ref md) { }
		
        internal RSContinueExitHandlerKeyword(RSContinueExitHandlerKeywords kind, 
        	ref Zenletia.Common.AST.EmitMetadata md) 
			: base ((Keyword)kind, ref md) { }
		
		public static implicit operator RSContinueExitHandlerKeyword(RSContinueExitHandlerKeywords kind)
        {
        	return RSEmit.Instance.ContinueExitHandlerKeyword(kind);
        }
		
		
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ContinueExitHandlerKeyword; } }
		
        
        #region NodeIndex
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion
        
        #region Serializer
        private const long uniqueKey = 639276723833042979L;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSContinueExitHandlerKeyword>, ISerializerDelegate
        {
            protected override RSContinueExitHandlerKeyword CreateObject(SerializerContext ctx)
            {
                // Returns a node whose inherited kind field stays 0 until SetKind assigns it.
                return new RSContinueExitHandlerKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion

    }
}
