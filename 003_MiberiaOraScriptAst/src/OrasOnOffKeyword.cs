/*
 * Represents an OnOffEnum value as a keyword node of the script syntax tree. The constructors cast
 * the enum to Keyword for OrasKeyword, and the implicit conversion builds nodes through
 * OrasEmit.Instance. The nested Serializer gives the serialization framework blank instances to
 * fill.
 */
namespace Miberia.Ora.Script.Ast
{
    using System.Collections.Immutable;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using System.Runtime.Remoting;
    using Zenletia.Common.Serialization;

    public class OrasOnOffKeyword : OrasKeyword, Zenletia.Common.AST.IUnfixedAtom
    {
        internal OrasOnOffKeyword(OnOffEnum kind, ref Zenletia.Common.AST.EmitMetadata md) : base((Keyword)kind, ref md) { }
        internal OrasOnOffKeyword(string text, OnOffEnum kind, ref Zenletia.Common.AST.AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Parameterless constructor that the Serializer's CreateObject uses to get a blank node.
        /// </summary>
        protected OrasOnOffKeyword() { }

        public static implicit operator OrasOnOffKeyword(OnOffEnum kind)
        {
            // The emitter gets an empty Comments set, so a converted value carries no comments.
            return OrasEmit.Instance.OnOffKeyword(kind, new Zenletia.Common.AST.Comments { });
        }

        [ExcludeFromCodeCoverage]
        protected override int AstType => OrasConstants.OnOffKeyword;

        /// <summary>
        /// Serializer key. Every atom type in these files uses a different value, so keep it
        /// unique.
        /// </summary>
        private const long uniqueKey = 639276724018063063L;

        private static readonly int nodeIndex = Zenletia.Common.AST.Atom.GetNodeIndex();

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Zenletia.Common.AST.Atom.Serializer<OrasOnOffKeyword>, ISerializerDelegate
        {
            protected override OrasOnOffKeyword CreateObject(SerializerContext ctx) { return new OrasOnOffKeyword(); }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
