/*
 * Defines a Python leaf token whose name and equality both come from its text; any string converts
 * to it implicitly through PyEmit.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Snowflake.SnowConvert.Python.AST
{
    public class PyMagicName : PyAtom, IAtom, IAst, IVisitable<IAst>, ILocatable, IUnfixedAtom
    {
        private const long uniqueKey = 638671672215689770L;

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// Private parameterless constructor, reached only from within the class, as the nested
        /// Serializer does.
        /// </summary>
        private PyMagicName()
        {
        }

        internal PyMagicName(string value, ref AtomMetadata md)
          : base(value, ref md)
        {
        }

        internal PyMagicName(string value, ref EmitMetadata md)
          : base(value, ref md)
        {
        }

        public override string GetName() => this.Text;

        /// <summary>
        /// A string used where a PyMagicName is expected is turned into a token by CreateFrom.
        /// </summary>
        public static implicit operator PyMagicName(string name) => PyMagicName.CreateFrom(name);

        public static PyMagicName CreateFrom(string name)
        {
            // The token is emitted with a default Comments value, not with comments from the
            // caller.
            return PyEmit.Instance.MagicName(name, default(Comments));
        }

        /// <summary>
        /// Flags the atom as Unfixed, in line with the IUnfixedAtom interface it implements.
        /// </summary>
        protected override Atom.Flag Flags => Atom.Flag.Unfixed;

        /// <summary>
        /// Equal only when the other node is also a PyMagicName with the same Text.
        /// </summary>
        public override bool SEquals(IAst other)
        {
            return other is PyMagicName pyMagicName && pyMagicName.Text == this.Text;
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => PyMagicName.nodeIndex;

        [ExcludeFromCodeCoverage]
        protected override int AstType => PyConstants.MagicName;

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Atom.Serializer<PyMagicName>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override PyMagicName CreateObject(SerializerContext ctx)
            {
                return new PyMagicName();
            }

            public override long Key => PyMagicName.uniqueKey;
        }
    }
}
