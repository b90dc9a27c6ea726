/*
 * Models a keyword from the SparkDescribeKeywords set as a SparkDescOrDescribeKeyword node derived
 * from SparkKeyword. Each value is cast straight to Keyword, so the base class stores the kind,
 * finds its text and handles equality. This type adds a separate AST tag, a node index cached at
 * type initialization and a serializer that recreates empty instances.
 */
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkDescOrDescribeKeyword : SparkKeyword
    {
        private const long uniqueKey = 638476705269140440;

        protected SparkDescOrDescribeKeyword() { }

        internal SparkDescOrDescribeKeyword(string text, SparkDescribeKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Passes only the kind to the base; the text constructor keeps the spelling that was
        /// parsed.
        /// </summary>
        internal SparkDescOrDescribeKeyword(SparkDescribeKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Lets a SparkDescribeKeywords value convert implicitly, with SparkEmit.Instance building
        /// the node.
        /// </summary>
        public static implicit operator SparkDescOrDescribeKeyword(SparkDescribeKeywords kind)
        {
            return SparkEmit.Instance.DescOrDescribeKeyword(kind);
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.DescOrDescribeKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        private static readonly int nodeIndex = GetNodeIndex();

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; CreateObject returns a node whose kind
        /// is 0 until assigned.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SparkDescOrDescribeKeyword>
        {
            protected override SparkDescOrDescribeKeyword CreateObject(SerializerContext ctx)
            {
                return new SparkDescOrDescribeKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
