/*
 * Represents an operator token as an atom whose kind sits in a 16-bit field and whose text comes
 * from OperatorExt. Nodes built from emit metadata look their text up by kind, while parsed nodes
 * keep the text they were given. SetKind writes the field back and can return the text again;
 * subclasses such as SparkBinaryOperator share this storage and equality.
 */
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkOperator : SparkAtom
    {
        /// <summary>
        /// Stored as ushort, so SetKind narrows the incoming int with a cast.
        /// </summary>
        private ushort kind;
        private const long uniqueKey = 638346077992303260;

        protected SparkOperator() { }

        /// <summary>
        /// OperatorExt fills only six slots, so any other kind reaches the base with null text;
        /// DOUBLEEQUAL, for instance, yields "==".
        /// </summary>
        internal SparkOperator(Operator kind, ref EmitMetadata md) : base(OperatorExt.ToText(kind), (int)kind, ref md) { }
        internal SparkOperator(string text, Operator kind, ref AtomMetadata md): base(text, (int)kind, ref md) { }

        public static explicit operator SparkOperator(Operator keyword)
        {
            return SparkEmit.Instance.Operator(keyword);
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.Operator; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }

        [ExcludeFromCodeCoverage]
        public Operator Kind
        {
            get { return (Operator)kind; }
        }

        [ExcludeFromCodeCoverage]
        protected override int IntKind
        {
            get { return kind; }
        }

        /// <summary>
        /// When getText is true the result is the OperatorExt text for the kind, which is null for
        /// unmapped kinds.
        /// </summary>
        [ExcludeFromCodeCoverage]
        protected override string SetKind(int value, bool getText)
        {
            kind = (ushort)value;
            if (!getText)
                return null;

            return ((Operator)kind).ToText();
        }

        /// <summary>
        /// Compares kinds only, so a SparkBinaryOperator equals a SparkOperator of the same kind
        /// regardless of text.
        /// </summary>
        [ExcludeFromCodeCoverage]
        public override bool SEquals(IAst other)
        {
            var that = other as SparkOperator;
            return that != null
                && that.kind == this.kind;
        }

        private static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        private class Serializer : Serializer<SparkOperator>
        {
            protected override SparkOperator CreateObject(SerializerContext ctx)
            {
                return new SparkOperator();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
