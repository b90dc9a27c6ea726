/*
 * Represents a Spark keyword token as an atom whose kind lives in a 16-bit field and maps back to
 * text through ToText. The base atom receives the kind as an int; SetKind writes it back here and
 * optionally returns the text, and Kind and IntKind read the same field. Subtypes for narrower
 * keyword sets reuse this storage and equality.
 */
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkKeyword : SparkAtom
    {
        /// <summary>
        /// Kept as ushort, so SetKind narrows larger ints with a cast and Keyword values need to
        /// stay within 0 to 65535.
        /// </summary>
        private ushort kind;
        private const long uniqueKey = 638346077992302980;

        protected SparkKeyword() { }

        /// <summary>
        /// Unlike the text constructor, this passes only the kind to the base atom.
        /// </summary>
        internal SparkKeyword(Keyword kind, ref EmitMetadata md) : base((int)kind, ref md) { }
        internal SparkKeyword(string text, Keyword kind, ref AtomMetadata md): base(text, (int)kind, ref md) { }

        public static explicit operator SparkKeyword(Keyword keyword)
        {
            return SparkEmit.Instance.Keyword(keyword);
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.Keyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        [ExcludeFromCodeCoverage]
        public Keyword Kind
        {
            get { return (Keyword)kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        /// <summary>
        /// Returns null when getText is false; otherwise the text for the stored kind, for example
        /// index 598 gives AFTER in the Spark keyword table.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            if (!getText)
                return null;

            return ((Keyword)kind).ToText();
        }

        /// <summary>
        /// True for any SparkKeyword, subtypes included, with the same kind; source text is not
        /// compared and a null or non-keyword node gives false.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var that = other as SparkKeyword;
            return that != null
                && that.kind == this.kind;
        }

        private static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Serializer<SparkKeyword>
        {
            protected override SparkKeyword CreateObject(SerializerContext ctx)
            {
                return new SparkKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
