/*
 * Keyword atom for GPStartOrEndKeywords, where converting an enum member calls
 * GPEmit.Instance.StartOrEndKeyword. The internal constructors pass the kind to GPKeyword as a
 * Keyword, with or without source text, and the nested serializer recreates instances from the
 * private constructor under uniqueKey.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;

namespace Miberia.GP.Sql.Ast
{
    public class GPStartOrEndKeyword : GPKeyword, IUnfixedAtom
    {
        private const long uniqueKey = 639276723828086872;

        private GPStartOrEndKeyword()
            : base()
        { }
        internal GPStartOrEndKeyword(GPStartOrEndKeywords kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }
        /// <summary>
        /// The kind keeps its integer value and is read as a Keyword: a kind whose number is n
        /// reaches the base as Keyword n.
        /// </summary>
        internal GPStartOrEndKeyword(string text, GPStartOrEndKeywords kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        /// <summary>
        /// Allows writing a GPStartOrEndKeywords member wherever a GPStartOrEndKeyword is needed.
        /// </summary>
        public static implicit operator GPStartOrEndKeyword(GPStartOrEndKeywords kind)
        {
            return GPEmit.Instance.StartOrEndKeyword(kind);
        }



        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return GPConstants.StartOrEndKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<GPStartOrEndKeyword>
        {
            protected override GPStartOrEndKeyword CreateObject(SerializerContext ctx)
            {
                // Gives the serializer a blank instance from the private constructor.
                return new GPStartOrEndKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
