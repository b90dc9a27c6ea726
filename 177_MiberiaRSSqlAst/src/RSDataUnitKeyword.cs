/*
 * Keyword node for RSDataUnitKeywords values, layered on RSKeyword for storage, text and equality,
 * with a nested Serializer and an implicit conversion from the enum through RSEmit.
 */
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.RS.Sql.Ast
{
    public class RSDataUnitKeyword : RSKeyword, IUnfixedAtom
    {

        private static readonly Nil InitToken = RSLanguageServices.InitToken;

        /// <summary>
        /// Private, unlike most sibling classes, so only code inside this class, such as the nested
        /// Serializer, can make an empty node, and no subclass can use this constructor.
        /// </summary>
        private RSDataUnitKeyword() : base() { }
		
        internal RSDataUnitKeyword(RSDataUnitKeywords kind, 
        	ref Zenletia.Common.AST.EmitMetadata md) 
			: base ((Keyword)kind, ref md) { }
		
        internal RSDataUnitKeyword(string text, RSDataUnitKeywords kind, ref AtomMetadata md)
			:base(text, (Keyword)kind, ref md) { }
		
		/// <summary>
		/// Lets an enum value be written wherever this node type is expected, and leaves building
		/// the node to RSEmit.Instance.DataUnitKeyword.
		/// </summary>
		public static implicit operator RSDataUnitKeyword(RSDataUnitKeywords kind)
        {
        	return RSEmit.Instance.DataUnitKeyword(kind);
        }
		
		
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.DataUnitKeyword; } }
		
        
        #region NodeIndex
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion
        
        #region Serializer
        private const long uniqueKey = 639276723833043291L;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSDataUnitKeyword>, ISerializerDelegate
        {
            protected override RSDataUnitKeyword CreateObject(SerializerContext ctx)
            {
                return new RSDataUnitKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion

    }
}
