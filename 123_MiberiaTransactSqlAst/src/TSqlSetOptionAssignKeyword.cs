/*
 * Wraps a TSqlSetOptionAssignEnum value as a TSqlKeyword atom marked IUnfixedAtom. Its
 * constructors cast the kind to Keyword, so the base receives the enum's underlying number
 * unchecked. An implicit operator lets the enum be used where this node is expected by calling
 * TSqlEmit.Instance. A nested Serializer exported for MEF restores nodes starting from an empty
 * instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;

namespace Miberia.Transact.Sql.Ast
{
    /// <summary>
    /// class TSqlSetOptionAssignKeyword
    /// </summary>
    public class TSqlSetOptionAssignKeyword : TSqlKeyword
    , IUnfixedAtom
    
    {
        #region Constructors and Initializers

        protected TSqlSetOptionAssignKeyword() { }

        internal TSqlSetOptionAssignKeyword(string text, TSqlSetOptionAssignEnum kind, ref AtomMetadata md)
        : base(text, (Keyword)kind, ref md)
        { }

        /// <summary>
        /// No text argument here, unlike the AtomMetadata overload above.
        /// </summary>
        internal TSqlSetOptionAssignKeyword(TSqlSetOptionAssignEnum kind, ref EmitMetadata md)
        : base((Keyword)kind, ref md)
        { }

        public static implicit operator TSqlSetOptionAssignKeyword(TSqlSetOptionAssignEnum kind)
        {
            return TSqlEmit.Instance.SetOptionAssignKeyword(kind);
        }

        #endregion

        #region Ast definitions


        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get
            {
                return TSqlConstants.SetOptionAssignKeyword;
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
        /// Computed once per class by Atom.GetNodeIndex and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion

        #region Serialization

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<TSqlSetOptionAssignKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            /// <summary>
            /// The context is unused; each call returns a new empty node.
            /// </summary>
            protected override TSqlSetOptionAssignKeyword CreateObject(SerializerContext ctx)
            {
                return new TSqlSetOptionAssignKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }

        #endregion

        #region Unique Id


        /// <summary>
        /// Exposed by Serializer.Key and different from every other key in these files.
        /// </summary>
        private const long uniqueKey = 639276723842741736L;

        #endregion
    }
}
