/*
 * Represents a keyword whose kind is a TSqlBackupDeviceOption value, layered on TSqlKeyword.
 * Parsed instances keep source text and AtomMetadata, while emitted instances get EmitMetadata. An
 * implicit operator turns an enum value into a node by calling TSqlEmit.Instance with no comments.
 * A composition-exported serializer creates blank instances and reports a fixed key for this type.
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
    public class TSqlBackupDeviceOptionKeyword: TSqlKeyword, IUnfixedAtom
    {
        
        static readonly Nil InitToken;
        
        static readonly int nodeIndex;
        protected TSqlBackupDeviceOptionKeyword()
        :
            base()
        {
        }
        
        /// <summary>
        /// This is the parser-side constructor: it keeps the source text as written, and the option
        /// value is cast to Keyword for the base class.
        /// </summary>
        internal TSqlBackupDeviceOptionKeyword(string text, TSqlBackupDeviceOption kind, ref AtomMetadata md)
        :
            base(text, (Keyword)kind, ref md)
        {
        }
        
        /// <summary>
        /// This is the emitter-side constructor, which has no source text. Only the kind and the
        /// emit metadata reach the base.
        /// </summary>
        internal TSqlBackupDeviceOptionKeyword(TSqlBackupDeviceOption kind, ref EmitMetadata md)
        :
            base((Keyword)kind, ref md)
        {
        }
        
        public static implicit operator TSqlBackupDeviceOptionKeyword(TSqlBackupDeviceOption kind)
        {
            return TSqlEmit.Instance.BackupDeviceOptionKeyword(kind, Comments.Empty());
        }
        
        private const long uniqueKey = 639276723842734292;

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.BackupDeviceOptionKeyword;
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
        /// The InitToken read runs TSqlLanguageServices' static initialization before GetNodeIndex
        /// is called. The resulting index then serves every NodeIndex call for this type.
        /// </summary>
        static TSqlBackupDeviceOptionKeyword()
        {
            InitToken = TSqlLanguageServices.InitToken;
            nodeIndex = GetNodeIndex();
        }
        
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer: Atom.Serializer<TSqlBackupDeviceOptionKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TSqlBackupDeviceOptionKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlBackupDeviceOptionKeyword();
            }
            
            public override long Key { get { return uniqueKey; } }
        }
    }
}
