/*
 * Punctuator atom fixed to Punctuator.Pipe, with its own AST type, node index and serializer key.
 * PyEmit registers its Pipe factory as the separator source for PyPipe.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST {
    public class PyPipe : PyPunctuator {
        private const long uniqueKey = 638309936253425560L;
        /// <summary>
        /// Private, but reachable by the nested serializer, which is the only code here that
        /// creates a PyPipe without metadata.
        /// </summary>
        private PyPipe() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.Pipe; } }
        /// <summary>
        /// Both constructors pass Punctuator.Pipe to PyPunctuator, so a PyPipe cannot hold any
        /// other punctuator.
        /// </summary>
        internal PyPipe(ref Zenletia.Common.AST.EmitMetadata md) :
            base(Punctuator.Pipe, ref md) { }
        internal PyPipe(ref Zenletia.Common.AST.AtomMetadata md) :
            base(Punctuator.Pipe, ref md) { }

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Extends PyPunctuator's serializer and overrides only creation and the key, so pipes are
        /// read back as PyPipe rather than PyPunctuator.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : PyPunctuator.Serializer {
            protected override PyPunctuator CreateObject(SerializerContext ctx) { return new PyPipe(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
