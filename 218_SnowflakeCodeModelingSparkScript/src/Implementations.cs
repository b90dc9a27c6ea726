/*
 * Defines the concrete Sparks atom nodes: comma, identifier, keyword, literal, operator and
 * punctuator. Each class has internal constructors taking emit or atom metadata, a parameterless
 * constructor used only by its nested serializer, a distinct serializer key, an AstType constant
 * and a NodeIndex cached per class. Kinded atoms keep their enum value in a ushort, and SetKind
 * stores it and optionally returns the matching text through the Enums extensions. SEquals gives
 * structural equality by kind, text or both, depending on the class. The implicit conversions
 * route enum values through SparksEmit.Instance.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using Snowflake.CodeModeling.Spark.Script.AST;
using Zenletia.Common.Visitor;
using System.ComponentModel.Composition;


namespace Snowflake.CodeModeling.Spark.Script.AST
{
    /// <summary>
    /// A punctuator fixed to Punctuator.Comma. It has its own serializer so that a deserialized
    /// comma comes back as a SparksComma rather than as a plain SparksPunctuator.
    /// </summary>
    public class SparksComma : SparksPunctuator
    {
        #region Constructors
        internal SparksComma(ref EmitMetadata md)
            : base(Punctuator.Comma, ref md)
        {
        }

        internal SparksComma(ref AtomMetadata md)
            : base(Punctuator.Comma, ref md)
        {
        }

        /// <summary>
        /// Creates an empty instance, which only the nested serializer's CreateObject uses.
        /// </summary>
        SparksComma() : base() { }
        #endregion
        #region Node Metadata
        /// <summary>
        /// Returned by the nested serializer's Key. Every node class in this file uses a different
        /// value.
        /// </summary>
        const long uniqueKey = 638366750981486450L;

        /// <summary>
        /// The Export attribute publishes this serializer to MEF as an ISerializerDelegate.
        /// Deriving from SparksPunctuator.Serializer is why that base serializer is protected
        /// rather than private.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        new class Serializer : SparksPunctuator.Serializer
        {
            protected override SparksPunctuator CreateObject(SerializerContext ctx)
            {
                return new SparksComma();
            }

            public override long Key { [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	get { return SparksComma.uniqueKey; } }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparksConstants.Comma; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        protected override int NodeIndex { get { return nodeIndex; } }

        /// <summary>
        /// Atom.GetNodeIndex runs once, when this class's static fields initialize, and every
        /// instance then reports that same value through NodeIndex.
        /// </summary>
        static readonly int nodeIndex = Atom.GetNodeIndex();

        #endregion
    }

    /// <summary>
    /// An identifier atom whose text is supplied by the caller. It carries no kind, so equality
    /// depends on text alone.
    /// </summary>
    public class SparksIdent : SparksAtom, IUnfixedAtom
    {
        #region Constructors
        internal SparksIdent(string text, ref AtomMetadata md)
            : base(text, ref md)
        {
        }

        internal SparksIdent(string text, ref EmitMetadata md)
            : base(text, ref md)
        {
        }

        SparksIdent() : base() { }
        #endregion
        public override bool SEquals(IAst other)
        {
            SparksIdent to = other as SparksIdent;
            // String equality is ordinal and case-sensitive, so identifiers "x" and "x" match but
            // "x" and "X" do not. Any node that is not a SparksIdent gives false.
            return to != null && to.Text == this.Text;
        }
        #region Node Metadata
        const long uniqueKey = 638366750981486690L;

        [Export(typeof(ISerializerDelegate))]
        new class Serializer : Atom.Serializer<SparksIdent>
        {
            protected override SparksIdent CreateObject(SerializerContext ctx)
            {
                return new SparksIdent();
            }

            public override long Key { [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	get { return SparksIdent.uniqueKey; } }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparksConstants.Ident; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        protected override int NodeIndex { get { return nodeIndex; } }

        static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion
    }

    public class SparksKeyword : SparksAtom
    {
        #region Constructors
        /// <summary>
        /// Only the kind is passed to the base here, while the atom metadata constructor also
        /// passes the text it was given.
        /// </summary>
        internal SparksKeyword(Keyword kind, ref EmitMetadata md)
            : base((int)kind, ref md)
        {
        }

        internal SparksKeyword(string text, Keyword kind, ref AtomMetadata md)
            : base(text, (int)kind, ref md)
        {
        }

        /// <summary>
        /// Protected so that derived classes and the nested serializer can create an empty keyword.
        /// </summary>
        protected SparksKeyword() : base() { }
        #endregion
        static public implicit operator SparksKeyword(Keyword keyword)
        {
            // Lets a Keyword enum value be written wherever a SparksKeyword is expected, building
            // the node through the shared SparksEmit instance.
            return SparksEmit.Instance.Keyword(keyword);
        }
        #region Node Metadata
        const long uniqueKey = 638366750981486820L;

        [Export(typeof(ISerializerDelegate))]
        new class Serializer : Atom.Serializer<SparksKeyword>
        {
            protected override SparksKeyword CreateObject(SerializerContext ctx)
            {
                return new SparksKeyword();
            }

            public override long Key { [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	get { return SparksKeyword.uniqueKey; } }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparksConstants.Keyword; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        protected override int NodeIndex { get { return nodeIndex; } }

        static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion
        #region Kind
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Keyword Kind { get { return (Keyword)this.kind; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return this.kind; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // The value is truncated to ushort, so 65536 would be stored as 0. Text is looked up
            // through KeywordExt.ToText only when the caller asks for it.
            this.kind = (ushort)value;
            if (getText)
                return ((Keyword)this.kind).ToText();
            else
                return null;
        }

        /// <summary>
        /// Backs both Kind and IntKind, and SEquals compares it.
        /// </summary>
        ushort kind;
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            SparksKeyword to = other as SparksKeyword;
            // Keywords match on kind only, so two keywords with the same kind but different stored
            // text are equal.
            return to != null && to.kind == this.kind;
        }
    }

    /// <summary>
    /// A literal atom whose text comes from the source and whose LiteralKind classifies it.
    /// </summary>
    public class SparksLiteral : SparksAtom, IAtomWithKind<LiteralKind>, IUnfixedAtom
    {
        #region Constructors
        internal SparksLiteral(string text, LiteralKind kind, ref EmitMetadata md)
            : base(text, (int)kind, ref md)
        {
        }

        internal SparksLiteral(string text, LiteralKind kind, ref AtomMetadata md)
            : base(text, (int)kind, ref md)
        {
        }

        SparksLiteral() : base() { }
        #endregion
        #region Node Metadata
        const long uniqueKey = 638366750981486930L;

        [Export(typeof(ISerializerDelegate))]
        new class Serializer : Atom.Serializer<SparksLiteral>
        {
            protected override SparksLiteral CreateObject(SerializerContext ctx)
            {
                return new SparksLiteral();
            }

            public override long Key { [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	get { return SparksLiteral.uniqueKey; } }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparksConstants.Literal; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        protected override int NodeIndex { get { return nodeIndex; } }

        static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion
        #region Kind
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public LiteralKind Kind { get { return (LiteralKind)this.kind; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return this.kind; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            this.kind = (ushort)value;
            // Unlike the other kinded atoms, a literal's text cannot be derived from its kind, so
            // no text is ever returned here.
            return null;
        }

        ushort kind;
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            SparksLiteral to = other as SparksLiteral;
            // Both kind and text must match, so two literals with the same text but different
            // LiteralKind values are not equal.
            return to != null && to.kind == this.kind && to.Text == this.Text;
        }
    }

    public class SparksOperator : SparksAtom, IUnfixedAtom
    {
        #region Constructors
        /// <summary>
        /// The emit path uses the enum member name from ToString() as the text, while the atom
        /// metadata path uses EnumValues.GetText(kind).
        /// </summary>
        internal SparksOperator(Operator kind, ref EmitMetadata md)
            : base(kind.ToString() , (int)kind, ref md)
        {
        }

        internal SparksOperator(Operator kind, ref AtomMetadata md)
            : base(EnumValues.GetText(kind), (int)kind, ref md)
        {
        }

        SparksOperator() : base() { }
        #endregion
        static public implicit operator SparksOperator(Operator @operator)
        {
            // Lets an Operator enum value be used directly where a SparksOperator is expected,
            // building it through SparksEmit.Instance.
            return SparksEmit.Instance.Operator(@operator);
        }
        #region Node Metadata
        const long uniqueKey = 638366750981487040L;

        [Export(typeof(ISerializerDelegate))]
        new class Serializer : Atom.Serializer<SparksOperator>
        {
            protected override SparksOperator CreateObject(SerializerContext ctx)
            {
                return new SparksOperator();
            }

            public override long Key { [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	get { return SparksOperator.uniqueKey; } }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparksConstants.Operator; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        protected override int NodeIndex { get { return nodeIndex; } }

        static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion
        #region Kind
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Operator Kind { get { return (Operator)this.kind; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return this.kind; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            // Truncates to ushort and, on request, maps the kind to text through
            // OperatorExt.ToText, which indexes by the kind value.
            this.kind = (ushort)value;
            if (getText)
                return ((Operator)this.kind).ToText();
            else
                return null;
        }

        ushort kind;
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            SparksOperator to = other as SparksOperator;
            // Operators match on kind alone, and the stored text is ignored.
            return to != null && to.kind == this.kind;
        }
    }

    /// <summary>
    /// The base class for punctuation atoms, which SparksComma specializes.
    /// </summary>
    public class SparksPunctuator : SparksAtom
    {
        #region Constructors
        /// <summary>
        /// The text comes from PunctuatorExt.ToText, so a kind without a switch case throws
        /// InvalidOperationException before the base constructor runs. Only the text is passed on,
        /// not the kind.
        /// </summary>
        internal SparksPunctuator(Punctuator kind, ref AtomMetadata md)
            : base(kind.ToText(), ref md)
        {
        }

        internal SparksPunctuator(Punctuator kind, ref EmitMetadata md)
            : base((int)kind, ref md)
        {
        }

        internal SparksPunctuator(string text, Punctuator kind, ref AtomMetadata md)
            : base(text, (int)kind, ref md)
        {
        }

        /// <summary>
        /// Protected so that SparksComma's parameterless constructor can chain to it.
        /// </summary>
        protected SparksPunctuator() : base() { }
        #endregion
        static public implicit operator SparksPunctuator(Punctuator punctuator)
        {
            return SparksEmit.Instance.Punctuator(punctuator);
        }
        #region Node Metadata
        const long uniqueKey = 638366750981487170L;

        /// <summary>
        /// Protected so that SparksComma.Serializer can derive from it and override CreateObject.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected new class Serializer : Atom.Serializer<SparksPunctuator>
        {
            protected override SparksPunctuator CreateObject(SerializerContext ctx)
            {
                return new SparksPunctuator();
            }

            public override long Key { [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	get { return SparksPunctuator.uniqueKey; } }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int AstType { get { return SparksConstants.Punctuator; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]	
        protected override int NodeIndex { get { return nodeIndex; } }

        static readonly int nodeIndex = Atom.GetNodeIndex();
        #endregion
        #region Kind
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public Punctuator Kind { get { return (Punctuator)this.kind; } }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return this.kind; }
        }

        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            this.kind = (ushort)value;
            // Asking for text with a punctuator value that has no case in PunctuatorExt.ToText
            // throws InvalidOperationException.
            if (getText)
                return ((Punctuator)this.kind).ToText();
            else
                return null;
        }

        ushort kind;
        #endregion
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            SparksPunctuator to = other as SparksPunctuator;
            // Matching on kind means a SparksComma equals any SparksPunctuator whose kind is
            // Comma.
            return to != null && to.kind == this.kind;
        }
    }
}
