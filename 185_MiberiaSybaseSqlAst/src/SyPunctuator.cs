/*
 * Represents a punctuation token as an atom whose kind is a Punctuator value held in a ushort
 * field. The emitting constructor derives the text from the kind with ToText, while the parsing
 * constructor keeps the text it is given. SetKind lets the base class assign the kind later, and
 * equality compares kinds only.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;


namespace Miberia.Sybase.Sql.Ast
{
    public class SyPunctuator : SyAtom
    {
        /// <summary>
        /// Only 16 bits are kept, so a Punctuator value must fit in a ushort to survive SetKind.
        /// </summary>
        private ushort kind;

        private const long uniqueKey = 639276723919746340L;

        #region Ctor/serializer

        protected SyPunctuator()
           : base()
        { }

        internal SyPunctuator(Punctuator kind, ref EmitMetadata md)
            : base(kind.ToText(), (int)kind, ref md)
        { }

        internal SyPunctuator(
                 string text,
                 Punctuator kind,
            ref AtomMetadata md)
            : base(text, (int)kind, ref md)
        { }

        #endregion

        /// <summary>
        /// Creation is delegated to SyEmit, so a converted value comes from the same factory as
        /// other punctuators.
        /// </summary>
        public static explicit operator SyPunctuator(Punctuator keyword)
        {
            return SyEmit.Instance.Punctuator(keyword);
        }

        #region Implementation

        [ExcludeFromCodeCoverage]
        protected override int AstType { get { return global::Miberia.Sybase.Sql.Ast.SyConstants.Punctuator; } }

        /// <summary>
        /// Assigned once per class at type initialization and returned for every instance.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();
        [ExcludeFromCodeCoverage]
        protected override int NodeIndex { get { return SyPunctuator.nodeIndex; } }

        [ExcludeFromCodeCoverage]
        public Punctuator Kind
        {
            get { return (Punctuator)this.kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return (int)this.kind; }
        }
        
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // The int is truncated to 16 bits. Text is built from the kind only when getText is
            // true; otherwise null is returned.
            this.kind = (ushort)value;
            return getText ? ((Punctuator)this.kind).ToText() : null;
        }

        #endregion


        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            // Two punctuators are equal when their kinds match; nothing else on the atom is
            // compared.
            SyPunctuator TokenOther = other as SyPunctuator;
            return (TokenOther != null
                && TokenOther.kind == this.kind);
        }

        #region Serializer

        [Export(typeof(ISerializerDelegate))]
        private new class Serializer : Atom.Serializer<SyPunctuator>
        {
            protected override SyPunctuator CreateObject(SerializerContext ctx)
            {
                // Returns a blank node with kind 0. The kind is stored only through SetKind.
                return new SyPunctuator();
            }//CreateObject

            public override long Key
            {
                get { return SyPunctuator.uniqueKey; }
            }
        }//Serializer

        #endregion

    }//SyPunctuator
}//namespace
