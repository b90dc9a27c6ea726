/*
 * Defines a keyword atom whose kind is a DateFormKeyword, cast to the general Keyword when it is
 * passed to the base. Nodes come from TdsEmit, either directly or through the implicit conversion,
 * while the Serializer starts from the private parameterless constructor.
 */
using System.Diagnostics.CodeAnalysis;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
namespace Miberia.T12Data.Script.Ast
{
    public class TdsMLDateFormKeyword : TdsKeyword, IUnfixedAtom
    {

        /// <summary>
        /// Lets a DateFormKeyword value be used wherever this node is expected, emitting it with
        /// default comments.
        /// </summary>
        public static implicit operator TdsMLDateFormKeyword(DateFormKeyword kind)
        {
            return TdsEmit.Instance.MLDateFormKeyword(kind, default(Comments));
        }

        private TdsMLDateFormKeyword()
        {
        }

        internal TdsMLDateFormKeyword(DateFormKeyword kind, ref EmitMetadata md)
            : base((Keyword)kind, ref md)
        {
        }

        internal TdsMLDateFormKeyword(string text, DateFormKeyword kind, ref AtomMetadata md)
            : base(text, (Keyword)kind, ref md)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return TdsConstants.MLDateFormKeyword; } }

        /// <summary>
        /// Obtained once, when the class initializes, and returned by every NodeIndex read.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        private const long uniqueKey = 639276723739526191L;

        [System.ComponentModel.Composition.Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsMLDateFormKeyword>
        {
            protected override TdsMLDateFormKeyword CreateObject(SerializerContext ctx)
            {
                // Returns a bare instance; this method sets no kind or text on it.
                return new TdsMLDateFormKeyword();
            }

            public override long Key
            {
                get { return uniqueKey; }
            }
        }
    }
}
