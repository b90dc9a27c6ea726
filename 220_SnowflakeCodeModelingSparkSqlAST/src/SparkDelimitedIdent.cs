/*
 * Marks an identifier in delimited form as its own SparkIdent subtype with a separate AST tag,
 * node index and serializer key. The value is stored through SparkIdent, and the
 * IdentifierResolution flag is inherited because Flags is not overridden.
 */
using Miberia.AnsiSql.AST;
using System.ComponentModel.Composition;
using Zenletia.Common.Serialization;
using Zenletia.Common.Tools;
using System.Diagnostics.CodeAnalysis;

namespace Snowflake.CodeModeling.Spark.Sql.AST
{
    public partial class SparkDelimitedIdent : SparkIdent
    {
        private const long uniqueKey = 638352107443634340;

        internal SparkDelimitedIdent(string value, ref Zenletia.Common.AST.AtomMetadata md) : base(value, ref md) { }

        private SparkDelimitedIdent() : base() { }

        [ExcludeFromCodeCoverage]
        protected override int AstType
        {
            get { return SparkConstants.DelimitedIdent; }
        }

        [ExcludeFromCodeCoverage]
        protected override int NodeIndex
        {
            get { return nodeIndex; }
        }
        private static readonly int nodeIndex = GetNodeIndex();

        /// <summary>
        /// Builds on SqlIdent.Serializer like SparkIdent's serializer, but CreateObject yields the
        /// delimited subtype and its key is distinct from SparkIdent's.
        /// </summary>
        [Export(typeof(ISerializerDelegate))]
        private class Serializer : SqlIdent.Serializer
        {
            protected override SparkIdent CreateObject(SerializerContext ctx)
            {
                return new SparkDelimitedIdent();
            }

            public override long Key { get { return uniqueKey; } }
        }
    }
}
