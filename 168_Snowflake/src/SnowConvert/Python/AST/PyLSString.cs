/*
 * Quoted literal atom for one string form. Atoms built from parsed input keep the raw text tagged
 * AllLiteralKind.MSString. Atoms built for emission turn the text into a LiteralValue through
 * LiteralValueExt.ToLSString.
 */
using System;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST {
    public class PyLSString : PyLiteral {
        private const long uniqueKey = 638309936253425170L;
        private PyLSString() { }

        /// <summary>
        /// The text is stored as given and is not converted, unlike in the emit constructor below.
        /// </summary>
        internal PyLSString(string text, ref Zenletia.Common.AST.AtomMetadata md) :
            base(text, AllLiteralKind.MSString, ref md) { }

        internal PyLSString(string text, ref Zenletia.Common.AST.EmitMetadata md) :
            base(LiteralValueExt.ToLSString(text, ""), ref md) { }

        protected override Zenletia.Common.AST.Atom.Flag Flags {
            get { return Zenletia.Common.AST.Atom.Flag.IsQuoted; }
        }

        /// <summary>
        /// Goes through PyEmit.Instance.LSString, so the result carries emit metadata and default
        /// comments.
        /// </summary>
        public static implicit operator PyLSString(string value) {
            return PyEmit.Instance.LSString(value);
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.LSString; } }
        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : PyLiteral.Serializer {
            protected override PyLiteral CreateObject(SerializerContext ctx) { return new PyLSString(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
