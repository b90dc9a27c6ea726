/*
 * Represents a punctuation token as an atom whose kind sits in a 16-bit field. Emitted nodes get
 * their text by kind from PunctuatorExt, while parsed nodes keep the text handed to the
 * constructor. SetKind writes the field and can return the text again, and Kind and IntKind read
 * it back as enum or number.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkPunctuator : SparkAtom
    {
        /// <summary>
        /// Kept as ushort, so an int passed to SetKind is narrowed by the cast.
        /// </summary>
        private ushort kind;
        private const long uniqueKey = 638346077992303360;

        protected SparkPunctuator() { }

        /// <summary>
        /// Looks the text up with PunctuatorExt.ToText before the base atom is built, whereas the
        /// other constructor takes the caller's text as is.
        /// </summary>
        internal SparkPunctuator(Punctuator kind, ref EmitMetadata md) : base(PunctuatorExt.ToText(kind), (int)kind, ref md) { }
        internal SparkPunctuator(string text, Punctuator kind, ref AtomMetadata md): base(text, (int)kind, ref md) { }

        public static explicit operator SparkPunctuator(Punctuator keyword)
        {
            return SparkEmit.Instance.Punctuator(keyword);
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.Punctuator; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        [ExcludeFromCodeCoverage]
        public Punctuator Kind
        {
            get { return (Punctuator)kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        /// <summary>
        /// Returns null unless getText is set; then the text comes from ToText for the stored kind.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            if (!getText)
                return null;

            return ((Punctuator)kind).ToText();
        }

        /// <summary>
        /// Any SparkPunctuator with the same kind is equal whatever its text; null or another node
        /// type gives false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var that = other as SparkPunctuator;
            return that != null
                && that.kind == this.kind;
        }

        private static readonly int nodeIndex = GetNodeIndex();

        /// <summary>
        /// Exported via MEF; CreateObject uses the protected constructor, so kind starts at 0.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Serializer<SparkPunctuator>
        {
            protected override SparkPunctuator CreateObject(SerializerContext ctx)
            {
                return new SparkPunctuator();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
