/*
 * A keyword atom whose kind is limited to GPExclusiveOrInclusiveKeywords values, stored through
 * GPKeyword after a cast to Keyword. It carries its own AstType and a node index taken once in the
 * static constructor. An implicit conversion from the enum delegates to GPEmit, and a nested
 * serializer registered through Export starts from an empty instance.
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
    
    
    public class GPExclusiveOrInclusiveKeyword : GPKeyword, IUnfixedAtom, IAtom, Zenletia.Common.AST.IAst, IVisitable<IAst>, ILocatable
    {
        private static readonly Zenletia.Common.Nil InitToken;
        
        private static readonly int nodeIndex;
        
        private const long uniqueKey = 639276723828085557L;
        
        /// <summary>
        /// Runs once per type; the index taken from Atom.GetNodeIndex is what NodeIndex reports for
        /// every instance.
        /// </summary>
        static GPExclusiveOrInclusiveKeyword()
        {
            InitToken = GPLanguageServices.InitToken;
            nodeIndex = Atom.GetNodeIndex();
        }
        
        /// <summary>
        /// Private so that only the nested Serializer creates kind-less instances.
        /// </summary>
        private GPExclusiveOrInclusiveKeyword()
        {
        }
        
        /// <summary>
        /// Casts to Keyword without a range check before GPKeyword receives it as an int.
        /// </summary>
        internal GPExclusiveOrInclusiveKeyword(GPExclusiveOrInclusiveKeywords kind, ref EmitMetadata md) : 
                base(((Keyword)(kind)), ref md)
        {
        }
        
        internal GPExclusiveOrInclusiveKeyword(string text, GPExclusiveOrInclusiveKeywords kind, ref AtomMetadata md) : 
                base(text, ((Keyword)(kind)), ref md)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return GPConstants.ExclusiveOrInclusiveKeyword;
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
        /// Lets enum values be used wherever this keyword type is expected; the instance comes from
        /// GPEmit.
        /// </summary>
        public static implicit operator GPExclusiveOrInclusiveKeyword(GPExclusiveOrInclusiveKeywords kind)
        {
            return GPEmit.Instance.ExclusiveOrInclusiveKeyword(kind);
        }
        
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<GPExclusiveOrInclusiveKeyword>, ISerializerDelegate, Zenletia.Common.Tools.IWellKnownDelegate
        {
            protected override GPExclusiveOrInclusiveKeyword CreateObject(SerializerContext ctx)
            {
                return new GPExclusiveOrInclusiveKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return GPExclusiveOrInclusiveKeyword.uniqueKey;
                }
            }
        }
    }
}
