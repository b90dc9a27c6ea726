/*
 * A keyword atom whose kind is limited to CascadedLocal values. Its constructors cast the value to
 * Keyword and pass it to GPKeyword. The static constructor gives the type its own node index,
 * which NodeIndex returns. Implicit conversion from CascadedLocal goes through GPEmit, and the
 * nested serializer starts from a bare instance.
 */
namespace Miberia.GP.Sql.Ast
{
    using Pg = Miberia.Pg.Sql.Ast;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using Zenletia.Common.AST;
    using Zenletia.Common.Visitor;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    
    
    public class GPCascadedLocalKeyword : GPKeyword, IUnfixedAtom, IAtom, IAst, Zenletia.Common.Visitor.IVisitable<IAst>, ILocatable
    {
        private static readonly Zenletia.Common.Nil InitToken;
        
        private static readonly int nodeIndex;
        
        private const long uniqueKey = 639276723828085451L;
        
        /// <summary>
        /// Runs once for the type: stores the language-services token and takes this type's node
        /// index from Atom.GetNodeIndex.
        /// </summary>
        static GPCascadedLocalKeyword()
        {
            InitToken = GPLanguageServices.InitToken;
            nodeIndex = Atom.GetNodeIndex();
        }
        
        /// <summary>
        /// Used only by the Serializer, so deserialization needs neither a kind nor metadata up
        /// front.
        /// </summary>
        private GPCascadedLocalKeyword()
        {
        }
        
        /// <summary>
        /// The enum cast does no range check, so kind's numeric value reaches GPKeyword unchanged.
        /// </summary>
        internal GPCascadedLocalKeyword(CascadedLocal kind, ref EmitMetadata md) : 
                base(((Keyword)(kind)), ref md)
        {
        }
        
        internal GPCascadedLocalKeyword(string text, CascadedLocal kind, ref AtomMetadata md) : 
                base(text, ((Keyword)(kind)), ref md)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return GPConstants.CascadedLocalKeyword;
            }
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
        }
        
        /// <summary>
        /// Returns whatever instance GPEmit.CascadedLocalKeyword produces for the kind.
        /// </summary>
        public static implicit operator GPCascadedLocalKeyword(CascadedLocal kind)
        {
            return GPEmit.Instance.CascadedLocalKeyword(kind);
        }
        
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<GPCascadedLocalKeyword>, ISerializerDelegate, Zenletia.Common.Tools.IWellKnownDelegate
        {
            protected override GPCascadedLocalKeyword CreateObject(SerializerContext ctx)
            {
                return new GPCascadedLocalKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return GPCascadedLocalKeyword.uniqueKey;
                }
            }
        }
    }
}
