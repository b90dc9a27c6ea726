/*
 * Quoted literal atom for the string form tagged AllLiteralKind.MDString. It mirrors PyLSString,
 * except that the emit path converts text with LiteralValueExt.ToLString and the serializer key
 * differs.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST {
    public class PyLString : PyLiteral {
        private const long uniqueKey = 638309936253425250L;
        protected PyLString() { }

        /// <summary>
        /// The parsed text is kept unchanged, tagged MDString.
        /// </summary>
        internal PyLString(string value, ref Zenletia.Common.AST.AtomMetadata md) :
            base(value, AllLiteralKind.MDString, ref md) { }

        /// <summary>
        /// The empty string is passed as ToLString's second argument, just as PyLSString's emit
        /// constructor does.
        /// </summary>
        internal PyLString(string value, ref Zenletia.Common.AST.EmitMetadata md) :
            base(LiteralValueExt.ToLString(value, ""), ref md) { }

        protected override Zenletia.Common.AST.Atom.Flag Flags {
            get { return Zenletia.Common.AST.Atom.Flag.IsQuoted; }
        }

        /// <summary>
        /// A string assigned to a PyLString becomes an emitted atom through
        /// PyEmit.Instance.LString, with no comments attached.
        /// </summary>
        public static implicit operator PyLString(string value) {
            return PyEmit.Instance.LString(value);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.LString; } }
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : PyLiteral.Serializer {
            protected override PyLiteral CreateObject(SerializerContext ctx) { return new PyLString(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
