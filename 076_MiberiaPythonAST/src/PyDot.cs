/*
 * Defines the syntax-tree atom for the dot punctuator. Both metadata constructors pass
 * Punctuator.Dot to the base class. The nested Serializer recreates instances through the private
 * parameterless constructor and identifies them by a fixed key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;

namespace Miberia.Python.AST
{
    public class PyDot : global::Miberia.Python.AST.PyPunctuator
    {
        const long uniqueKey = 636625024530539245L;

        /// <summary>
        /// Lets the nested Serializer create an instance without metadata.
        /// </summary>
        private PyDot() { }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int AstType
        {
            get { return global::Miberia.Python.AST.PyConstants.Dot; }
        }

        [global::System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage()]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Computed once when the type is initialized, so every PyDot reports the same index
        /// through NodeIndex.
        /// </summary>
        static readonly int nodeIndex = global::Zenletia.Common.AST.Atom.GetNodeIndex();

        internal PyDot(ref global::Zenletia.Common.AST.EmitMetadata md)
            : base(Punctuator.Dot, ref md)
        {
        }

        internal PyDot(ref Zenletia.Common.AST.AtomMetadata md)
            : base(Punctuator.Dot, ref md)
        {
        }

        /// <summary>
        /// Exported for composition so serialization can find the delegate by its Key.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        class Serializer : global::Miberia.Python.AST.PyPunctuator.Serializer, ISerializerDelegate, IWellKnownDelegate
        {
            protected override global::Miberia.Python.AST.PyPunctuator CreateObject(global::Zenletia.Common.Serialization.SerializerContext ctx)
            {
                return new Miberia.Python.AST.PyDot();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
