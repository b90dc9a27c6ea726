/*
 * Represents a binary operator as a SparkOperator node: each BinaryOperator value is cast straight
 * to Operator, so its kind storage, text lookup and equality come from the base class. Nodes come
 * from emit metadata, from parsed text with atom metadata, or from the implicit conversion, and
 * the nested serializer recreates empty instances.
 */
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkBinaryOperator : SparkOperator
    {
        private const long uniqueKey = 638374634473581950;

        protected SparkBinaryOperator() { }

        /// <summary>
        /// No text is passed here; the SparkOperator constructor derives it from OperatorExt, so a
        /// kind with no entry there reaches the atom with null text.
        /// </summary>
        internal SparkBinaryOperator(BinaryOperator kind, ref EmitMetadata md) : base((Operator)kind, ref md) { }
        internal SparkBinaryOperator(string text, BinaryOperator kind, ref AtomMetadata md) : base(text, (Operator)kind, ref md) { }

        /// <summary>
        /// Lets a BinaryOperator value stand wherever this node type is expected; building the node
        /// is handed to SparkEmit.Instance.
        /// </summary>
        public static implicit operator SparkBinaryOperator(BinaryOperator kind)
        {
            return SparkEmit.Instance.BinaryOperator(kind);
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.BinaryOperator; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        private static readonly int nodeIndex = GetNodeIndex();

        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SparkBinaryOperator>
        {
            protected override SparkBinaryOperator CreateObject(SerializerContext ctx)
            {
                return new SparkBinaryOperator();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
