/*
 * Atom for a Python operator, stored as a ushort copy of an Operator value, plus the PyOr subclass
 * fixed to Operator.Or. Explicit casts re-read the atom's text as a binary or unary operator
 * through the lookup helpers on PyBinaryOperator and PyUnaryOperator. Structural equality compares
 * kind only. Each class has its own serializer key, and PyOr's serializer derives from the
 * protected PyOperator serializer.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST {
    public class PyOperator : PyAtom {
        /// <summary>
        /// Same 16-bit storage as PyKeyword. SetKind truncates the int it receives to ushort.
        /// </summary>
        private ushort kind;
        private const long uniqueKey = 638309936253425410L;

        protected PyOperator() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Operator; } }

        /// <summary>
        /// The stored text is EnumValues.GetText of the kind, and that text is what the explicit
        /// casts below look up.
        /// </summary>
        internal PyOperator(Operator kind, ref Zenletia.Common.AST.EmitMetadata md) :
            base(EnumValues.GetText(kind), (int) kind, ref md) { }
        internal PyOperator(Operator kind, ref Zenletia.Common.AST.AtomMetadata md) :
            base(EnumValues.GetText(kind), (int) kind, ref md) { }

        /// <summary>
        /// The conversion goes through Text rather than Kind, so it depends on the operator's text
        /// being known to GetBinaryFromText. A null operand throws when Text is read.
        /// </summary>
        public static explicit operator BinaryOperator(PyOperator kind) {
            return PyBinaryOperator.GetBinaryFromText(kind.Text);
        }
        /// <summary>
        /// Same as the binary cast, with the text looked up by PyUnaryOperator.GetUnaryFromText.
        /// </summary>
        public static explicit operator UnaryOperator(PyOperator kind) {
            return PyUnaryOperator.GetUnaryFromText(kind.Text);
        }
        [ExcludeFromCodeCoverage]
        public Operator Kind { get { return (Operator) kind; } }

        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText) {
            kind = (ushort) value;
            if (!getText) return null;
            return EnumValues.ToText((Operator) kind);
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other) {
            var atom = other as PyOperator;
            return atom != null && atom.kind == kind;
        }
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Protected so PyOr's nested serializer can derive from it and override object creation
        /// and the key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<PyOperator> {
            protected override PyOperator CreateObject(SerializerContext ctx) { return new PyOperator(); }
            public override long Key { get { return uniqueKey; } }
        }
    }

    /// <summary>
    /// Operator atom fixed to Operator.Or, with its own AST type, node index and serializer key.
    /// </summary>
    public class PyOr : PyOperator {
        private const long uniqueKey = 638309936253425490L;

        /// <summary>
        /// Public parameterless constructor, used by the serializer's CreateObject.
        /// </summary>
        public PyOr() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Or; } }

        internal PyOr(ref Zenletia.Common.AST.EmitMetadata md) : 
            base(Operator.Or, ref md) { }
        internal PyOr(ref Zenletia.Common.AST.AtomMetadata md) : 
            base(Operator.Or, ref md) { }

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Private to PyOr. The [Export] attribute registers it as an ISerializerDelegate, and it
        /// produces PyOr objects under PyOr's key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : PyOperator.Serializer {
            protected override PyOperator CreateObject(SerializerContext ctx) { return new PyOr(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
