/*
 * Handles non-error compound SET statements for TSql->Snow and Sy->Snow without replacing the
 * node. NewNode reads the option report and leaves the node untouched when the split handlers have
 * claimed it (handledBeforeChildren). Otherwise it puts every reported option's issue above the
 * statement. If no option is breaking, the statement is commented out and marked. When the
 * statement has a terminated wrapper among its parents, the wrapper is commented out instead, so
 * its terminator goes with it.
 */
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Snow.Common;
using Miberia.Snow.Common.Replacers;
using Miberia.Snow.Issues;
using Miberia.Transact.Sql.Ast;
using System;
using System.ComponentModel.Composition;

namespace Miberia.Snow.TSqlToSnow
{
    /// <summary>
    /// Handles T-SQL compound set statements by attaching issue decorations for each reported
    /// option without rewriting the node.
    /// </summary>
    [Export("TSql->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    [Export("Sy->Snow", typeof(Zenletia.Common.Tools.Composition.IExtensibleAstDelegate))]
    public class TSqlCompoundSetStatementReplacer : TopLevelUnitReplaceAstDelegate<TSqlCompoundSetStatement, TSqlCompoundSetStatement, TSqlToSnowContext>
    {
        private readonly IEwiInformationService ewiInformationService;

        /// <summary>
        /// Imports the EWI metadata service needed to build supported-option EWIs.
        /// </summary>
        [ImportingConstructor]
        public TSqlCompoundSetStatementReplacer(IEwiInformationService ewiInformationService)
        {
            this.ewiInformationService = ewiInformationService;
        }

        /// <inheritdoc/>
        public override PriorityLevel SCPriority => PriorityLevel.DuringBooster;

        /// <inheritdoc/>
        protected override void BeforeChildren(TSqlCompoundSetStatement node, TSqlToSnowContext ctx)
        {
            base.BeforeChildren(node, ctx);
            // Runs after the base hook, so the final setting lets the visitor walk this
            // statement's children.
            ctx.Visitor.SkipChildren(false);
        }

        /// <inheritdoc/>
        protected override bool IsApplicable(TSqlCompoundSetStatement node, TSqlToSnowContext context)
            => !node.IsError;

        /// <inheritdoc/>
        protected override TSqlCompoundSetStatement NewNode(TSqlCompoundSetStatement node, TSqlToSnowContext ctx)
        {
            var result = node;
            var reportedOptions = TSqlCompoundSetOptionReport.Read(node, ctx, ewiInformationService, out var handledBeforeChildren);
            // The split handlers take these statements; returning early keeps their options from
            // being decorated a second time.
            if (handledBeforeChildren) return result;
            bool hasUnsupportedOption = false;

            foreach (var reportedOption in reportedOptions)
            {
                AttachIssue(result, reportedOption, ctx);
                // One breaking option keeps the whole statement live, with every option's issue
                // still attached.
                if (reportedOption.IsBreaking) hasUnsupportedOption = true;
            }

            if (!hasUnsupportedOption)
            {
                // The wrapper is preferred so its terminator is commented out too; without one,
                // the statement itself is used.
                var commentedElement = GetTerminationOwner(ctx) ?? result;
                PrettyPrinter.CommentOut(ctx.ItemInstance, commentedElement);
                commentedElement.SetHasCommentOutMarker(ctx.ItemInstance);
            }
            return result;
        }

        /// <summary>
        /// Walks the parents in the order GetParents returns them and takes the first match. That
        /// is either a SQL statement with a terminator around a compound set, or a script statement
        /// that has a termination token and wraps a compound set. It returns null when neither is
        /// found.
        /// </summary>
        private static ICompound GetTerminationOwner(TSqlToSnowContext ctx)
        {
            foreach (var compound in ctx.GetParents())
            {
                if (compound is ISqlStatementWithTermination statWithTerminator
                    && statWithTerminator.GetStatement() is TSqlCompoundSetStatement)
                {
                    return statWithTerminator;
                }

                if (compound is global::SnowFlake.Common.Script.Ast.IScriptStatWithTermination scriptStat
                    && scriptStat.HasTerminationToken()
                    && scriptStat.GetStat() is TSqlCompoundSetStatement)
                {
                    return compound;
                }
            }

            return null;
        }

        /// <summary>
        /// Both branches put the issue above the node; an option with no arguments passes an empty
        /// array.
        /// </summary>
        private void AttachIssue(TSqlCompoundSetStatement result, TSqlCompoundSetOptionReport.ReportedOption reported, TSqlToSnowContext ctx)
        {
            if (reported.Arguments.Length > 0)
            {
                EwiProcessor.AddEwiDecoration(result, ctx, reported.Issue, CommentPos.Above, reported.Arguments);
            }
            else
            {
                EwiProcessor.AddEwiDecoration(result, ctx, reported.Issue, CommentPos.Above, Array.Empty<string>());
            }
        }
    }
}
