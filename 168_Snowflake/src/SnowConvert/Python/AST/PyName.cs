/*
 * Identifier atom whose text is its name. It can be created implicitly from a string through
 * PyEmit, and two names are structurally equal when their text matches exactly.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST {
    public class PyName : PyAtom, IUnfixedAtom {
        private const long uniqueKey = 638309936253425330L;

        /// <summary>
        /// Unlike keyword and operator atoms, a name has no enum kind, so only its text goes to the
        /// base.
        /// </summary>
        internal PyName(string value, ref Zenletia.Common.AST.AtomMetadata md) : base(value, ref md) { }
        internal PyName(string value, ref Zenletia.Common.AST.EmitMetadata md) : base(value, ref md) { }
        internal PyName() : base() { }
        /// <summary>
        /// Returns Text unchanged, so the name is exactly what was passed at construction.
        /// </summary>
        public override string GetName() { return this.Text; }

        public static implicit operator PyName(string name) {
            // Any string used where a PyName is expected becomes an emitted name with default
            // comments.
            return CreateFrom(name);
        }

        public static PyName CreateFrom(string name) {
            return PyEmit.Instance.Name(name);
        }

        protected override Zenletia.Common.AST.Atom.Flag Flags { get { return Zenletia.Common.AST.Atom.Flag.IsIdentifier; } }

        /// <summary>
        /// Uses string ==, which compares ordinally and is case-sensitive. For example, "Total" and
        /// "total" are not equal. A null or non-PyName argument gives false.
        /// </summary>
        public override bool SEquals(IAst other) {
            var atom = other as PyName;
            return atom != null && atom.Text == this.Text;
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Name; } }
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Zenletia.Common.AST.Atom.Serializer<PyName> {
            /// <summary>
            /// Uses the internal parameterless constructor, because deserialized names get their
            /// content from the serializer rather than from PyEmit.
            /// </summary>
            protected override PyName CreateObject(SerializerContext ctx) { return new PyName(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
