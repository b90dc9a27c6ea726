/*
 * A keyword atom whose kind is limited to GPFormatOptionsKeywords values, cast to Keyword and
 * stored by GPKeyword. A per-type node index is taken once in the static constructor. An implicit
 * conversion delegates creation to GPEmit, and the exported serializer creates a bare instance.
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
    
    
    public class GPFormatOptionsKeyword : GPKeyword, IUnfixedAtom, IAtom, Zenletia.Common.AST.IAst, IVisitable<IAst>, ILocatable
    {
        private static readonly Zenletia.Common.Nil InitToken;
        
        private static readonly int nodeIndex;
        
        private const long uniqueKey = 639276723828085876L;
        
        /// <summary>
        /// Runs once for the type; the index from Atom.GetNodeIndex is returned by NodeIndex.
        /// </summary>
        static GPFormatOptionsKeyword()
        {
            InitToken = GPLanguageServices.InitToken;
            nodeIndex = Atom.GetNodeIndex();
        }
        
        /// <summary>
        /// Protected rather than private, so subclasses can also build kind-less instances; the
        /// nested Serializer uses it.
        /// </summary>
        protected GPFormatOptionsKeyword()
        {
        }
        
        /// <summary>
        /// Keeps the source text with the kind; the enum cast to Keyword performs no range check.
        /// </summary>
        internal GPFormatOptionsKeyword(string text, GPFormatOptionsKeywords kind, ref AtomMetadata md) : 
                base(text, ((Keyword)(kind)), ref md)
        {
        }
        
        internal GPFormatOptionsKeyword(GPFormatOptionsKeywords kind, ref EmitMetadata md) : 
                base(((Keyword)(kind)), ref md)
        {
        }
        
        [ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get
            {
                return GPConstants.FormatOptionsKeyword;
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
        /// The returned instance is produced by GPEmit.FormatOptionsKeyword for the given kind.
        /// </summary>
        public static implicit operator GPFormatOptionsKeyword(GPFormatOptionsKeywords kind)
        {
            return GPEmit.Instance.FormatOptionsKeyword(kind);
        }
        
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<GPFormatOptionsKeyword>, ISerializerDelegate, Zenletia.Common.Tools.IWellKnownDelegate
        {
            protected override GPFormatOptionsKeyword CreateObject(SerializerContext ctx)
            {
                return new GPFormatOptionsKeyword();
            }
            
            public override long Key
            {
                get
                {
                    return GPFormatOptionsKeyword.uniqueKey;
                }
            }
        }
    }
}
