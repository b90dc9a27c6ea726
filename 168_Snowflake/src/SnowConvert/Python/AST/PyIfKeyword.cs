/*
 * A keyword atom fixed to Keyword.If. It has its own AST type constant, node index and serializer
 * key, so it can be told apart from a plain PyKeyword when read back.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.SnowConvert.Python.AST {
    public class PyIfKeyword : PyKeyword {
        /// <summary>
        /// The serializer's Key reports this value to identify PyIfKeyword. It differs from
        /// PyKeyword's key.
        /// </summary>
        private const long uniqueKey = 638309936253425010L;

    	public PyIfKeyword() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return PyConstants.IfKeyword; } }

        /// <summary>
        /// Both constructors pass Keyword.If to PyKeyword, which derives the atom's text and
        /// integer kind from it.
        /// </summary>
        internal PyIfKeyword(ref Zenletia.Common.AST.EmitMetadata md) : 
            base(Keyword.If, ref md) { }
        internal PyIfKeyword(ref Zenletia.Common.AST.AtomMetadata md) : 
            base(Keyword.If, ref md) { }

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Extends PyKeyword's serializer and overrides only object creation and the key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : PyKeyword.Serializer {
            protected override PyKeyword CreateObject(SerializerContext ctx) { return new PyIfKeyword(); }
            public override long Key { get { return uniqueKey; } }
        }
    }
}
