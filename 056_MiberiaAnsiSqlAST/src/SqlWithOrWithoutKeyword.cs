/*
 * Keyword atom for WITH or WITHOUT: a SqlKeyword that also implements IUnfixedAtom. The internal
 * constructors cast the WithOrWithout kind to Keyword and pass the metadata on to the base. The
 * implicit conversion lets a WithOrWithout value stand where this atom is expected, by emitting
 * one through SqlEmit with default comments.
 */
namespace Miberia.AnsiSql.AST
{
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.AST;
    using Zenletia.Common;

    public partial class SqlWithOrWithoutKeyword : SqlKeyword, IUnfixedAtom
    {
        [ExcludeFromCodeCoverage]
        protected override int AstType
        { 
            get { return SqlConstants.WithOrWithoutKeyword; }
        }
    
        protected SqlWithOrWithoutKeyword()
        {
        }
    
        internal SqlWithOrWithoutKeyword(WithOrWithout kind, ref EmitMetadata md) : base((Keyword) kind, ref md)
        {
        }
        
        internal SqlWithOrWithoutKeyword(string text, WithOrWithout kind, ref AtomMetadata md) : base(text, (Keyword) kind, ref md)
        {
        }
        
        /// <summary>
        /// Each conversion asks SqlEmit for an atom, with no comments attached.
        /// </summary>
        public static implicit operator SqlWithOrWithoutKeyword(WithOrWithout kind)
        {
            return SqlEmit.Instance.WithOrWithoutKeyword(kind, default(Comments));
        }
        
        /// <summary>
        /// Returned as the Key of the nested Serializer.
        /// </summary>
        private const long uniqueKey = 639276723486652888L;
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        /// <summary>
        /// Fetched from Atom.GetNodeIndex once, during type initialization, and returned unchanged
        /// by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
    }
}
