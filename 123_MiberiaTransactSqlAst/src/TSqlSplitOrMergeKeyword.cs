namespace Miberia.Transact.Sql.Ast 
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;


    /// <summary>
    /// Desc class <c>TSqlSplitOrMergeKeyword</c>:
    /// Represents the TSql syntax node <c>SplitOrMergeKeyword</c>.
    /// Generated from the following antlr fragment:
    /// <code lang="antlr">
    /// grammar Transact;
    /// splitOrMergeKeyword
    /// :
    /// 	MERGE | SPLIT
    /// ;
    /// </code>
    /// </summary>
    public class TSqlSplitOrMergeKeyword : TSqlKeyword
    {
        /// <summary>
        /// Parameterless constructor used only by the serializer's CreateObject; state is filled in
        /// afterwards.
        /// </summary>
        protected TSqlSplitOrMergeKeyword()
        {
        }
        /// <summary>
        /// Parser path: stores source text; the TSqlSplitOrMerge value is cast to Keyword, so its
        /// numbering must match Keyword.
        /// </summary>
        internal TSqlSplitOrMergeKeyword(string text, TSqlSplitOrMerge kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }        
        /// <summary>
        /// Emit path: no source text, only the kind.
        /// </summary>
        internal TSqlSplitOrMergeKeyword(TSqlSplitOrMerge kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Implicit conversion from a TSqlSplitOrMerge value; builds the node through the TSqlEmit
        /// singleton, not a constructor here.
        /// </summary>
        public static implicit operator TSqlSplitOrMergeKeyword(TSqlSplitOrMerge kind)
        {
            return TSqlEmit.Instance.SplitOrMergeKeyword(kind);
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
            get { return TSqlConstants.SplitOrMergeKeyword; }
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
        /// Identifies this type in saved trees; must stay fixed and unique among node serializers
        /// or old data cannot be read back.
        /// </summary>
        private const long uniqueKey = 639276723842742283L;
        /// <summary>
        /// Computed once at type initialization and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion // Unique Indexes

        #region Serialization

        /// <summary>
        /// Internal node serializer
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlSplitOrMergeKeyword>
        {
            /// <summary>
            /// Creates the object.
            /// </summary>
            /// <param name="ctx">The CTX.</param>
            /// <returns></returns>
            protected override TSqlSplitOrMergeKeyword CreateObject(SerializerContext ctx)
            {
                // Empty instance for the deserializer to populate.
                return new TSqlSplitOrMergeKeyword();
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
