/*
 * Represents a keyword node whose kind is a TSqlAllColumnsIndex value, built on TSqlKeyword. It
 * can come from the parser, with its source text and AtomMetadata, or from the emitter, with
 * EmitMetadata. An implicit conversion lets a plain enum value stand in for the node by routing it
 * through TSqlEmit.Instance. AstType and NodeIndex identify the node type, and a nested serializer
 * recreates blank instances under a fixed key.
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
    public class TSqlAllColumnsIndexKeyword: TSqlKeyword, IUnfixedAtom
    {
        
        static readonly Nil InitToken;
        
        static readonly int nodeIndex;
        protected TSqlAllColumnsIndexKeyword()
        :
            base()
        {
        }
        
        internal TSqlAllColumnsIndexKeyword(string text, TSqlAllColumnsIndex kind, ref AtomMetadata md)
        :
            base(text, (Keyword)kind, ref md)
        {
        }
        
        internal TSqlAllColumnsIndexKeyword(TSqlAllColumnsIndex kind, ref EmitMetadata md)
        :
            base((Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// Each conversion asks TSqlEmit.Instance for a node with empty comments, so an enum value
        /// can be written wherever this keyword type is expected.
        /// </summary>
        public static implicit operator TSqlAllColumnsIndexKeyword(TSqlAllColumnsIndex kind)
        {
            return TSqlEmit.Instance.AllColumnsIndexKeyword(kind, Comments.Empty());
        }
        
        private const long uniqueKey = 639276723842733926;

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.AllColumnsIndexKeyword;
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

        static TSqlAllColumnsIndexKeyword()
        {
            InitToken = TSqlLanguageServices.InitToken;
            nodeIndex = GetNodeIndex();
        }
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer: Atom.Serializer<TSqlAllColumnsIndexKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Returns a blank instance through the protected parameterless constructor. In this
            /// file, that constructor is used only here.
            /// </summary>
            protected override TSqlAllColumnsIndexKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlAllColumnsIndexKeyword();
            }
            
            public override long Key { get { return uniqueKey; } }
        }
    }
}
