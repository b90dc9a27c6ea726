/*
 * Script-level counterpart of TSqlCompoundSetSplitHandler: it splits a TSqlsStat that wraps a
 * non-error compound SET into one simple SET per reported option. It runs at Last priority and
 * applies only when the option report's handledBeforeChildren flag is set. Unlike the TSqlStat
 * handler, it does not check for table-valued functions. IsApplicable and NewNodes both read the
 * report. Each new statement gets a semicolon terminator only if the original had a termination
 * token. It also gets its issue above, and it is commented out unless its option is breaking.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Script.Ast;
using Miberia.Transact.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Splits a script-level compound set statement at the TSqlsStat level instead of the
    /// TSqlStat level.
    /// </summary>
    [Export(typeof(ITSqlsStatHandler))]
    public class TSqlsCompoundSetSplitHandler : TSqlsStatHandler
    {
        private readonly IEwiInformationService ewiInformationService;

        /// <inheritdoc/>
        public override Miberia.Snow.Common.PriorityLevel SCPriority => Miberia.Snow.Common.PriorityLevel.Last;

        /// <summary>
        /// Imports the EWI metadata service needed to resolve issue semantics.
        /// </summary>
        [ImportingConstructor]
        public TSqlsCompoundSetSplitHandler(IEwiInformationService ewiInformationService)
        {
            this.ewiInformationService = ewiInformationService;
        }

        /// <inheritdoc/>
        public override bool IsApplicable(TSqlsStat node, TSqlToSnowContext context)
        {
            // Only a compound set with no parse error qualifies, and only when the report says it
            // is handled before children.
            if (!(node.Statement is TSqlCompoundSetStatement compoundSet) || compoundSet.IsError) return false;
            TSqlCompoundSetOptionReport.Read(compoundSet, context, ewiInformationService, out var handledBeforeChildren);
            return handledBeforeChildren;
        }

        /// <inheritdoc/>
        protected override ITSqlsStatement[] NewNodes(TSqlsStat node, TSqlToSnowContext ctx)
        {
            // A missing EWI processor yields null, because Attach needs the processor to decorate
            // each statement.
            if (ewiProcessor == null || !(node.Statement is TSqlCompoundSetStatement compoundSet)) return null;

            var reportedOptions = TSqlCompoundSetOptionReport.Read(compoundSet, ctx, ewiInformationService, out _);
            var result = new ITSqlsStatement[reportedOptions.Count];
            // Any termination token on the original is rebuilt as a semicolon on every split
            // statement.
            bool hasTermination = node.HasTerminationToken();

            for (int i = 0; i < reportedOptions.Count; i++)
            {
                var reportedOption = reportedOptions[i];
                // The option name and state become a simple SET, wrapped in a TSqlsStat so it fits
                // the script's statement list.
                var tSqlStat = TSql.SimpleSetStatement(reportedOption.Option, TSql.SingleNameExpr(reportedOption.State));
                var tsqlsStat = hasTermination
                    ? TSqls.Stat(tSqlStat, TSqls.StatementTermination(Miberia.Transact.Script.Ast.StatementTerminationEnum.Semicolon))
                    : TSqls.Stat(tSqlStat);

                Attach(tsqlsStat, reportedOption, ctx);
                result[i] = tsqlsStat;
            }

            return result;
        }

        /// <summary>
        /// Puts the option's issue above the script statement. A breaking option stays live; any
        /// other option is commented out and marked, so it stays in the output but does not run.
        /// </summary>
        private void Attach(TSqlsStat statement, TSqlCompoundSetOptionReport.ReportedOption option, TSqlToSnowContext ctx)
        {
            if (option.Arguments.Length > 0)
            {
                ewiProcessor.AddEwiDecoration(statement, ctx, option.Issue, CommentPos.Above, option.Arguments);
            }
            else
            {
                ewiProcessor.AddEwiDecoration(statement, ctx, option.Issue, CommentPos.Above, Array.Empty<string>());
            }

            if (option.IsBreaking) return;

            Zenletia.Common.Tools.PrettyPrinter.PrettyPrinter.CommentOut(ctx.ItemInstance, statement);
            statement.SetHasCommentOutMarker(ctx.ItemInstance);
        }
    }
}
