namespace Miberia.Druid.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;

    public partial class DrRegexFilter
    {
        /// <summary>
        /// Persistent identifier of this serializer; it must differ from every other serializer's
        /// key and stay fixed for stored data.
        /// </summary>
        private const long uniqueKey = 639276723716802091L;
		
		/// <summary>
        /// Performs serialization for <see cref="DrRegexFilter"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DrRegexFilter>
        {
            /// <summary>
            /// Gets the persistent identifier of the serializer.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes node-specific data for <see cref="DrRegexFilter"/>.
            /// </summary>
            protected override void WriteChildren(DrRegexFilter node, SerializerContext ctx)
            {
                // The order written here must match the read order in CreateObject: Dimension
                // first, then Pattern.
                ctx.Write(node.Dimension);
ctx.Write(node.Pattern);
            }

            /// <summary>
            /// Creates an instance of <see cref="DrRegexFilter"/> using data read from
            /// <see cref="SerializerContext"/> by <see cref="CreateObject"/>.
            /// </summary>
            protected override DrRegexFilter CreateObject(SerializerContext ctx)
            {
                // Arguments are evaluated left to right, so the first Read yields Dimension; the
                // trailing 0 picks the constructor that skips null checks.
                return new DrRegexFilter((SqlExpr)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
    }
}
