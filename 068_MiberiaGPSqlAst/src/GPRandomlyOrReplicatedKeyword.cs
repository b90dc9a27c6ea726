/*
 * Keyword atom for GPRandomlyOrReplicatedKeywords. An enum member converts implicitly into an
 * instance built by GPEmit.Instance, and the internal constructors forward the kind as a Keyword.
 * Deserialization goes through the exported nested serializer, which starts from a blank instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPRandomlyOrReplicatedKeyword : GPKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723828086681;

        /// <summary>
        /// Reachable only inside the class, which here means the serializer's CreateObject.
        /// </summary>
        private GPRandomlyOrReplicatedKeyword()
            : base()
        { }
        internal GPRandomlyOrReplicatedKeyword(GPRandomlyOrReplicatedKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// Used when the source text is known; the kind's integer value is reinterpreted as a
        /// Keyword.
        /// </summary>
        internal GPRandomlyOrReplicatedKeyword(string text, GPRandomlyOrReplicatedKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        public static implicit operator GPRandomlyOrReplicatedKeyword(GPRandomlyOrReplicatedKeywords kind)
        {
            return GPEmit.Instance.RandomlyOrReplicatedKeyword(kind);
        }



        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return GPConstants.RandomlyOrReplicatedKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Assigned once by Atom.GetNodeIndex when the type initializes; all instances share it.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<GPRandomlyOrReplicatedKeyword>
        {
            protected override GPRandomlyOrReplicatedKeyword CreateObject(SerializerContext ctx)
            {
                return new GPRandomlyOrReplicatedKeyword();
            }

            public override long Key
            {
                // Ties serialized data to this class; the value differs from every other key in
                // these files.
                get { return uniqueKey; }
            }
        }
    }
}
