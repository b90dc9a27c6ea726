/*
 * Models a keyword from the SparkTablesViewsKeywords set as a SparkKeyword node. Each value is
 * cast straight to Keyword, leaving kind storage, text lookup and equality to the base class. The
 * subtype adds only a separate AST tag, a cached node index and a serializer able to recreate an
 * empty instance.
 */
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkTablesViewsKeyword : SparkKeyword
    {
        private const long uniqueKey = 638471511693403560;

        protected SparkTablesViewsKeyword() { }

        internal SparkTablesViewsKeyword(string text, SparkTablesViewsKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Only the kind goes to the base; the other constructor carries the source text.
        /// </summary>
        internal SparkTablesViewsKeyword(SparkTablesViewsKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Lets a SparkTablesViewsKeywords value convert implicitly, with SparkEmit.Instance
        /// creating the node.
        /// </summary>
        public static implicit operator SparkTablesViewsKeyword(SparkTablesViewsKeywords kind)
        {
            return SparkEmit.Instance.TablesViewsKeyword(kind);
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.TablesViewsKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        private static readonly int nodeIndex = GetNodeIndex();

        /// <summary>
        /// MEF exports this as an ISerializerDelegate; CreateObject yields a kind-0 node to be
        /// filled later.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SparkTablesViewsKeyword>
        {
            protected override SparkTablesViewsKeyword CreateObject(SerializerContext ctx)
            {
                return new SparkTablesViewsKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
