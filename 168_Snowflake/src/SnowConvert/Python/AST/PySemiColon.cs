/*
 * Specialises the punctuator to the SemiColon kind. It gives that kind its own AST type, node
 * index and serializer key, so semicolons keep their own type when they are serialized and read
 * back.
 */
using System.Diagnostics.CodeAnalysis;
using System.ComponentModel.Composition;

using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Serialization;

namespace Snowflake.SnowConvert.Python.AST
{
    /// <summary>
    /// Punctuator node (SemiColon)
    /// </summary>
    public class PySemiColon
        : PyPunctuator
    {
        public PySemiColon() : base()
        {
        }

        internal PySemiColon(ref EmitMetadata md)
            : base(Punctuator.SemiColon, ref md)
        {
        }

        internal PySemiColon(ref AtomMetadata md)
            : base(Punctuator.SemiColon, ref md)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.SemiColon;

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        /// <summary>
        /// Separate from PyPunctuator's index, so semicolons report their own NodeIndex.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        const long uniqueKey = 638309936253425730L;

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : PyPunctuator.Serializer
        {
            /// <summary>
            /// Overriding CreateObject makes deserialized data come back as PySemiColon rather than
            /// as a plain PyPunctuator.
            /// </summary>
            protected override PyPunctuator CreateObject(SerializerContext ctx) => 
                new PySemiColon();

            public override long Key => uniqueKey;
        }
    }
}
