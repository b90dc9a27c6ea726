/*
 * Atom for a Python keyword, stored as a ushort copy of a Keyword value. The emit and atom
 * constructors both pass the keyword's text and integer kind to PyAtom. SetKind stores the kind
 * and, when asked, returns its text. Structural equality compares kind only.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST {
    public class PyKeyword : PyAtom {
        /// <summary>
        /// Keyword values are stored in 16 bits. SetKind casts whatever int it receives to ushort,
        /// so the value is kept modulo 65536.
        /// </summary>
        private ushort kind;
        private const long uniqueKey = 638309936253425080L;

    	protected PyKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Keyword; } }

        internal PyKeyword(Keyword kind, ref Zenletia.Common.AST.EmitMetadata md) :
            base(EnumValues.GetText(kind), (int) kind, ref md) { }
        internal PyKeyword(Keyword kind, ref Zenletia.Common.AST.AtomMetadata md) :
            base(EnumValues.GetText(kind), (int) kind, ref md) { }

        [ExcludeFromCodeCoverage]
        public Keyword Kind { get { return (Keyword) kind; } }

        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return kind; } }
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText) {
            kind = (ushort) value;
            if (!getText) return null;
            return EnumValues.ToText((Keyword) kind);
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other) {
            var atom = other as PyKeyword;
            return atom != null && atom.kind == kind;
        }
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Protected so subclasses such as PyIfKeyword can derive their serializers from it, each
        /// overriding CreateObject and Key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Zenletia.Common.AST.Atom.Serializer<PyKeyword> {
            protected override PyKeyword CreateObject(SerializerContext ctx) { return new PyKeyword(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
