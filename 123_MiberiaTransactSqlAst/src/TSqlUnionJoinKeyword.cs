namespace Miberia.Transact.Sql.Ast 
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;


    /// <summary>
    /// Desc class <c>TSqlUnionJoinKeyword</c>:
    /// Represents the TSql syntax node <c>UnionJoinKeyword</c>.
    /// Generated from the following antlr fragment:
    /// <code lang="antlr">
    /// grammar Transact;
    /// unionJoinKeyword
    /// :
    /// 	kUNION | kJOIN
    /// ;
    /// </code>
    /// </summary>
    public class TSqlUnionJoinKeyword : TSqlKeyword
    {
        /// <summary>
        /// Used by the serializer, which restores fields after construction.
        /// </summary>
        protected TSqlUnionJoinKeyword()
        {
        }
        /// <summary>
        /// Parser path: stores source text; the TSqlUnionJoin value becomes a Keyword by cast, so
        /// the numbering must match.
        /// </summary>
        internal TSqlUnionJoinKeyword(string text, TSqlUnionJoin kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }        
        /// <summary>
        /// Emit path, with no source text.
        /// </summary>
        internal TSqlUnionJoinKeyword(TSqlUnionJoin kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Lets a TSqlUnionJoin value stand in for this node; creation goes through the TSqlEmit
        /// singleton.
        /// </summary>
        public static implicit operator TSqlUnionJoinKeyword(TSqlUnionJoin kind)
        {
            return TSqlEmit.Instance.UnionJoinKeyword(kind);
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
            get { return TSqlConstants.UnionJoinKeyword; }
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
        /// Persisted type key; altering it breaks reading existing saved trees, and reusing another
        /// node's key makes lookup ambiguous.
        /// </summary>
        private const long uniqueKey = 639276723842742937L;
        /// <summary>
        /// Set once at type initialization and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion // Unique Indexes

        #region Serialization

        /// <summary>
        /// Internal node serializer
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlUnionJoinKeyword>
        {
            /// <summary>
            /// Creates the object.
            /// </summary>
            /// <param name="ctx">The CTX.</param>
            /// <returns></returns>
            protected override TSqlUnionJoinKeyword CreateObject(SerializerContext ctx)
            {
                // Empty shell filled by the base serializer.
                return new TSqlUnionJoinKeyword();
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
