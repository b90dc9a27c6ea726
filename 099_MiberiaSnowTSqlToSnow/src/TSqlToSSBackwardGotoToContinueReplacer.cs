using Zenletia.Common.AST;
using Microsoft.Extensions.Logging;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Interfaces;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Transact.Sql.Ast;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Replaces a T-SQL backward <c>GOTO</c> statement whose label was recorded as a
    /// backward-loop label with a Snowflake <c>CONTINUE</c>.
    /// </summary>
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlToSSBackwardGotoToContinueReplacer : TSqlStatHandler
    {
        /// <summary>
        /// Determines whether the statement is a <c>GOTO</c> whose label has been recorded as a
        /// backward-loop target within the current script context.
        /// </summary>
        /// <param name="node">The T-SQL statement under inspection.</param>
        /// <param name="context">The transformation context providing migration state and the recorded backward-goto labels.</param>
        /// <returns><c>true</c> when the statement is a backward-loop <c>GOTO</c>; <c>false</c> otherwise.</returns>
        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            // Only GOTO statements with a label whose name was recorded as a backward-loop label
            // qualify; a null label map means no replacement.
            var sqlGoto = node.Stat as SqlGoto;
            return sqlGoto is not null
                && sqlGoto.Label is not null
                && context.ShouldMigrateToSnowScript
                && context.IsInsideScriptNode()
                && (context.GotoBackwardLoopLabels?.ContainsKey(sqlGoto.Label.GetName()) ?? false);
        }

        /// <summary>
        /// Builds the replacement sequence. Marks the original statement's transformation in
        /// the assessment and emits a single Snowflake <c>CONTINUE</c>.
        /// </summary>
        /// <param name="node">The original T-SQL statement.</param>
        /// <param name="ctx">The transformation context providing access to the assessment context.</param>
        /// <returns>An array containing the emitted <c>CONTINUE</c> statement.</returns>
        protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            // The assessment mark goes on the original statement from context, not on the node
            // being replaced; nothing is marked when the original is not a TSqlStat.
            var tSqlStat = ctx.OriginalNode as TSqlStat;
            tSqlStat?.Stat.MarkTransformation(ctx, AssessmentStatus.Migrated);

            // A CONTINUE restarts the enclosing loop, taking the place of the jump back to the
            // label.
            var flow = Sql.FlowInterruptionStatement(FlowInterruptionAction.Continue);
            return [TSql.Stat(flow, true)];
        }
    }
}
