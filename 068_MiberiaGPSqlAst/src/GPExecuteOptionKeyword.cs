/*
 * A keyword atom whose kind is limited to GPExecuteOptionKeywords values, stored in GPKeyword
 * after a cast to Keyword. The static constructor fixes this type's node index once. The implicit
 * conversion from the enum returns a GPEmit-built instance, and the exported serializer creates an
 * empty instance through the private constructor.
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
    
    
    public class GPExecuteOptionKeyword : GPKeyword, IUnfixedAtom, IAtom, Zenletia.Common.AST.IAst, IVisitable<IAst>, ILocatable
    {
        private static readonly Zenletia.Common.Nil InitToken;
        
        private static readonly int nodeIndex;
        
        private const long uniqueKey = 639276723828085777L;
        
        /// <summary>
        /// One-time setup per type: stores the language-services token and takes a node index from
        /// Atom.GetNodeIndex for NodeIndex.
        /// </summary>
        static GPExecuteOptionKeyword()
        {
            InitToken = GPLanguageServices.InitToken;
            nodeIndex = Atom.GetNodeIndex();
        }
        
        /// <summary>
        /// Reachable only from the nested Serializer, so no kind is set at this point.
        /// </summary>
        private GPExecuteOptionKeyword()
        {
        }
        
        internal GPExecuteOptionKeyword(GPExecuteOptionKeywords kind, ref EmitMetadata md) : 
                base(((Keyword)(kind)), ref md)
        {
        }
        
        /// <summary>
        /// Text form: keeps the source text alongside the kind; the enum cast passes the numeric
        /// value unchecked.
        /// </summary>
        internal GPExecuteOptionKeyword(string text, GPExecuteOptionKeywords kind, ref AtomMetadata md) : 
                base(text, ((Keyword)(kind)), ref md)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return GPConstants.ExecuteOptionKeyword;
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
        /// Conversion goes through GPEmit.ExecuteOptionKeyword rather than a constructor.
        /// </summary>
        public static implicit operator GPExecuteOptionKeyword(GPExecuteOptionKeywords kind)
        {
            return GPEmit.Instance.ExecuteOptionKeyword(kind);
        }
        
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<GPExecuteOptionKeyword>, ISerializerDelegate, Zenletia.Common.Tools.IWellKnownDelegate
        {
            protected override GPExecuteOptionKeyword CreateObject(SerializerContext ctx)
            {
                return new GPExecuteOptionKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return GPExecuteOptionKeyword.uniqueKey;
                }
            }
        }
    }
}
