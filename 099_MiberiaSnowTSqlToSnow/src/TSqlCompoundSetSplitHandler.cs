/*
 * Splits a script-level TSqlStat that wraps a compound SET statement into one single-option SET
 * statement per option reported by TSqlCompoundSetOptionReport.Read. The split happens only
 * outside table-valued functions and only when the report sets its handledBeforeChildren flag. The
 * same flag makes TSqlCompoundSetStatementReplacer leave the node alone, so each option is
 * decorated once. IsApplicable and NewNodes each read the report, so both calls must see the same
 * option list. Every new statement keeps the original's semicolon, carries its own issue above it,
 * and is commented out unless its option is breaking.
 */
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Snow.Common;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Splits a mixed compound set statement at TSqlStat level so every option can keep its
    /// own tracker entry even when only part of the group is unsupported.
    /// </summary>
    [Export(typeof(ITSqlStatHandler))]
    public class TSqlCompoundSetSplitHandler : TSqlStatHandler
    {
        private readonly IEwiInformationService ewiInformationService;

        /// <summary>
        /// Imports the EWI metadata service needed to resolve issue semantics.
        /// </summary>
        [ImportingConstructor]
        public TSqlCompoundSetSplitHandler(IEwiInformationService ewiInformationService)
        {
            this.ewiInformationService = ewiInformationService;
        }

        /// <inheritdoc/>
        public override bool IsApplicable(TSqlStat node, TSqlToSnowContext context)
        {
            // Compound sets inside a table-valued function body are never split here.
            if (context.IsInTableValuedFunction) return false;
            if (!(node.Stat is TSqlCompoundSetStatement compoundSet) || compoundSet.IsError) return false;
            TSqlCompoundSetOptionReport.Read(compoundSet, context, ewiInformationService, out var handledBeforeChildren);
            return handledBeforeChildren;
        }

        /// <inheritdoc/>
        protected override SqlStat[] NewNodes(TSqlStat node, TSqlToSnowContext ctx)
        {
            // A missing EWI processor yields null, because Attach needs the processor to decorate
            // each statement.
            if (ewiProcessor == null || !(node.Stat is TSqlCompoundSetStatement compoundSet)) return null;

            var reportedOptions = TSqlCompoundSetOptionReport.Read(compoundSet, ctx, ewiInformationService, out _);
            // One output statement per reported option, in report order; three reported options
            // fill result[0] to result[2].
            var result = new SqlStat[reportedOptions.Count];
            bool hasSemicolon = node.Semicolon.HasValue;

            for (int i = 0; i < reportedOptions.Count; i++)
            {
                var reportedOption = reportedOptions[i];
                // The option name and its state become a simple SET whose argument is a
                // single-name expression.
                var stmt = TSql.Stat(
                    TSql.SimpleSetStatement(reportedOption.Option, TSql.SingleNameExpr(reportedOption.State)),
                    hasSemicolon);

                Attach(stmt, reportedOption, ctx);
                result[i] = stmt;
            }

            return result;
        }

        /// <summary>
        /// Puts the option's issue above the statement, passing an empty argument array when the
        /// option has none. A breaking option stays live so its issue marks real code. Any other
        /// option is commented out and marked, so it stays visible in the output but does not run.
        /// </summary>
        private void Attach(TSqlStat statement, TSqlCompoundSetOptionReport.ReportedOption option, TSqlToSnowContext ctx)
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
