/*
 * Represents a JavaScript punctuation token as an atom whose only state is a 16-bit kind code from
 * the Punctuator enumeration. Instances are made by the JSEmit factory, including through an
 * implicit conversion from a Punctuator value, and two punctuators are equal when their kinds are
 * equal.
 */
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;

namespace Zenletia.JavaScript.AST
{
    public class JSPunctuator : Atom, IJSAtom
    {
        private static readonly Nil InitToken = JSLanguageServices.InitToken;

        /// <summary>
        /// Stored narrowed to ushort; Kind and IntKind both read back from this field.
        /// </summary>
        private ushort kind;

        protected JSPunctuator() { }

        internal JSPunctuator(Punctuator kind, ref EmitMetadata md) :
            base((int)kind, ref md)
        {
        }

        internal JSPunctuator(Punctuator kind, ref AtomMetadata md) :
            base((int)kind, ref md)
        {
        }

        /// <summary>
        /// Lets a bare Punctuator value stand wherever a JSPunctuator is expected; the node is
        /// emitted with no attached comments.
        /// </summary>
        public static implicit operator JSPunctuator(Punctuator value) => JSEmit.Instance.Punctuator(value, default(Comments));

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return JSConstants.Punctuator; } }

        private static readonly int nodeIndex = GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return nodeIndex; } }

        [ExcludeFromCodeCoverage]
        public Punctuator Kind { get { return (Punctuator)this.kind; } }

        [ExcludeFromCodeCoverage]
        protected override int IntKind { get { return this.kind; } }

        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // The int is cast to ushort, so a value outside 0..65535 keeps only its low 16 bits.
            this.kind = (ushort)value;
            return getText ? ((Punctuator)this.kind).ToText() : default(string);
        }

        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other) => other is JSPunctuator c && this.kind == c.kind;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<JSPunctuator>, IWellKnownDelegate
        {
            protected override bool SerializeText { get { return false; } }

            /// <summary>
            /// Uses the parameterless constructor, so kind stays zero until SetKind assigns it.
            /// </summary>
            protected override JSPunctuator CreateObject(SerializerContext ctx) =>
                new JSPunctuator();

            private const long uniqueKey = 635931956093696487L;

            public override long Key { get { return uniqueKey; } }
        }
    }
}
