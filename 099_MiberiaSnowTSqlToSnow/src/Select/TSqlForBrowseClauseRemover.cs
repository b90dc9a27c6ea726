/*
 * Removes the FOR clause from a T-SQL SELECT body when that clause is FOR BROWSE. SELECT bodies
 * with no FOR clause, or with a FOR XML or FOR JSON clause, pass through unchanged.
 */
using System.ComponentModel.Composition;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.Json;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Select
{
    /// <summary>
    /// Drops the SQL Server-only FOR BROWSE clause from SELECT statements.
    /// </summary>
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlForBrowseClauseRemover : TSqlSingleReplaceAstDelegate<SqlSelectBody, SqlSelectBody, TSqlToSnowContext>
    {
        /// <inheritdoc />
        public override PriorityLevel SCPriority => PriorityLevel.Priority_6;

        /// <inheritdoc />
        protected override bool IsApplicable(SqlSelectBody node, TSqlToSnowContext context)
        {
            // Only a TSqlSelectBody qualifies, and only when its FOR clause reads as FOR BROWSE.
            return node is TSqlSelectBody body && TSqlForJsonClauseReader.IsForBrowse(body.ForClause);
        }

        /// <inheritdoc />
        protected override SqlSelectBody NewNode(SqlSelectBody node, TSqlToSnowContext ctx)
        {
            // The cast holds because IsApplicable already matched TSqlSelectBody. The context is
            // passed as the copy tracker token source.
            return TSqlForClauseRemover.WithoutForClause((TSqlSelectBody)node, ctx);
        }
    }
}
