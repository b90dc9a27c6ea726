/*
 * Keyword atom whose kind is WithWithoutKeyword rather than a GP-prefixed enum. Implicit
 * conversion obtains the node from GPEmit.Instance, the internal constructors forward the kind as
 * a Keyword, and an exported serializer with its own uniqueKey rebuilds instances.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPWithWithoutKeyword : GPKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723828086974;

        private GPWithWithoutKeyword()
            : base()
        { }
        /// <summary>
        /// The kind's integer value is passed unchanged as a Keyword, so the base sees the Keyword
        /// with that same number.
        /// </summary>
        internal GPWithWithoutKeyword(WithWithoutKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        internal GPWithWithoutKeyword(string text, WithWithoutKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        public static implicit operator GPWithWithoutKeyword(WithWithoutKeyword kind)
        {
            return GPEmit.Instance.WithWithoutKeyword(kind);
        }



        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return GPConstants.WithWithoutKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Read once per type at static initialization and returned by NodeIndex for every
        /// instance.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<GPWithWithoutKeyword>
        {
            protected override GPWithWithoutKeyword CreateObject(SerializerContext ctx)
            {
                return new GPWithWithoutKeyword();
            }

            /// <summary>
            /// Key identifying this serializer; it differs from the other atoms' keys in these
            /// files.
            /// </summary>
            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
