/*
 * Represents a TSqlRecoveryNorecoveryPartial value as a TSqlKeyword atom marked IUnfixedAtom.
 * Construction with text uses AtomMetadata, and construction without text uses EmitMetadata. Both
 * cast the kind to Keyword for the base. The class reports TSqlConstants.RecoveryNorecoveryKeyword
 * as its AST type and a node index fixed at static initialization.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlRecoveryNorecoveryKeyword
    /// </summary>
    public class TSqlRecoveryNorecoveryKeyword : TSqlKeyword
    , IUnfixedAtom
    
    {
        #region Constructors and Initializers

        protected TSqlRecoveryNorecoveryKeyword() { }

        internal TSqlRecoveryNorecoveryKeyword(string text, TSqlRecoveryNorecoveryPartial kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }

        internal TSqlRecoveryNorecoveryKeyword(TSqlRecoveryNorecoveryPartial kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        /// <summary>
        /// Allows a TSqlRecoveryNorecoveryPartial value to be assigned directly to a variable of
        /// this type, with TSqlEmit.Instance building the node.
        /// </summary>
        public static implicit operator TSqlRecoveryNorecoveryKeyword(TSqlRecoveryNorecoveryPartial kind)
        {
            return TSqlEmit.Instance.RecoveryNorecoveryKeyword(kind);
        }

        #endregion

        #region Ast definitions


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.RecoveryNorecoveryKeyword;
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

        /// <summary>
        /// MEF exports this nested class as an ISerializerDelegate. Its CreateObject ignores the
        /// context and returns an empty node.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlRecoveryNorecoveryKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TSqlRecoveryNorecoveryKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlRecoveryNorecoveryKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Unique Id


        /// <summary>
        /// Key for this serializer; it differs from each other key in these files.
        /// </summary>
        private const long uniqueKey = 639276723842740773L;

        #endregion
    }
}
