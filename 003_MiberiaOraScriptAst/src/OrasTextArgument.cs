/*
 * Atom holding free text from its creator rather than an enum kind. The constructors pass the
 * string straight to OrasAtom, SEquals compares by text, and an exported Serializer supplies blank
 * instances.
 */
namespace Miberia.Ora.Script.Ast
{
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;
    using Zenletia.Common.Serialization;

    public class OrasTextArgument : OrasAtom, Zenletia.Common.AST.IUnfixedAtom
    {
        protected OrasTextArgument() { }
        internal OrasTextArgument(string value, ref Zenletia.Common.AST.AtomMetadata md) : base(value, ref md) { }
        internal OrasTextArgument(string value, ref Zenletia.Common.AST.EmitMetadata md) : base(value, ref md) { }

        public override bool SEquals(Zenletia.Common.AST.IAst other)
        {
            var sibling = other as OrasTextArgument;
            // Equal when the Text strings match by ordinal comparison. Null or any other type
            // gives false.
            return sibling != null && sibling.Text == this.Text;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.TextArgument;

        /// <summary>
        /// Serializer key, different from every other atom type's key.
        /// </summary>
        private const long uniqueKey = 639276724018064777L;

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasTextArgument>, ISerializerDelegate
        {
            /// <summary>
            /// Returns an empty node that serialization then populates.
            /// </summary>
            protected override OrasTextArgument CreateObject(SerializerContext ctx) { return new OrasTextArgument(); }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
