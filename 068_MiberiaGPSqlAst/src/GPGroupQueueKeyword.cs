/*
 * A keyword atom whose kind is limited to GPGroupQueueKeywords values, handed to GPKeyword after a
 * cast to Keyword. The type takes a node index once in its static constructor. It converts
 * implicitly from the enum through GPEmit, and its exported serializer starts from an empty
 * instance made by the private constructor.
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
    
    
    public class GPGroupQueueKeyword : GPKeyword, IUnfixedAtom, IAtom, Zenletia.Common.AST.IAst, IVisitable<IAst>, ILocatable
    {
        private static readonly Zenletia.Common.Nil InitToken;
        
        private static readonly int nodeIndex;
        
        private const long uniqueKey = 639276723828085982L;
        
        /// <summary>
        /// Runs once per type: records the language-services token and this type's node index.
        /// </summary>
        static GPGroupQueueKeyword()
        {
            InitToken = GPLanguageServices.InitToken;
            nodeIndex = Atom.GetNodeIndex();
        }
        
        /// <summary>
        /// Private, so only the nested Serializer creates instances without a kind.
        /// </summary>
        private GPGroupQueueKeyword()
        {
        }
        
        /// <summary>
        /// The cast to Keyword keeps the numeric value with no range check.
        /// </summary>
        internal GPGroupQueueKeyword(GPGroupQueueKeywords kind, ref EmitMetadata md) : 
                base(((Keyword)(kind)), ref md)
        {
        }
        
        internal GPGroupQueueKeyword(string text, GPGroupQueueKeywords kind, ref AtomMetadata md) : 
                base(text, ((Keyword)(kind)), ref md)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return GPConstants.GroupQueueKeyword;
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
        /// Conversion from the enum always goes through GPEmit.GroupQueueKeyword.
        /// </summary>
        public static implicit operator GPGroupQueueKeyword(GPGroupQueueKeywords kind)
        {
            return GPEmit.Instance.GroupQueueKeyword(kind);
        }
        
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<GPGroupQueueKeyword>, ISerializerDelegate, Zenletia.Common.Tools.IWellKnownDelegate
        {
            protected override GPGroupQueueKeyword CreateObject(SerializerContext ctx)
            {
                return new GPGroupQueueKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return GPGroupQueueKeyword.uniqueKey;
                }
            }
        }
    }
}
