/*
 * Models a keyword drawn from TSqlAlterDatabaseScopedEnum as a TSqlKeyword atom. Two internal
 * constructors cover nodes read from source text, with AtomMetadata, and nodes produced by
 * emission, with EmitMetadata. In both, the enum value is cast to the base Keyword type. The
 * static constructor fixes the node index once, and a nested serializer, exported for composition,
 * recreates blank nodes under a fixed key.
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
    public class TSqlAlterDatabaseScopedKeyword: TSqlKeyword, IUnfixedAtom
    {
        
        static readonly Nil InitToken;
        
        static readonly int nodeIndex;
        protected TSqlAlterDatabaseScopedKeyword()
        :
            base()
        {
        }
        
        internal TSqlAlterDatabaseScopedKeyword(string text, TSqlAlterDatabaseScopedEnum kind, ref AtomMetadata md)
        :
            base(text, (Keyword)kind, ref md)
        {
        }
        
        internal TSqlAlterDatabaseScopedKeyword(TSqlAlterDatabaseScopedEnum kind, ref EmitMetadata md)
        :
            base((Keyword)kind, ref md)
        {
        }
        
        public static implicit operator TSqlAlterDatabaseScopedKeyword(TSqlAlterDatabaseScopedEnum kind)
        {
            return TSqlEmit.Instance.AlterDatabaseScopedKeyword(kind, Comments.Empty());
        }
        
        /// <summary>
        /// The nested serializer's Key property returns this value, which identifies this node type
        /// in serialized data.
        /// </summary>
        private const long uniqueKey = 639276723842734118;

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.AlterDatabaseScopedKeyword;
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
        /// The language-services token is read first, so that type's static initialization has run
        /// before this type's node index is computed and cached in nodeIndex.
        /// </summary>
        static TSqlAlterDatabaseScopedKeyword()
        {
            InitToken = TSqlLanguageServices.InitToken;
            nodeIndex = GetNodeIndex();
        }
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer: Atom.Serializer<TSqlAlterDatabaseScopedKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TSqlAlterDatabaseScopedKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlAlterDatabaseScopedKeyword();
            }
            
            public override long Key { get { return uniqueKey; } }
        }
    }
}
