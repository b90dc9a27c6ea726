/*
 * Keyword atom restricted to the GPListOrRangeKeywords kinds. Converting from the enum makes
 * values through GPEmit, and the exported serializer rebuilds them starting from the empty
 * constructor, identified by uniqueKey.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPListOrRangeKeyword : GPKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Returned as the serializer Key; each serializer in these files uses a different value.
        /// </summary>
        private const long uniqueKey = 639276723828086175;

        private GPListOrRangeKeyword()
            : base()
        { }
        /// <summary>
        /// The cast keeps the integer value, so each kind reaches the base as the Keyword with the
        /// same number.
        /// </summary>
        internal GPListOrRangeKeyword(GPListOrRangeKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        internal GPListOrRangeKeyword(string text, GPListOrRangeKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        public static implicit operator GPListOrRangeKeyword(GPListOrRangeKeywords kind)
        {
            return GPEmit.Instance.ListOrRangeKeyword(kind);
        }



        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return GPConstants.ListOrRangeKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        /// <summary>
        /// Fetched once, when the class is initialized, and then returned by NodeIndex.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<GPListOrRangeKeyword>
        {
            protected override GPListOrRangeKeyword CreateObject(SerializerContext ctx)
            {
                return new GPListOrRangeKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
