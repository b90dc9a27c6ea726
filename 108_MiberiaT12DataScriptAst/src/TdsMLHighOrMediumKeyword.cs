namespace Miberia.T12Data.Script.Ast
{
    using Zenletia.Common.AST;
    using System.ComponentModel.Composition;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Serialization;
    using Zenletia.Common.Tools;

    /// <summary>
    /// Priority keyword node restricted to the HighOrMediumKeywords set. Its values are cast
    /// straight to Keyword, so both enums must share numbering.
    /// </summary>
    public class TdsMLHighOrMediumKeyword : TdsKeyword, IUnfixedAtom
    {
        /// <summary>
        /// Parameterless constructor used only by the serializer. The Atom serializer base then
        /// restores the state.
        /// </summary>
        TdsMLHighOrMediumKeyword() { }

        internal TdsMLHighOrMediumKeyword(HighOrMediumKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md){ }

        internal TdsMLHighOrMediumKeyword(string text, HighOrMediumKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }

        /// <summary>
        /// Lets an enum value be used wherever the keyword node is expected, by building it through
        /// TdsEmit.
        /// </summary>
        public static implicit operator TdsMLHighOrMediumKeyword(HighOrMediumKeywords kind) => TdsEmit.Instance.MLHighOrMediumKeyword(kind);
        
        /* This code is auto-generated. The code that follows should not be modified, any changes
         *  will be lost when running the generation process again. If there's anything missing,
         *  talk to the architecture group. */

        [ExcludeFromCodeCoverage]
        protected override int AstType => TdsConstants.MLHighOrMediumKeyword;
        
        /// <summary>
        /// Computed once per type when the class is first used, then reused for every instance.
        /// </summary>
        static readonly int nodeIndex = GetNodeIndex();
        
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex => nodeIndex;

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Atom.Serializer<TdsMLHighOrMediumKeyword>, ISerializerDelegate, IWellKnownDelegate
        {
            protected override TdsMLHighOrMediumKeyword CreateObject(SerializerContext ctx) => new TdsMLHighOrMediumKeyword();

            public override long Key => TdsMLHighOrMediumKeyword.uniqueKey;
        }

        /// <summary>
        /// Serialization key for this keyword type. Changing it breaks reading of stored trees.
        /// </summary>
        const long uniqueKey = 639276723739526519;
    }
}
