/*
 * Represents a get or set accessor keyword as a leaf node of the JavaScript syntax tree. The kind
 * is kept in a ushort and exposed both as the AccessorKind enum and, through IntKind and SetKind,
 * as a raw int for the shared Atom code. SetKind can also return the keyword's text through
 * EnumValues. SEquals compares only that kind. The exported nested Serializer rebuilds instances
 * through the private parameterless constructor and does not write their text.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;
using Zenletia.Common;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Zenletia.JavaScript.AST
{
    public class JSAccessorKind : Atom, IJSAtom
    {
        private static readonly Nil InitToken = JSLanguageServices.InitToken;

        private JSAccessorKind() { }

        internal JSAccessorKind(AccessorKind kind, ref EmitMetadata md) : base((int)kind, ref md) { }

        internal JSAccessorKind(AccessorKind kind, ref AtomMetadata md) : base((int)kind, ref md) { }

        private static readonly int nodeIndex = GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int AstType => JSConstants.AccessorKind;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [ExcludeFromCodeCoverage]
        public AccessorKind Kind => (AccessorKind)kind;

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get => kind;
        }
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            // When getText is false this returns null instead of the keyword text; the kind is
            // stored either way.
            return getText ? EnumValues.ToText((AccessorKind)kind) : default;
        }

        private const long uniqueKey = 635931956092602736L;

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Two accessor atoms are equal whenever their kinds match; nothing else about the
            // nodes is compared.
            return other is JSAccessorKind k && k.kind == kind;
        }

        [Export(typeof(ISerializerDelegate))] new class Serializer : Atom.Serializer<JSAccessorKind>
        {
            protected override bool SerializeText => false;
            protected override JSAccessorKind CreateObject(SerializerContext ctx) => new JSAccessorKind();
            public override long Key => uniqueKey;
        }

        private ushort kind;
    }
}
