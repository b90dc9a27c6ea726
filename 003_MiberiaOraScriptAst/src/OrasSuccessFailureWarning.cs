/*
 * Keyword atom for a SuccessFailureWarningEnum value. The constructors cast the value to Keyword
 * for the base, and an implicit conversion from the enum builds nodes through OrasEmit.Instance. A
 * nested Serializer, exported as an ISerializerDelegate, provides blank instances identified by
 * uniqueKey.
 */
namespace Miberia.Ora.Script.Ast
{
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;
    using Zenletia.Common.Serialization;

    public class OrasSuccessFailureWarning : OrasKeyword, Zenletia.Common.AST.IUnfixedAtom
    {
        /// <summary>
        /// The blank node that the Serializer's CreateObject returns before it is filled.
        /// </summary>
        protected OrasSuccessFailureWarning() { }
        internal OrasSuccessFailureWarning(SuccessFailureWarningEnum kind, ref Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal OrasSuccessFailureWarning(string text, SuccessFailureWarningEnum kind, ref Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        public static implicit operator OrasSuccessFailureWarning(SuccessFailureWarningEnum kind)
        {
            // Comments start empty for converted values.
            return OrasEmit.Instance.SuccessFailureWarning(kind, new Zenletia.Common.AST.Comments { });
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.SuccessFailureWarning;

        /// <summary>
        /// Must stay different from the other atom types' keys.
        /// </summary>
        private const long uniqueKey = 639276724018064618L;

        /// <summary>
        /// Assigned once from Atom.GetNodeIndex when the type initializes.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasSuccessFailureWarning>, ISerializerDelegate
        {
            protected override OrasSuccessFailureWarning CreateObject(SerializerContext ctx) { return new OrasSuccessFailureWarning(); }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
