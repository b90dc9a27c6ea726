namespace Miberia.Druid.Sql.Ast
{
    using Zenletia.Common.AST;
    using Zenletia.Common.Serialization;
    using System.ComponentModel.Composition;
    using Miberia.AnsiSql.AST;

    public partial class DrPostAggregation
    {
        /// <summary>
        /// Persistent identifier of this serializer; data already written with this key can only be
        /// read back while it stays the same.
        /// </summary>
        private const long uniqueKey = 639276723716800250L;
		
		/// <summary>
        /// Performs serialization for <see cref="DrPostAggregation"/>.
        /// </summary>
        [System.Diagnostics.CodeAnalysis.ExcludeFromCodeCoverage]
        [Export(typeof(ISerializerDelegate))]
        internal class Serializer : CompoundSerializer<DrPostAggregation>
        {
            /// <summary>
            /// Gets the persistent identifier of the serializer.
            /// </summary>
            public override long Key => uniqueKey;

            /// <summary>
            /// Writes node-specific data for <see cref="DrPostAggregation"/>.
            /// </summary>
            protected override void WriteChildren(DrPostAggregation node, SerializerContext ctx)
            {
                // The order written here must match the read order in CreateObject: OutputName
                // first, then Expression.
                ctx.Write(node.OutputName);
ctx.Write(node.Expression);
            }

            /// <summary>
            /// Creates an instance of <see cref="DrPostAggregation"/> using data read from
            /// <see cref="SerializerContext"/> by <see cref="CreateObject"/>.
            /// </summary>
            protected override DrPostAggregation CreateObject(SerializerContext ctx)
            {
                // C# evaluates arguments left to right, so the first Read yields OutputName and
                // the second Expression; the trailing 0 picks the constructor that skips null
                // checks.
                return new DrPostAggregation((SqlExpr)ctx.Read(), (SqlExpr)ctx.Read(), 0);
            }
        }
    }
}
