/*
 * Represents an exit keyword atom; its ExitKeywords kind is cast to Keyword and passed to the base
 * constructor. An implicit conversion lets an ExitKeywords value be used wherever a TdsExitKeyword
 * is expected, by building the atom through TdsEmit. The private parameterless constructor is
 * called only by the nested Serializer, which identifies the type by uniqueKey.
 */
namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    
    
    /// <summary>
    ///Exit keyword
    /// </summary>
    public class TdsExitKeyword : TdsKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723739526960L;
        
        private TdsExitKeyword()
        {
        }
        
        internal TdsExitKeyword(ExitKeywords kind, ref EmitMetadata md) : 
                base(((Keyword)(kind)), ref md)
        {
        }
        
        internal TdsExitKeyword(string text, ExitKeywords kind, ref AtomMetadata md) : 
                base(text, ((Keyword)(kind)), ref md)
        {
        }
        
        /// <summary>
        /// Builds the atom through TdsEmit rather than by calling a constructor directly.
        /// </summary>
        public static implicit operator TdsExitKeyword(ExitKeywords kind)
        {
            return TdsEmit.Instance.ExitKeyword(kind);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TdsConstants.ExitKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
        }

        /// <summary>
        /// Assigned once for this type, during static initialization, from Atom.GetNodeIndex;
        /// NodeIndex returns it.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Exported as an ISerializerDelegate, and reads back an instance made with the private
        /// constructor.
        /// </summary>
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsExitKeyword>
        {
            protected override TdsExitKeyword CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new TdsExitKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return uniqueKey;
                }
            }
        }
    }
}
