/*
 * Keyword atom for the GPPartitionOrSubpartitionKeywords kinds. An enum member converts implicitly
 * to an instance from GPEmit.Instance, and the internal constructors pass the kind on as a
 * Keyword, with or without explicit text. The nested serializer is found through the MEF Export
 * attribute, creates a blank instance with the private constructor and is keyed by uniqueKey.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPPartitionOrSubpartitionKeyword : GPKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723828086477;

        /// <summary>
        /// Private, so outside code cannot make a kind-less instance; only the nested serializer
        /// calls it.
        /// </summary>
        private GPPartitionOrSubpartitionKeyword()
            : base()
        { }
        internal GPPartitionOrSubpartitionKeyword(GPPartitionOrSubpartitionKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        internal GPPartitionOrSubpartitionKeyword(string text, GPPartitionOrSubpartitionKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        public static implicit operator GPPartitionOrSubpartitionKeyword(GPPartitionOrSubpartitionKeywords kind)
        {
            return GPEmit.Instance.PartitionOrSubpartitionKeyword(kind);
        }



        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            // Tags the node with the GPConstants entry for this atom type.
            get { return GPConstants.PartitionOrSubpartitionKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<GPPartitionOrSubpartitionKeyword>
        {
            protected override GPPartitionOrSubpartitionKeyword CreateObject(SerializerContext ctx)
            {
                return new GPPartitionOrSubpartitionKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
