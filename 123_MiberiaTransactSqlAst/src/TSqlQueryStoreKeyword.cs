/*
 * Models a keyword from TSqlQueryStoreEnum as a TSqlKeyword node marked IUnfixedAtom. Its
 * constructors cast the kind to Keyword and forward it to the base, one with source text and
 * AtomMetadata, the other with EmitMetadata only. AstType and NodeIndex report fixed per-class
 * values, and the MEF-exported Serializer starts from the protected empty constructor.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlQueryStoreKeyword
    /// </summary>
    public class TSqlQueryStoreKeyword : TSqlKeyword
    , IUnfixedAtom
    
    {
        #region Constructors and Initializers

        protected TSqlQueryStoreKeyword() { }

        /// <summary>
        /// The text is passed on as given. The cast to Keyword does no range check, so any
        /// TSqlQueryStoreEnum number reaches the base.
        /// </summary>
        internal TSqlQueryStoreKeyword(string text, TSqlQueryStoreEnum kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }

        internal TSqlQueryStoreKeyword(TSqlQueryStoreEnum kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        public static implicit operator TSqlQueryStoreKeyword(TSqlQueryStoreEnum kind)
        {
            return TSqlEmit.Instance.QueryStoreKeyword(kind);
        }

        #endregion

        #region Ast definitions


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.QueryStoreKeyword;
            }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get
            {
                return nodeIndex;
            }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlQueryStoreKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// The context argument is not read; each call returns a new, empty instance.
            /// </summary>
            protected override TSqlQueryStoreKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlQueryStoreKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Unique Id


        /// <summary>
        /// Serializer.Key returns this constant, which differs from the other serializers' keys in
        /// these files.
        /// </summary>
        private const long uniqueKey = 639276723842740264L;

        #endregion
    }
}
