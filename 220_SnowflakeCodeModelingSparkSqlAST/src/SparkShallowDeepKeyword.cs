/*
 * Models a keyword from the SparkShallowDeepKeywords set as a SparkKeyword node. Values are cast
 * straight to Keyword, so kind storage, text lookup and equality come from the base class. This
 * type supplies its own AST tag, a node index cached once at type initialization and a serializer
 * that creates empty instances.
 */
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkShallowDeepKeyword : SparkKeyword
    {
        private const long uniqueKey = 638367808757054510;

        protected SparkShallowDeepKeyword() { }

        internal SparkShallowDeepKeyword(string text, SparkShallowDeepKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// The emit constructor hands only the kind to the base; the text constructor keeps the
        /// parsed text.
        /// </summary>
        internal SparkShallowDeepKeyword(SparkShallowDeepKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Implicit conversion from SparkShallowDeepKeywords, delegating creation to
        /// SparkEmit.Instance.
        /// </summary>
        public static implicit operator SparkShallowDeepKeyword(SparkShallowDeepKeywords kind)
        {
            return SparkEmit.Instance.ShallowDeepKeyword(kind);
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.ShallowDeepKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        private static readonly int nodeIndex = GetNodeIndex();

        /// <summary>
        /// Exported via MEF as an ISerializerDelegate; CreateObject returns a node whose kind stays
        /// 0 until set.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SparkShallowDeepKeyword>
        {
            protected override SparkShallowDeepKeyword CreateObject(SerializerContext ctx)
            {
                return new SparkShallowDeepKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
