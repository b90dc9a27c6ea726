using System.ComponentModel.Composition;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Decorations;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;

namespace Miberia.Snow.TSqlToSnow.Functions
{
    /// <summary>
    /// Replacer for T-SQL STATS_DATE(N, M) statistics-update metadata.
    /// </summary>
    /// <remarks>
    /// Snowflake has no native statistics-update timestamp with identical SQL Server semantics, so
    /// the call is intentionally preserved and tagged for manual migration.
    /// </remarks>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public sealed class TSqlStatsDateFunctionReplacer
        : TSqlSingleReplaceAstDelegate<SqlFunctionExpr, SqlFunctionExpr, TSqlToSnowContext>
    {
        protected override object SelectionKey => "STATS_DATE";

        protected override bool IsApplicable(SqlFunctionExpr node, TSqlToSnowContext context)
        {
            // Compared ignoring case as a single-part name, so a schema-qualified call is not
            // treated as the builtin.
            return node.Name is ISqlSingleNameExpr singleName
                   && singleName.GetName(NameFormat.DefaultName)
                       .Equals("STATS_DATE", StringComparison.OrdinalIgnoreCase);
        }

        protected override SqlFunctionExpr NewNode(SqlFunctionExpr node, TSqlToSnowContext ctx)
        {
            // Marked unavailable on the original node so reports count the call as having no
            // equivalent.
            if (ctx.OriginalNode is SqlFunctionExpr originalNode)
            {
                originalNode.SetMigrationStatus(ctx.ItemInstance, FunctionMigrationStatus.Pending);
            }

            // The call is kept in the output and only tagged for manual migration.
            EwiProcessor.AddEwiDecoration(node, ctx, IssueName.USED_STATISTICS_USER_METADATA, CommentPos.NodeTop);
            return node;
        }
    }
}
