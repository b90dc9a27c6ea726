namespace Miberia.Transact.Sql.Ast 
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;


    /// <summary>
    /// Desc class <c>TSqlXmlFacetArgumentKeyword</c>:
    /// Represents the TSql syntax node <c>XmlFacetArgumentKeyword</c>.
    /// Generated from the following antlr fragment:
    /// <code lang="antlr">
    /// grammar Transact;
    /// xmlFacetArgumentKeyword
    /// :
    /// 	kCOLLECTION | kCONTENT | kDOCUMENT
    /// ;
    /// </code>
    /// </summary>
    public class TSqlXmlFacetArgumentKeyword : TSqlKeyword
    {
        /// <summary>
        /// Serializer-only constructor; the object is populated after creation.
        /// </summary>
        protected TSqlXmlFacetArgumentKeyword()
        {
        }
        /// <summary>
        /// Parser path with source text; the TSqlXmlFacetArgument cast to Keyword assumes both
        /// enums share values.
        /// </summary>
        internal TSqlXmlFacetArgumentKeyword(string text, TSqlXmlFacetArgument kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }        
        /// <summary>
        /// Emit path: node from a kind without source text.
        /// </summary>
        internal TSqlXmlFacetArgumentKeyword(TSqlXmlFacetArgument kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Implicit conversion from TSqlXmlFacetArgument, delegated to the TSqlEmit singleton.
        /// </summary>
        public static implicit operator TSqlXmlFacetArgumentKeyword(TSqlXmlFacetArgument kind)
        {
            return TSqlEmit.Instance.XmlFacetArgumentKeyword(kind);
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
            get { return TSqlConstants.XmlFacetArgumentKeyword; }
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
        /// Stable, unique serializer key; changing it prevents earlier saved trees of this type
        /// from loading.
        /// </summary>
        private const long uniqueKey = 639276723842743239L;
        /// <summary>
        /// Resolved once at type initialization and cached for NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion // Unique Indexes

        #region Serialization

        /// <summary>
        /// Internal node serializer
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlXmlFacetArgumentKeyword>
        {
            /// <summary>
            /// Creates the object.
            /// </summary>
            /// <param name="ctx">The CTX.</param>
            /// <returns></returns>
            protected override TSqlXmlFacetArgumentKeyword CreateObject(SerializerContext ctx)
            {
                // Empty instance whose state the base serializer restores.
                return new TSqlXmlFacetArgumentKeyword();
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
