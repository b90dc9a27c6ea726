namespace Miberia.Transact.Sql.Ast 
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;


    /// <summary>
    /// Desc class <c>TSqlStandaloneHintKeyword</c>:
    /// Represents the TSql syntax node <c>StandaloneHintKeyword</c>.
    /// Generated from the following antlr fragment:
    /// <code lang="antlr">
    /// grammar Transact;
    /// standaloneHintKeyword
    /// :
    /// 	kHASH | (
    /// 		kLOOP
    /// 		| kMERGE
    /// 	)
    /// 	| kORDER
    /// ;
    /// </code>
    /// </summary>
    public class TSqlStandaloneHintKeyword : TSqlKeyword
    {
        /// <summary>
        /// Needed by the serializer, which creates the object before restoring its fields.
        /// </summary>
        protected TSqlStandaloneHintKeyword()
        {
        }
        /// <summary>
        /// Parser path with source text; TSqlStandaloneHintEnum values are reinterpreted as Keyword
        /// by the cast, so both enums must agree.
        /// </summary>
        internal TSqlStandaloneHintKeyword(string text, TSqlStandaloneHintEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }        
        /// <summary>
        /// Emit path: node from a kind with no source text.
        /// </summary>
        internal TSqlStandaloneHintKeyword(TSqlStandaloneHintEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Allows a bare TSqlStandaloneHintEnum where this node type is expected; creation is
        /// delegated to TSqlEmit.Instance.
        /// </summary>
        public static implicit operator TSqlStandaloneHintKeyword(TSqlStandaloneHintEnum kind)
        {
            return TSqlEmit.Instance.StandaloneHintKeyword(kind);
        }

        /// <summary>
        /// Gets the AST type.
        /// </summary>
        /// <value>
        /// The AST type.
        /// </value>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return TSqlConstants.StandaloneHintKeyword; }
        }

        /// <summary>
        /// Gets the node index.
        /// </summary>
        /// <value>
        /// The node index.
        /// </value>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }



        #region Unique Indexes
        /// <summary>
        /// Persisted serializer key; changing or duplicating it breaks restoring saved trees of
        /// this type.
        /// </summary>
        private const long uniqueKey = 639276723842742450L;
        /// <summary>
        /// Fixed per type at static initialization; NodeIndex returns this cached value.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion // Unique Indexes

        #region Serialization

        /// <summary>
        /// Internal node serializer
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlStandaloneHintKeyword>
        {
            /// <summary>
            /// Creates the object.
            /// </summary>
            /// <param name="ctx">The CTX.</param>
            /// <returns></returns>
            protected override TSqlStandaloneHintKeyword CreateObject(SerializerContext ctx)
            {
                // Blank node that the base serializer fills in after creation.
                return new TSqlStandaloneHintKeyword();
            }

            /// <summary>
            /// Gets the key.
            /// </summary>
            /// <value>
            /// The key.
            /// </value>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
        #endregion // Serialization
    }
}
