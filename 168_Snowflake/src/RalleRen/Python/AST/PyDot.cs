/*
 * Represents a dot punctuator node in the Python syntax tree, built from either emit or atom
 * metadata, with a nested serializer that creates blank instances during deserialization.
 */
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyDot : PyPunctuator
    {
        const long uniqueKey = 638309936253424930L;

        /// <summary>
        /// Reached only through the nested serializer's CreateObject.
        /// </summary>
        private PyDot() { }

        internal PyDot(ref EmitMetadata md) : base(Punctuator.Dot, ref md)
        { }
        internal PyDot(ref AtomMetadata md) : base(Punctuator.Dot, ref md)
        { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return PyConstants.Dot; }
        }
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
          get { return nodeIndex; }
        }
        /// <summary>
        /// Computed once during type initialization and returned by NodeIndex.
        /// </summary>
        static readonly int nodeIndex = GetNodeIndex();

        /// <summary>
        /// The MEF Export attribute lets a composition container discover this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        class Serializer : PyPunctuator.Serializer, ISerializerDelegate, IWellKnownDelegate
        {
            protected override PyPunctuator CreateObject(SerializerContext ctx)
            {
                return new PyDot();
            }

            /// <summary>
            /// Returns the fixed uniqueKey constant.
            /// </summary>
            public override long Key { get { return uniqueKey; } }

        }
    }
}
