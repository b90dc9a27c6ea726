/*
 * Wraps a keyword whose kind comes from TSqlAddDropKeywordEnum as a TSqlKeyword atom. A parsed
 * node carries its source text and AtomMetadata, and an emitted node carries EmitMetadata. An
 * implicit conversion turns a bare enum value into a node through TSqlEmit.Instance with empty
 * comments. A nested serializer, exported as an ISerializerDelegate part through
 * System.ComponentModel.Composition, rebuilds blank instances under a fixed key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Miberia.Transact.Sql.Ast
{
    public class TSqlAddDropKeyword: TSqlKeyword, IUnfixedAtom
    {
        
        static readonly Nil InitToken;
        
        static readonly int nodeIndex;
        protected TSqlAddDropKeyword()
        :
            base()
        {
        }
        
        /// <summary>
        /// Keeps the given source text, and casts the enum value to the shared Keyword type that
        /// the base class stores.
        /// </summary>
        internal TSqlAddDropKeyword(string text, TSqlAddDropKeywordEnum kind, ref AtomMetadata md)
        :
            base(text, (Keyword)kind, ref md)
        {
        }
        
        internal TSqlAddDropKeyword(TSqlAddDropKeywordEnum kind, ref EmitMetadata md)
        :
            base((Keyword)kind, ref md)
        {
        }
        
        public static implicit operator TSqlAddDropKeyword(TSqlAddDropKeywordEnum kind)
        {
            return TSqlEmit.Instance.AddDropKeyword(kind, Comments.Empty());
        }
        
        private const long uniqueKey = 639276723842733457;

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.AddDropKeyword;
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
        /// Reading TSqlLanguageServices.InitToken runs that type's static initialization before
        /// GetNodeIndex is called. The node index is then computed once for this type and returned
        /// by NodeIndex from then on.
        /// </summary>
        static TSqlAddDropKeyword()
        {
            InitToken = TSqlLanguageServices.InitToken;
            nodeIndex = GetNodeIndex();
        }
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer: Atom.Serializer<TSqlAddDropKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TSqlAddDropKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlAddDropKeyword();
            }
            
            public override long Key { get { return uniqueKey; } }
        }
    }
}
