namespace Miberia.Transact.Sql.Ast 
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Visitor;
    using System.ComponentModel.Composition;


    /// <summary>
    /// Desc class <c>TSqlTableHintKeyword</c>:
    /// Represents the TSql syntax node <c>TableHintKeyword</c>.
    /// Generated from the following antlr fragment:
    /// <code lang="antlr">
    /// grammar Transact;
    /// tableHintKeyword
    /// :
    /// 	kFASTFIRSTROW | kHOLDLOCK | kINDEX | kKEEPIDENTITY | kKEEPDEFAULTS | kNOEXPAND | kREPEATABLEREAD | kREADCOMMITTED | kREADCOMMITTEDLOCK | kREADPAST | kREADUNCOMMITTED | kROWLOCK | kSERIALIZABLE | kSNAPSHOT | kSPATIAL_WINDOW_MAX_CELLS | kTABLOCK | kTABLOCKX | kUPDLOCK | kXLOCK
    /// ;
    /// </code>
    /// </summary>
    public class TSqlTableHintKeyword : TSqlKeyword
    {
        /// <summary>
        /// Reserved for the serializer, which restores fields after constructing.
        /// </summary>
        protected TSqlTableHintKeyword()
        {
        }
        /// <summary>
        /// Parser path keeping source text; the TSqlTableHintKeywordEnum cast to Keyword relies on
        /// both enums sharing values.
        /// </summary>
        internal TSqlTableHintKeyword(string text, TSqlTableHintKeywordEnum kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }        
        /// <summary>
        /// Emit path: the kind is given, without source text.
        /// </summary>
        internal TSqlTableHintKeyword(TSqlTableHintKeywordEnum kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Converts a TSqlTableHintKeywordEnum value into a node via the TSqlEmit singleton, so any
        /// setup it does applies here too.
        /// </summary>
        public static implicit operator TSqlTableHintKeyword(TSqlTableHintKeywordEnum kind)
        {
            return TSqlEmit.Instance.TableHintKeyword(kind);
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
            get { return TSqlConstants.TableHintKeyword; }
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
        /// Key written with saved trees of this type; it must not change and must not clash with
        /// another node's key, or loading fails or picks the wrong type.
        /// </summary>
        private const long uniqueKey = 639276723842742611L;
        /// <summary>
        /// Obtained once when the type initializes and cached for NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = GetNodeIndex();
        #endregion // Unique Indexes

        #region Serialization

        /// <summary>
        /// Internal node serializer
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlTableHintKeyword>
        {
            /// <summary>
            /// Creates the object.
            /// </summary>
            /// <param name="ctx">The CTX.</param>
            /// <returns></returns>
            protected override TSqlTableHintKeyword CreateObject(SerializerContext ctx)
            {
                // Empty object; its state comes from the serialized data afterwards.
                return new TSqlTableHintKeyword();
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
