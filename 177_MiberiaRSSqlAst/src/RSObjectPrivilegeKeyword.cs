/*
 * Keyword node for RSObjectPrivilegeKeywords values, derived from RSKeyword, which keeps the
 * number in a 16-bit field and supplies text and equality. Like RSLinesOrFieldsKeyword it declares
 * no InitToken field, but its parameterless constructor stays protected for subclasses and the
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
    public class RSObjectPrivilegeKeyword : RSKeyword, IUnfixedAtom
    {
		
        protected RSObjectPrivilegeKeyword() { }
		
        internal RSObjectPrivilegeKeyword(RSObjectPrivilegeKeywords kind, 
        	ref Zenletia.Common.AST.EmitMetadata md) 
			: base ((Keyword)kind, ref md) { }
		
        /// <summary>
        /// Stores the parsed text unchanged; only the EmitMetadata constructor derives text from
        /// the number.
        /// </summary>
        internal RSObjectPrivilegeKeyword(string text, RSObjectPrivilegeKeywords kind, ref AtomMetadata md)
			:base(text, (Keyword)kind, ref md) { }
		
		public static implicit operator RSObjectPrivilegeKeyword(RSObjectPrivilegeKeywords kind)
        {
        	return RSEmit.Instance.ObjectPrivilegeKeyword(kind);
        }
		
		
        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return RSConstants.ObjectPrivilegeKeyword; } }
		
        
        #region NodeIndex
        /// <summary>
        /// Computed once per class at static initialization, and the override returns this class's
        /// value, not RSKeyword's.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        #endregion
        
        #region Serializer
        private const long uniqueKey = 639276723833044478L;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<RSObjectPrivilegeKeyword>, ISerializerDelegate
        {
            protected override RSObjectPrivilegeKeyword CreateObject(SerializerContext ctx)
            {
                return new RSObjectPrivilegeKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
        #endregion

    }
}
