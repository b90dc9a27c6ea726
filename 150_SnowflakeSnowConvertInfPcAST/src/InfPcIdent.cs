// Added: the PowerCenter AST's identifier token (InfPcIdent) that its node classes, InfPcEmit and the delegate provider use but the
// first commit does not hold; written from those callers after the DTSX AST's DtsxIdent (037).
using System.ComponentModel.Composition;

using System.Diagnostics.CodeAnalysis;

using SA = Zenletia.Common.AST;

namespace Snowflake.SnowConvert.InfPc.AST
{
    public class InfPcIdent : InfPcAtom, SA.IUnfixedAtom, SA.Interfaces.IIdentifier
    {
        /// <summary>
        /// Serialization key for this node type; it must stay unique among serializers and
        /// unchanged, or stored trees stop loading.
        /// </summary>
        const long uniqueKey = 639276723730872002L;
        private InfPcIdent() { }

        internal InfPcIdent (string value, ref SA.AtomMetadata md) : base(value, ref md) { }
        internal InfPcIdent (string value, SA.EmitMetadata md) : base(value, ref md) { }

        /// <summary>
        /// Identifiers are equal by text alone, compared case-sensitively with ordinal string
        /// equality.
        /// </summary>
        public override bool SEquals (SA.IAst other) =>
            other is InfPcIdent ident && ident.Text == Text;

        static readonly int nodeIndex = SA.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int AstType => InfPcConstants.Ident;
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /* #region (de)serialization */
        [Export(typeof(Zenletia.Common.Serialization.ISerializerDelegate))]
        class Serializer : SA.Atom.Serializer<InfPcIdent>
        {
            /// <summary>
            /// The parameterless constructor exists for the serializer, which fills the fields
            /// afterwards.
            /// </summary>
            protected override InfPcIdent CreateObject(Zenletia.Common.Serialization.SerializerContext ctx) => new InfPcIdent();
            public override long Key => uniqueKey;
        }

        /* #endregion */
    }
}
