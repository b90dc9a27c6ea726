using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Constants;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replacer for the bare T-SQL SCHEMA_NAME() builtin, which reports the schema of
    /// the current execution context. Snowflake exposes the same as the niladic
    /// CURRENT_SCHEMA(), which resolves to the active schema of the running session.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlSchemaNameCurrentSchemaFunctionReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlExpr, TSqlToSnowContext>
    {
        /// <inheritdoc/>
        public override PriorityLevel SCPriority { get => PriorityLevel.Normal; }

        /// <inheritdoc/>
        protected override object SelectionKey => "SCHEMA_NAME";

        /// <inheritdoc/>
        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Only the no-argument builtin form; SCHEMA_NAME(N) over a schema id
            // passes through unchanged. An unqualified node only, since a
            // schema-qualified T-SQL function is user-defined and must not be
            // confused with the builtin.
            return node.ArgumentList.Arguments.Count == 0
                   && IsUnqualifiedBuiltin(node);
        }

        /// <inheritdoc/>
        protected override SqlExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Record the mapping on the original node so assessment reports count it even though a
            // new node replaces it.
            if (ctx.OriginalNode is SqlFunctionExpr originalNode)
            {
                originalNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Direct);
            }

            var replacement = Sql.FunctionExpr(Sql.SingleNameExpr("CURRENT_SCHEMA"));
            // The rename is flagged on the replacement so the output shows that the function name
            // changed.
            EwiProcessor.AddEwiDecoration(replacement, ctx, Issues.IssueName.ELEMENT_RENAMED, CommentPos.NodeTop);
            return replacement;
        }

        /// <summary>
        /// True only for a single-part name with no dot, for example SCHEMA_NAME rather than
        /// dbo.SCHEMA_NAME.
        /// </summary>
        private static bool IsUnqualifiedBuiltin(SqlFunctionExpr node)
        {
            return node.Name is ISqlSingleNameExpr singleName
                   && !singleName.GetName(NameFormat.DefaultName).Contains('.');
        }
    }
}
