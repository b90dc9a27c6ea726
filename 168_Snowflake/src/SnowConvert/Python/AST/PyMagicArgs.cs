/*
 * Defines a Python leaf token whose equality depends only on its text, with a serializer
 * registered under its own key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyMagicArgs : PyAtom, IAtom, IAst, IVisitable<IAst>, ILocatable, IUnfixedAtom
    {
        private const long uniqueKey = 638671100230178970L;

        /// <summary>
        /// Index taken once per type from Atom.GetNodeIndex when the class is initialized, and
        /// returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        protected PyMagicArgs()
        {
        }

        internal PyMagicArgs(string value, ref EmitMetadata md)
          : base(value, ref md)
        {
        }

        internal PyMagicArgs(string value, ref AtomMetadata md)
          : base(value, ref md)
        {
        }

        /// <summary>
        /// Two tokens are equal only when both are PyMagicArgs with the same Text; location and
        /// other metadata are not compared.
        /// </summary>
        public override bool SEquals(IAst other)
        {
            return other is PyMagicArgs pyMagicArgs && pyMagicArgs.Text == this.Text;
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => PyMagicArgs.nodeIndex;

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.MagicArgs;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<PyMagicArgs>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override PyMagicArgs CreateObject(SerializerContext ctx)
            {
                // Returns a bare instance from the parameterless constructor, which sets no text
                // itself.
                return new PyMagicArgs();
            }

            public override long Key => PyMagicArgs.uniqueKey;
        }
    }
}
