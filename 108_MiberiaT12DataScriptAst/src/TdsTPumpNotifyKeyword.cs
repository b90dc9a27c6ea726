/*
 * Defines the keyword atom for notify keywords. A NotifyKeywords value is cast to the shared
 * Keyword type and stored through the TdsKeyword base, either with emit metadata or with source
 * text and atom metadata. A NotifyKeywords value also converts implicitly to this atom through the
 * emitter. A nested serializer is registered under a fixed key.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;

namespace Miberia.T12Data.Script.Ast
{
    public class TdsTPumpNotifyKeyword: TdsKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Parameterless constructor used only by the nested Serializer's CreateObject.
        /// </summary>
        private TdsTPumpNotifyKeyword()
        {
        }

        internal TdsTPumpNotifyKeyword(NotifyKeywords kind, ref EmitMetadata md): base((Keyword)kind, ref md)
        {
        }

        internal TdsTPumpNotifyKeyword(string text, NotifyKeywords kind, ref AtomMetadata md): base(text, (Keyword)kind, ref md)
        {
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.TPumpNotifyKeyword;

        private const long uniqueKey = 639276723739527135L;
        /// <summary>
        /// Assigned once when the type is initialized, so every instance reports the same index.
        /// </summary>
        private static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        public static implicit operator TdsTPumpNotifyKeyword(NotifyKeywords kind)
        {
            // The conversion attaches no comments, since default(Comments) is passed to the
            // emitter.
            return TdsEmit.Instance.TPumpNotifyKeyword(kind, default(Comments));
        }
        
        [ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer: Atom.Serializer<TdsTPumpNotifyKeyword>
        {
            protected override TdsTPumpNotifyKeyword CreateObject(SerializerContext ctx)
            {
                return new TdsTPumpNotifyKeyword();
            }

            public override long Key => uniqueKey;
        }
    }
}
