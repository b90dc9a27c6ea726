/*
 * Keyword node for RSLinesOrFieldsKeywords values, built on RSKeyword like its siblings. Unlike
 * most of them it declares no InitToken field and makes its parameterless constructor private, so
 * only code in this class, such as the nested Serializer, can create empty nodes.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    public class RSLinesOrFieldsKeyword : RSKeyword, IUnfixedAtom
    {

		
        private RSLinesOrFieldsKeyword() { }
		
        /// <summary>
        /// Text comes from RSKeywordExt.ToText on the number, while the other constructor keeps the
        /// caller's text instead.
        /// </summary>
        internal RSLinesOrFieldsKeyword(RSLinesOrFieldsKeywords kind, 
        	ref Zenletia.Common.AST.EmitMetadata md) 
			: base ((Keyword)kind, ref md) { }
		
        internal RSLinesOrFieldsKeyword(string text, RSLinesOrFieldsKeywords kind, ref AtomMetadata md)
			:base(text, (Keyword)kind, ref md) { }
		
		public static implicit operator RSLinesOrFieldsKeyword(RSLinesOrFieldsKeywords kind)
        {
        	return RSEmit.Instance.LinesOrFieldsKeyword(kind);
        }
		
		
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.LinesOrFieldsKeyword; } }
		
        
        #region NodeIndex
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion
        
        #region Serializer
        /// <summary>
        /// A distinct constant per class, which the nested Serializer returns as Key.
        /// </summary>
        private const long uniqueKey = 639276723833044349L;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSLinesOrFieldsKeyword>, ISerializerDelegate
        {
            protected override RSLinesOrFieldsKeyword CreateObject(SerializerContext ctx)
            {
                return new RSLinesOrFieldsKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion

    }
}
