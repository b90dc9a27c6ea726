namespace Miberia.Transact.Sql.Ast 
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;


    /// <summary>
    /// Desc class <c>TSqlViewAttributeKeyword</c>:
    /// Represents the TSql syntax node <c>ViewAttributeKeyword</c>.
    /// Generated from the following antlr fragment:
    /// <code lang="antlr">
    /// grammar Transact;
    /// viewAttributeKeyword
    /// :
    /// 	kENCRYPTION | kSCHEMABINDING | kVIEW_METADATA
    /// ;
    /// </code>
    /// </summary>
    public class TSqlViewAttributeKeyword : TSqlKeyword
    {
        /// <summary>
        /// Serializer-only; state is restored after construction.
        /// </summary>
        protected TSqlViewAttributeKeyword()
        {
        }
        /// <summary>
        /// Parser path: keeps source text; TSqlViewAttributes values are cast to Keyword and must
        /// correspond to it.
        /// </summary>
        internal TSqlViewAttributeKeyword(string text, TSqlViewAttributes kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }        
        /// <summary>
        /// Emit path: no source text, only the kind.
        /// </summary>
        internal TSqlViewAttributeKeyword(TSqlViewAttributes kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Implicit conversion from TSqlViewAttributes via TSqlEmit.Instance.
        /// </summary>
        public static implicit operator TSqlViewAttributeKeyword(TSqlViewAttributes kind)
        {
            return TSqlEmit.Instance.ViewAttributeKeyword(kind);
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
            get { return TSqlConstants.ViewAttributeKeyword; }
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
        /// Saved trees are matched to this type by this key; keep it stable and distinct from other
        /// nodes' keys.
        /// </summary>
        private const long uniqueKey = 639276723842743085L;
        /// <summary>
        /// Computed once per type, then served by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion // Unique Indexes

        #region Serialization

        /// <summary>
        /// Internal node serializer
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlViewAttributeKeyword>
        {
            /// <summary>
            /// Creates the object.
            /// </summary>
            /// <param name="ctx">The CTX.</param>
            /// <returns></returns>
            protected override TSqlViewAttributeKeyword CreateObject(SerializerContext ctx)
            {
                // Blank object for the deserializer.
                return new TSqlViewAttributeKeyword();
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
