/*
 * Wraps a value of TSqlQueryHintOptions as a TSqlKeyword atom that also carries the IUnfixedAtom
 * marker. Both internal constructors cast the value to Keyword, a plain numeric conversion, so the
 * base class sees the enum's underlying number. The implicit conversion hands creation to
 * TSqlEmit.Instance. The nested Serializer, exported for MEF, rebuilds nodes from an empty
 * instance and identifies itself by uniqueKey.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlQueryHintOptionKeyword
    /// </summary>
    public class TSqlQueryHintOptionKeyword : TSqlKeyword
    , IUnfixedAtom
    
    {
        #region Constructors and Initializers

        protected TSqlQueryHintOptionKeyword() { }

        internal TSqlQueryHintOptionKeyword(string text, TSqlQueryHintOptions kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }

        internal TSqlQueryHintOptionKeyword(TSqlQueryHintOptions kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        /// <summary>
        /// Lets a TSqlQueryHintOptions value be written where this node type is expected. Whatever
        /// TSqlEmit returns is passed through unchanged.
        /// </summary>
        public static implicit operator TSqlQueryHintOptionKeyword(TSqlQueryHintOptions kind)
        {
            return TSqlEmit.Instance.QueryHintOptionKeyword(kind);
        }

        #endregion

        #region Ast definitions


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.QueryHintOptionKeyword;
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

        /// <summary>
        /// Set once during static initialization and returned by NodeIndex for every instance.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlQueryHintOptionKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TSqlQueryHintOptionKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlQueryHintOptionKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Unique Id


        /// <summary>
        /// Returned by Serializer.Key; no two serializers in these files share a key.
        /// </summary>
        private const long uniqueKey = 639276723842740105L;

        #endregion
    }
}
