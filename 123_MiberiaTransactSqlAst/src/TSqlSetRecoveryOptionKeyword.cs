/*
 * Represents a TSqlRecoveryOptionEnum value as a TSqlKeyword node with the IUnfixedAtom marker.
 * Each internal constructor casts the kind to Keyword before the base call, one passing text with
 * AtomMetadata and one passing EmitMetadata. The implicit operator asks
 * TSqlEmit.Instance.SetRecoveryOptionKeyword for the node. A MEF-exported Serializer rebuilds
 * nodes from an empty instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlSetRecoveryOptionKeyword
    /// </summary>
    public class TSqlSetRecoveryOptionKeyword : TSqlKeyword
    , IUnfixedAtom
    
    {
        #region Constructors and Initializers

        protected TSqlSetRecoveryOptionKeyword() { }

        internal TSqlSetRecoveryOptionKeyword(string text, TSqlRecoveryOptionEnum kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }

        internal TSqlSetRecoveryOptionKeyword(TSqlRecoveryOptionEnum kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        public static implicit operator TSqlSetRecoveryOptionKeyword(TSqlRecoveryOptionEnum kind)
        {
            return TSqlEmit.Instance.SetRecoveryOptionKeyword(kind);
        }

        #endregion

        #region Ast definitions


        /// <summary>
        /// Returns TSqlConstants.SetRecoveryOptionKeyword for every instance, whatever its kind.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.SetRecoveryOptionKeyword;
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
        /// Filled once at static initialization; all instances share it through NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlSetRecoveryOptionKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// Ignores the context and returns a fresh empty node.
            /// </summary>
            protected override TSqlSetRecoveryOptionKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlSetRecoveryOptionKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Unique Id


        /// <summary>
        /// Serializer.Key returns this constant, distinct from the keys of the other serializers in
        /// these files.
        /// </summary>
        private const long uniqueKey = 639276723842741971L;

        #endregion
    }
}
