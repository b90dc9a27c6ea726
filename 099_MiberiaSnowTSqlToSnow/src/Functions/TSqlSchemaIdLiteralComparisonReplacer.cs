using System.ComponentModel.Composition;
using System.Diagnostics.CodeAnalysis;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Snow.TSqlToSnow.SystemTables;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replacer for the T-SQL SCHEMA_ID(schema name) Transact
    /// T-SQL function, rebasing the numeric schema id comparison onto the Snowflake
    /// schema name each schema id maps to.
    /// </summary>
    /// <remarks>
    /// Snowflake has no SCHEMA_ID function comparable to Transact; the emitted lookup
    /// rebases the numeric id-equality filter onto the schema name, which is the semantic
    /// Snowflake provides.
    /// </remarks>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlSchemaIdLiteralComparisonReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <summary>
        /// The shared literal-compared schema-id reader.
        /// </summary>
        private readonly ITSqlSchemaIdLiteralComparison schemaIdComparison;

        /// <summary>
        /// Initializes a new instance of the <see cref="TSqlSchemaIdLiteralComparisonReplacer"/> class.
        /// </summary>
        /// <param name="schemaIdComparison">The shared literal-compared schema-id reader.</param>
        [ImportingConstructor]
        public TSqlSchemaIdLiteralComparisonReplacer(ITSqlSchemaIdLiteralComparison schemaIdComparison)
        {
            this.schemaIdComparison = schemaIdComparison;
        }

        /// <inheritdoc/>
        public override PriorityLevel SCPriority => PriorityLevel.ObjectId;

        /// <inheritdoc/>
        protected override object SelectionKey => "SCHEMA_ID";

        /// <inheritdoc/>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Both checks must pass: the call must be compared against a literal schema id in its
            // parent, and the shared reader must agree to convert comparisons in this context.
            return schemaIdComparison.TryReadComparedSchemaName(node, ctx.Parent, ctx, out _)
                   && schemaIdComparison.ConvertsOwnWhereComparisons(ctx);
        }

        /// <inheritdoc/>
        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // If the schema name cannot be read, the node is returned unchanged and no migration
            // status is recorded.
            if (!schemaIdComparison.TryReadSchemaName(node, out string? schemaName))
            {
                return node;
            }

            // The status goes on the original node, not the working copy, so a rewritten tree
            // still reports the source call as mapped.
            if (ctx.OriginalNode is SqlFunctionExpr originalNode)
            {
                originalNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Direct);
            }

            return schemaIdComparison.BuildSchemaNameLookup(schemaName);
        }

        /// <inheritdoc/>
        protected override void BeforeChildren(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Passing false lets the visitor still descend into the function's arguments.
            ctx.Visitor.SkipChildren(false);
        }
    }
}
