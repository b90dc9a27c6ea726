/*
 * Models a keyword from the SparkOverwriteIntoKeywords set as a SparkKeyword node. Values are cast
 * directly to Keyword, leaving kind storage, text lookup and equality to the base class. The type
 * adds a separate AST tag, a node index cached at type initialization and a serializer that
 * recreates empty instances.
 */
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkOverwriteIntoKeyword : SparkKeyword
    {
        private const long uniqueKey = 638398932343234420;

        protected SparkOverwriteIntoKeyword() { }

        internal SparkOverwriteIntoKeyword(string text, SparkOverwriteIntoKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Passes only the kind; the sibling constructor keeps the parsed text.
        /// </summary>
        internal SparkOverwriteIntoKeyword(SparkOverwriteIntoKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Turns a SparkOverwriteIntoKeywords value into this node implicitly via
        /// SparkEmit.Instance.
        /// </summary>
        public static implicit operator SparkOverwriteIntoKeyword(SparkOverwriteIntoKeywords kind)
        {
            return SparkEmit.Instance.OverwriteIntoKeyword(kind);
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.OverwriteIntoKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        private static readonly int nodeIndex = GetNodeIndex();

        /// <summary>
        /// Registered with MEF as an ISerializerDelegate; CreateObject gives a node whose kind is 0
        /// until assigned.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SparkOverwriteIntoKeyword>
        {
            protected override SparkOverwriteIntoKeyword CreateObject(SerializerContext ctx)
            {
                return new SparkOverwriteIntoKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
