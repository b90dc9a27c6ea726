namespace Miberia.Transact.Sql.Ast 
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;


    /// <summary>
    /// Desc class <c>TSqlSimpleForcedKeyword</c>:
    /// Represents the TSql syntax node <c>SimpleForcedKeyword</c>.
    /// Generated from the following antlr fragment:
    /// <code lang="antlr">
    /// grammar Transact;
    /// simpleForcedKeyword
    /// :
    /// 	kAimLIVE | kESCAPE | kFILES | kFILLFACTOR | kINCREMENT | kSTART | kSTOPLIST
    /// ;
    /// </code>
    /// </summary>
    public class TSqlSimpleForcedKeyword : TSqlKeyword
    {
        /// <summary>
        /// Parameterless constructor used only by the serializer's CreateObject; leaves keyword and
        /// metadata unset for the deserializer to fill.
        /// </summary>
        protected TSqlSimpleForcedKeyword()
        {
        }
        /// <summary>
        /// Parser path: keeps the source text with the kind; the enum is cast to the shared Keyword
        /// type, so its values must line up with Keyword.
        /// </summary>
        internal TSqlSimpleForcedKeyword(string text, TSqlSimpleForcedEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }        
        /// <summary>
        /// Emit path: builds the node from a kind alone, with no source text.
        /// </summary>
        internal TSqlSimpleForcedKeyword(TSqlSimpleForcedEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Lets a TSqlSimpleForcedEnum value be used where this node is expected; each conversion
        /// goes through the shared TSqlEmit instance.
        /// </summary>
        public static implicit operator TSqlSimpleForcedKeyword(TSqlSimpleForcedEnum kind)
        {
            return TSqlEmit.Instance.SimpleForcedKeyword(kind);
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
            get { return TSqlConstants.SimpleForcedKeyword; }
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
        /// Serializer key for this node type; changing it stops trees saved under the old key from
        /// restoring, and it must differ from every other node's key.
        /// </summary>
        private const long uniqueKey = 639276723842742125L;
        /// <summary>
        /// Resolved once per type when the class is first initialized, and reused by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion // Unique Indexes

        #region Serialization

        /// <summary>
        /// Internal node serializer
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlSimpleForcedKeyword>
        {
            /// <summary>
            /// Creates the object.
            /// </summary>
            /// <param name="ctx">The CTX.</param>
            /// <returns></returns>
            protected override TSqlSimpleForcedKeyword CreateObject(SerializerContext ctx)
            {
                // Returns an empty shell; the base serializer fills its state after this call.
                return new TSqlSimpleForcedKeyword();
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
