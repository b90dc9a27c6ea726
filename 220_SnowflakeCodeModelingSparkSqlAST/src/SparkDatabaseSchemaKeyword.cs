/*
 * Models a keyword drawn from the SparkDatabaseSchemaKeywords set as a SparkKeyword node. Each
 * value is cast straight to Keyword, so its number is read as a Keyword by the base class, which
 * supplies kind storage, text lookup and equality. This type adds only its own AST tag, cached
 * node index and serializer key.
 */
using Zenletia.Common.Serialization;
using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Visitor;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.Tools;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkDatabaseSchemaKeyword : SparkKeyword
    {
        private const long uniqueKey = 638421252988271780;

        protected SparkDatabaseSchemaKeyword() { }

        internal SparkDatabaseSchemaKeyword(string text, SparkDatabaseSchemaKeywords kind, ref AtomMetadata md) : base(text, (Keyword)kind, ref md) { }
        /// <summary>
        /// The emit constructor passes only the kind; the text constructor keeps the caller's
        /// spelling.
        /// </summary>
        internal SparkDatabaseSchemaKeyword(SparkDatabaseSchemaKeywords kind, ref EmitMetadata md) : base((Keyword)kind, ref md) { }

        /// <summary>
        /// Lets a SparkDatabaseSchemaKeywords value be used where this node is expected, with
        /// construction handed to SparkEmit.Instance.
        /// </summary>
        public static implicit operator SparkDatabaseSchemaKeyword(SparkDatabaseSchemaKeywords kind)
        {
            return SparkEmit.Instance.DatabaseSchemaKeyword(kind);
        }
        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.DatabaseSchemaKeyword; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        private static readonly int nodeIndex = GetNodeIndex();

        /// <summary>
        /// CreateObject returns an empty node through the protected constructor, so its kind field
        /// stays 0 until something sets it.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        protected class Serializer : Serializer<SparkDatabaseSchemaKeyword>
        {
            protected override SparkDatabaseSchemaKeyword CreateObject(SerializerContext ctx)
            {
                return new SparkDatabaseSchemaKeyword();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
