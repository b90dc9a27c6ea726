/*
 * Keyword node holding a ParameterKindEnum value, in the same pattern as the other keyword atoms.
 * The enum is cast to Keyword for the base, OrasEmit.Instance builds nodes for the implicit
 * conversion, and an exported Serializer supplies blank instances under uniqueKey.
 */
namespace Miberia.Ora.Script.Ast
{
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;
    using Zenletia.Common.Serialization;

    public class OrasParameterKind : OrasKeyword, Zenletia.Common.AST.IUnfixedAtom
    {
        /// <summary>
        /// This overload passes no text to the base, unlike the AtomMetadata overload below, which
        /// forwards the text its caller gives.
        /// </summary>
        internal OrasParameterKind(ParameterKindEnum kind, ref Zenletia.Common.AST.EmitMetadata md)
            : base((Keyword)kind, ref md) { }

        internal OrasParameterKind(string text, ParameterKindEnum kind, ref Zenletia.Common.AST.AtomMetadata md)
            : base(text, (Keyword)kind, ref md) { }

        protected OrasParameterKind() { }

        public static implicit operator OrasParameterKind(ParameterKindEnum kind)
        {
            // Comments start empty.
            return OrasEmit.Instance.ParameterKind(kind, new Zenletia.Common.AST.Comments { });
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.ParameterKind;

        private const long uniqueKey = 639276724018063232L;

        /// <summary>
        /// Set once when the type initializes, from Atom.GetNodeIndex, and returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasParameterKind>, ISerializerDelegate
        {
            protected override OrasParameterKind CreateObject(SerializerContext ctx)
            { return new OrasParameterKind(); }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
