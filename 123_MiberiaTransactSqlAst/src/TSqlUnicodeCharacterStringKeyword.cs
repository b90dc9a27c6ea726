namespace Miberia.Transact.Sql.Ast 
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;


    /// <summary>
    /// Desc class <c>TSqlUnicodeCharacterStringKeyword</c>:
    /// Represents the TSql syntax node <c>UnicodeCharacterStringKeyword</c>.
    /// Generated from the following antlr fragment:
    /// <code lang="antlr">
    /// grammar Transact;
    /// unicodeCharacterStringKeyword
    /// :
    /// 	NationalStringConstant
    /// ;
    /// </code>
    /// </summary>
    public class TSqlUnicodeCharacterStringKeyword : TSqlKeyword
    {
        /// <summary>
        /// Serializer-only constructor; fields are restored after creation.
        /// </summary>
        protected TSqlUnicodeCharacterStringKeyword()
        {
        }
        /// <summary>
        /// Parser path: keeps the source text, which matters here because the grammar rule is a
        /// string constant, not a fixed word.
        /// </summary>
        internal TSqlUnicodeCharacterStringKeyword(string text, TSqlUnicodeCharacterString kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }        
        /// <summary>
        /// Emit path: builds from the kind alone, with no source text.
        /// </summary>
        internal TSqlUnicodeCharacterStringKeyword(TSqlUnicodeCharacterString kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Implicit conversion from TSqlUnicodeCharacterString through TSqlEmit.Instance; the cast
        /// to Keyword assumes matching enum values.
        /// </summary>
        public static implicit operator TSqlUnicodeCharacterStringKeyword(TSqlUnicodeCharacterString kind)
        {
            return TSqlEmit.Instance.UnicodeCharacterStringKeyword(kind);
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
            get { return TSqlConstants.UnicodeCharacterStringKeyword; }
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
        /// Must stay unique and unchanged so saved trees of this type can be restored.
        /// </summary>
        private const long uniqueKey = 639276723842742778L;
        /// <summary>
        /// Cached per type at static initialization for NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion // Unique Indexes

        #region Serialization

        /// <summary>
        /// Internal node serializer
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlUnicodeCharacterStringKeyword>
        {
            /// <summary>
            /// Creates the object.
            /// </summary>
            /// <param name="ctx">The CTX.</param>
            /// <returns></returns>
            protected override TSqlUnicodeCharacterStringKeyword CreateObject(SerializerContext ctx)
            {
                // Blank node for the deserializer to populate.
                return new TSqlUnicodeCharacterStringKeyword();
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
