/*
 * Rewrites a DELETE statement whose output capture can be converted, putting a capture statement
 * in front of the DELETE. BeforeChildren claims the capture on the context and ExitNode releases
 * it. NewNodes takes whatever capture statement was built in between.
 */
using Zenletia.Common.Tools.Composition;
using Miberia.AnsiSql.AST;
using Miberia.Snow.TSqlToSnow;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;
using Miberia.Snow.TSqlToSnow.Utils;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlToSSDeleteOutputCaptureReplacer : TSqlStatHandler
    {
        /// <summary>
        /// Decides in IsApplicable whether a given DELETE can be rewritten.
        /// </summary>
        private readonly ITSqlDeleteOutputCapture outputCapture;

        [ImportingConstructor]
        public TSqlToSSDeleteOutputCaptureReplacer(ITSqlDeleteOutputCapture outputCapture)
        {
            this.outputCapture = outputCapture;
        }

        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            return context.ShouldMigrateToSnowScript
                && node.Stat is TSqlDelete delete
                && outputCapture.IsRewritable(delete, context);
        }

        public override void BeforeChildren(TSqlStat node, TSqlToSnowContext context)
        {
            context.ClaimDeleteOutputCapture();
        }

        public override void ExitNode(TSqlStat node, TSqlToSnowContext context)
        {
            context.ReleaseDeleteOutputCapture();
        }

        protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            // A null capture leaves the DELETE as it is. When the capture was reported
            // unsupported, the statement gets an issue saying the OUTPUT clause was not migrated.
            var captureStat = ctx.TakeDeleteOutputCapture(out var unsupported);
            if (captureStat == null)
            {
                if (unsupported)
                {
                    ewiProcessor?.AddEwiDecoration(node.Stat, ctx, Issues.IssueName.DmlClauseNotMigrated1, default, "OUTPUT CLAUSE");
                }
                return new SqlStat[] { node };
            }

            // The capture statement comes first, followed by the original DELETE node.
            return new SqlStat[]
            {
                TSql.Stat(captureStat, true),
                node
            };
        }
    }
}
