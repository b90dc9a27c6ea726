/*
 * Keyword node for values of RSFunctionOrFunctions, an enum whose name lacks the Keywords suffix
 * the sibling enums carry. RSKeyword below it holds the number, finds the text and decides
 * equality, and this class adds its type constant, node index, enum conversion and serializer.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    public class RSFunctionOrFunctionsKeyword : RSKeyword, IUnfixedAtom
    {

        private static readonly Nil InitToken = RSLanguageServices.InitToken;
		
        protected RSFunctionOrFunctionsKeyword() { }
		
        internal RSFunctionOrFunctionsKeyword(string text, RSFunctionOrFunctions kind, ref AtomMetadata md)
			:base(text, (Keyword)kind, ref md) { }
		
        internal RSFunctionOrFunctionsKeyword(RSFunctionOrFunctions kind, 
        	ref Zenletia.Common.AST.EmitMetadata md) 
			: base ((Keyword)kind, ref md) { }
		
		/// <summary>
		/// Each conversion goes through RSEmit.Instance.FunctionOrFunctionsKeyword, so it depends
		/// on that singleton.
		/// </summary>
		public static implicit operator RSFunctionOrFunctionsKeyword(RSFunctionOrFunctions kind)
        {
        	return RSEmit.Instance.FunctionOrFunctionsKeyword(kind);
        }
		
		
        /// <summary>
        /// Reports RSConstants.FunctionOrFunctionsKeyword instead of the base RSConstants.Keyword,
        /// so the type code tells this node apart from a plain keyword.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.FunctionOrFunctionsKeyword; } }
		
        
        #region NodeIndex
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion
        
        #region Serializer
        private const long uniqueKey = 639276723833044054L;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSFunctionOrFunctionsKeyword>, ISerializerDelegate
        {
            protected override RSFunctionOrFunctionsKeyword CreateObject(SerializerContext ctx)
            {
                return new RSFunctionOrFunctionsKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion

    }
}
