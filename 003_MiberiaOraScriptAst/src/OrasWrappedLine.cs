/*
 * Atom carrying one line of text given at construction. It equals another wrapped line when their
 * texts match, and its private Serializer creates blank instances for deserialization.
 */
namespace Miberia.Ora.Script.Ast
{
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;
    using Zenletia.Common.Serialization;

    public class OrasWrappedLine : OrasAtom, Zenletia.Common.AST.IUnfixedAtom
    {
        /// <summary>
        /// Private, so only this class and its nested Serializer can create blank instances.
        /// </summary>
        private OrasWrappedLine() { }
        internal OrasWrappedLine(string value, ref Zenletia.Common.AST.AtomMetadata md) : base(value, ref md) { }
        internal OrasWrappedLine(string value, ref Zenletia.Common.AST.EmitMetadata md) : base(value, ref md) { }

        public override bool SEquals(Zenletia.Common.AST.IAst other)
        {
            var sibling = other as OrasWrappedLine;
            // Null or any other type gives false. Otherwise the two Text strings are compared
            // ordinally.
            return sibling != null && sibling.Text == this.Text;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.WrappedLine;

        /// <summary>
        /// Key returned by the Serializer, distinct from the other atoms' keys.
        /// </summary>
        private const long uniqueKey = 639276724018065068L;

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasWrappedLine>, ISerializerDelegate
        {
            protected override OrasWrappedLine CreateObject(SerializerContext ctx) { return new OrasWrappedLine(); }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
