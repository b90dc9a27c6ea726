/*
 * Represents a FlowInterruptionAction as a keyword atom. The enum is cast to Keyword and stored
 * through SqlKeyword, and the implicit conversion builds nodes via SqlEmit.Instance with no
 * comments attached. Unlike most sibling keyword classes, its parameterless constructor is
 * private.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;

namespace Miberia.AnsiSql.AST
{
    public class SqlFlowInterruptionAction : SqlKeyword
    {
        private const long uniqueKey = 639276723486645368L;

        #region Factory methods
        internal SqlFlowInterruptionAction(FlowInterruptionAction action, ref EmitMetadata metadata) : base((Keyword)action, ref metadata) { }
        internal SqlFlowInterruptionAction(string text, FlowInterruptionAction action, ref AtomMetadata metadata) : base(text, (Keyword)action, ref metadata) { }
        /// <summary>
        /// Still reachable from the nested Serializer, because a nested type may use private
        /// members of its containing type.
        /// </summary>
        private SqlFlowInterruptionAction() : base() { }
        public static implicit operator SqlFlowInterruptionAction(FlowInterruptionAction action)
        {
            return SqlEmit.Instance.FlowInterruptionAction(action, default(Comments));
        }
        #endregion

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SqlConstants.FlowInterruptionAction; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<SqlFlowInterruptionAction>
        {
            protected override SqlFlowInterruptionAction CreateObject(Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new SqlFlowInterruptionAction();
            }
            /// <summary>
            /// Returns uniqueKey, the value that tells this serializer apart from the ones in the
            /// other keyword classes.
            /// </summary>
            public override long Key { get { return uniqueKey; } }
        }
    }
}
