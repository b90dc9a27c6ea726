/*
 * Models a keyword from the SparkFunctionKindKeywords set as a SparkKeyword node. Each value is
 * cast directly to Keyword, so the base class stores it, looks up its text and decides equality.
 * This subtype contributes just a separate AST tag, a cached node index and a serializer that can
 * rebuild an empty instance.
 */
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkFunctionKindKeyword : SparkKeyword
    {
        private const long uniqueKey = 638441945076442190;

        protected SparkFunctionKindKeyword() { }

        internal SparkFunctionKindKeyword(string text, SparkFunctionKindKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// Only the kind goes to the base here; the other constructor keeps the text it was given.
        /// </summary>
        internal SparkFunctionKindKeyword(SparkFunctionKindKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Converts a SparkFunctionKindKeywords value implicitly, delegating node creation to
        /// SparkEmit.Instance.
        /// </summary>
        public static implicit operator SparkFunctionKindKeyword(SparkFunctionKindKeywords kind)
        {
            return SparkEmit.Instance.FunctionKindKeyword(kind);
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.FunctionKindKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        private static readonly int nodeIndex = GetNodeIndex();

        /// <summary>
        /// Exported through MEF as an ISerializerDelegate so a composition container can find it;
        /// CreateObject returns a kind-0 node for later filling.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SparkFunctionKindKeyword>
        {
            protected override SparkFunctionKindKeyword CreateObject(SerializerContext ctx)
            {
                return new SparkFunctionKindKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
