/*
 * Rewrites a T-SQL statement wrapping a WITH ... DELETE into swap statements produced by an
 * injected keep-set swap service. It applies when migrating to Snow scripting, the WITH has a
 * with-delete decoration, and the service reports the statement rewritable. The service receives
 * both the current WITH and the original WITH. A null result makes the service decline and leaves
 * the statement as is; otherwise the original node is marked migrated and each swap statement is
 * emitted with a semicolon.
 */
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlToSSWithDeleteReplacer : TSqlStatHandler
    {
        private readonly IWithDeleteKeepSetSwap keepSetSwap;

        [ImportingConstructor]
        public TSqlToSSWithDeleteReplacer(IWithDeleteKeepSetSwap keepSetSwap)
        {
            this.keepSetSwap = keepSetSwap;
        }

        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            if (context.ShouldMigrateToSnowScript
                && node.Stat is SqlWithCte withStatement
                && TSqlDecorations.HasWithDeleteDecoration(withStatement, context.ItemInstance))
            {
                return this.keepSetSwap.IsRewritable(withStatement);
            }

            return false;
        }

        protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            // This is null when the original node is not a TSqlStat or when its statement is not a
            // SqlWithCte.
            var originalWith = ctx.OriginalNode is TSqlStat originalStat
                ? originalStat.Stat as SqlWithCte
                : null;
            var swap = this.keepSetSwap.BuildSwapStatements(node.Stat as SqlWithCte, originalWith);
            if (swap is null)
            {
                // The decline path returns the untouched node, and the original is not marked as
                // migrated.
                this.keepSetSwap.DeclineUnreadableKeepSet(node.Stat, ctx);
                return [node];
            }
            // Marking happens only once swap statements exist, so a declined rewrite is never
            // reported as migrated.
            ctx.OriginalNode.MarkTransformation(ctx, AssessmentStatus.Migrated, false, true, null);

            return swap.Select(statement => TSql.Stat((ISqlStatement)statement, semicolon: true)).ToArray();
        }
    }
}
