/*
 * Keyword atom for a WheneverErrorKindEnum value. It follows the keyword-atom pattern: the enum is
 * cast to Keyword in the constructors, the implicit conversion calls
 * OrasEmit.Instance.WheneverErrorKind with empty comments, and a nested exported Serializer keyed
 * by uniqueKey creates blank nodes.
 */
namespace Miberia.Ora.Script.Ast
{
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;
    using Zenletia.Common.Serialization;

    public class OrasWheneverErrorKind : OrasKeyword, Zenletia.Common.AST.IUnfixedAtom
    {
        protected OrasWheneverErrorKind() { }
        internal OrasWheneverErrorKind(WheneverErrorKindEnum kind, ref Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        /// <summary>
        /// Keeps the caller's text, while the EmitMetadata overload passes none.
        /// </summary>
        internal OrasWheneverErrorKind(string text, WheneverErrorKindEnum kind, ref Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        public static implicit operator OrasWheneverErrorKind(WheneverErrorKindEnum kind)
        {
            return OrasEmit.Instance.WheneverErrorKind(kind, new Zenletia.Common.AST.Comments { });
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.WheneverErrorKind;

        /// <summary>
        /// Unique key returned by the Serializer.
        /// </summary>
        private const long uniqueKey = 639276724018064938L;

        /// <summary>
        /// Determined once per type and exposed through NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasWheneverErrorKind>, ISerializerDelegate
        {
            protected override OrasWheneverErrorKind CreateObject(SerializerContext ctx) { return new OrasWheneverErrorKind(); }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
