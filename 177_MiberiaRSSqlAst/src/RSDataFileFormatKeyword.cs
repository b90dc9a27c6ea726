/*
 * Gives values of RSDataFileFormatKeywords their own node type derived from RSKeyword, which holds
 * the number and supplies text and equality. Parsed input keeps its source text, while emitted
 * nodes take their text from RSKeywordExt.Values by number.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    public class RSDataFileFormatKeyword : RSKeyword, IUnfixedAtom
    {

        private static readonly Nil InitToken = RSLanguageServices.InitToken;
		
        protected RSDataFileFormatKeyword() { }
		
        internal RSDataFileFormatKeyword(string text, RSDataFileFormatKeywords kind, ref AtomMetadata md)
			:base(text, (Keyword)kind, ref md) { }
		
        /// <summary>
        /// Used for generated nodes: the base constructor looks up the text for the number, so a
        /// number outside the table throws IndexOutOfRangeException.
        /// </summary>
        internal RSDataFileFormatKeyword(RSDataFileFormatKeywords kind, 
        	ref Zenletia.Common.AST.EmitMetadata md) 
			: base ((Keyword)kind, ref md) { }
		
		public static implicit operator RSDataFileFormatKeyword(RSDataFileFormatKeywords kind)
        {
        	return RSEmit.Instance.DataFileFormatKeyword(kind);
        }
		
		
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.DataFileFormatKeyword; } }
		
        
        #region NodeIndex
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion
        
        #region Serializer
        /// <summary>
        /// Each keyword class here has its own distinct constant, and the nested serializer reports
        /// it as its Key.
        /// </summary>
        private const long uniqueKey = 639276723833043144L;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSDataFileFormatKeyword>, ISerializerDelegate
        {
            protected override RSDataFileFormatKeyword CreateObject(SerializerContext ctx)
            {
                return new RSDataFileFormatKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion

    }
}
