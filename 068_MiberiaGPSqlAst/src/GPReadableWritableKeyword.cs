/*
 * Keyword atom for GPReadableWritableKeywords, following the same plan as the other GPKeyword
 * subclasses here. Implicit conversion asks GPEmit.Instance for the node, the internal
 * constructors hand the kind to GPKeyword as a Keyword, and an exported serializer rebuilds
 * instances.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPReadableWritableKeyword : GPKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723828086781;

        private GPReadableWritableKeyword()
            : base()
        { }
        /// <summary>
        /// No text is given here; only the kind and emit metadata reach the base.
        /// </summary>
        internal GPReadableWritableKeyword(GPReadableWritableKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        internal GPReadableWritableKeyword(string text, GPReadableWritableKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        public static implicit operator GPReadableWritableKeyword(GPReadableWritableKeywords kind)
        {
            return GPEmit.Instance.ReadableWritableKeyword(kind);
        }



        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Returns a fixed GPConstants value, while NodeIndex comes from Atom.GetNodeIndex at
            // run time.
            get { return GPConstants.ReadableWritableKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        /// <summary>
        /// The MEF Export attribute lets a composition container find this serializer as an
        /// ISerializerDelegate.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<GPReadableWritableKeyword>
        {
            protected override GPReadableWritableKeyword CreateObject(SerializerContext ctx)
            {
                return new GPReadableWritableKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
