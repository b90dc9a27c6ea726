/*
 * Models a keyword from the SparkSetDropKeywords set as a SparkKeyword node. Each value is cast
 * directly to Keyword, so the base class stores it, finds its text and handles equality. This
 * subtype contributes only a separate AST tag, a cached node index and a serializer that rebuilds
 * an empty instance.
 */
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkSetDropKeyword : SparkKeyword
    {
        private const long uniqueKey = 638399638941247290;

        protected SparkSetDropKeyword() { }

        internal SparkSetDropKeyword(string text, SparkSetDropKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Only the kind reaches the base here; the text constructor keeps the source spelling.
        /// </summary>
        internal SparkSetDropKeyword(SparkSetDropKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Lets a SparkSetDropKeywords value be assigned to this type, with SparkEmit.Instance
        /// building the node.
        /// </summary>
        public static implicit operator SparkSetDropKeyword(SparkSetDropKeywords kind)
        {
            return SparkEmit.Instance.SetDropKeyword(kind);
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.SetDropKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        private static readonly int nodeIndex = GetNodeIndex();

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate; CreateObject returns a node with kind 0
        /// for later filling.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SparkSetDropKeyword>
        {
            protected override SparkSetDropKeyword CreateObject(SerializerContext ctx)
            {
                return new SparkSetDropKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
