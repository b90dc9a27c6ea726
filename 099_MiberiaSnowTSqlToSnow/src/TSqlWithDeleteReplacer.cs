/*
 * Rewrites a statement-level WITH ... DELETE. It applies when the statement is a SqlWithCte that
 * carries the with-delete decoration for the current item and that the injected keep-set swap
 * helper can rewrite. NewNodes builds the swap statements and turns each one into a
 * semicolon-terminated script statement.
 */
using System.ComponentModel.Composition;
using Miberia.Snow.Common;
using Miberia.Transact.Script.Ast;
using Miberia.AnsiSql.AST;
using SnowFlake.Common.Script.Ast;
using Zenletia.Common.AST;
using System.Linq;
using Miberia.Snow.TSqlToSnow.Utils.WithQuery;
using Miberia.Assessment.AssessmentMode;

namespace Miberia.Snow.TSqlToSnow
{
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlWithDeleteReplacer : TSqlsStatHandler
    {
        private readonly IWithDeleteKeepSetSwap keepSetSwap;

        [ImportingConstructor]
        public TSqlWithDeleteReplacer(IWithDeleteKeepSetSwap keepSetSwap)
        {
            this.keepSetSwap = keepSetSwap;
        }

        public override PriorityLevel SCPriority => PriorityLevel.Highest - 90;

        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            return node.Statement is SqlWithCte with
                   && TSqlDecorations.HasWithDeleteDecoration(with, context.ItemInstance)
                   && keepSetSwap.IsRewritable(with);
        }

        protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
        {
            // The second argument is the CTE under the context's original node, or null when that
            // node is not a TSqlsStat wrapping a SqlWithCte.
            var swaps = keepSetSwap.BuildSwapStatements(node.Statement as SqlWithCte, (ctx.OriginalNode as TSqlsStat)?.Statement as SqlWithCte);
            if (swaps is null)
            {
                // A null result means no swap could be built, so the decline is recorded and the
                // statement is kept as written.
                keepSetSwap.DeclineUnreadableKeepSet(node.Statement, ctx);
                return [ node ];
            }

            // The original node is marked only on the success path.
            ctx.OriginalNode.MarkTransformation(ctx);

            return [.. swaps.Select(AsScriptStatement)];
        }

        private ITSqlsStatement AsScriptStatement(ISqlTopLevelStatement statement)
        {
            return TSqls.Stat(statement, TSqls.StatementTermination(StatementTerminationEnum.Semicolon))!;
        }
    }
}
