using System;
using System.ComponentModel.Composition;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Miberia.AnsiSql.AST;
using Miberia.Assessment.AssessmentMode;
using Miberia.Assessment.AssessmentMode.Model;
using Miberia.Snow.Assessment;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common.DynamicSql.Markers;
using Miberia.Snow.Issues;

namespace Miberia.Snow.Common.Delegates.DynamicSqlAnalysis
{
    /// <summary>
    /// Shared replacer for every dialect's <see cref="ISqlDynamicSqlExecution"/> producer.
    /// Reads the resolved body from the node's dynamic SQL expression, delegates the construction
    /// of the executed statement to <see cref="CreateExecuteImmediate"/>, adds the shared
    /// diagnostics, and lets subclasses customize the final output via
    /// <see cref="PostProcessReplacement"/>.
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Vt->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Hv->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Spark->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Dbx->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Pg->Snow", typeof(IExtensibleAstDelegate))]
    [Export("GP->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Nz->Snow", typeof(IExtensibleAstDelegate))]
    [Export("Db2->Snow", typeof(IExtensibleAstDelegate))]
    public class DynamicSqlExecuteReplacer:
        SingleReplaceAstDelegate<ISqlDynamicSqlExecution, ICompound, ToSnowContext>
    {
        protected static readonly SqlEmit Sql = SqlEmit.Instance;

        private readonly IEwiInformationService ewiInformation;
        private readonly ISqlCodeUnitStateHandler codeUnitStateHandler;

        [ImportingConstructor]
        public DynamicSqlExecuteReplacer(
            [Import(AllowDefault = true)] IEwiInformationService ewiInformation = null,
            [Import("Unit", AllowDefault = true)] ISqlCodeUnitStateHandler codeUnitStateHandler = null)
        {
            this.ewiInformation = ewiInformation;
            this.codeUnitStateHandler = codeUnitStateHandler;
        }

        public override PriorityLevel SCPriority => PriorityLevel.High;

        public override bool AutoPreserveComments => false;

        protected override bool IsApplicable(ISqlDynamicSqlExecution node, ToSnowContext context) =>
            node.GetDynamicSqlExpression() != null && DidAnalyzerRun(context);

        protected override void EnterNode(ISqlDynamicSqlExecution node, ToSnowContext ctx)
        {
            // Register the execution as a code unit, using its origin node when one exists.
            if (node is ISqlCodeUnit && codeUnitStateHandler != null)
            {
                var origin = OriginNodeLocator.FindOriginCounterpart(node, ctx) ?? node;
                codeUnitStateHandler.AddCodeUnit(origin, ctx);
            }

            base.EnterNode(node, ctx);
        }

        /// <summary>
        /// The null check repeats IsApplicable's test; returning the node unchanged with false
        /// leaves the tree as it was.
        /// </summary>
        protected override bool ReplaceNode(ISqlDynamicSqlExecution node, ToSnowContext ctx, out ICompound result)
        {
            var sqlString = node.GetDynamicSqlExpression();
            if (sqlString == null)
            {
                result = node;
                return false;
            }

            var bodyExpr = sqlString.ToBodyExpr();
            // The resolved body passes through the overridable hook before the statement is built,
            // so subclasses rewrite the text before any options or diagnostics are attached.
            bodyExpr = PostProcessResolvedBody(node, sqlString, bodyExpr, ctx);

            var rebuilt = CreateExecuteImmediate(node, bodyExpr, ctx);

            // Copy the source node's decorations onto the rebuilt node, keeping the original positions.
            ctx.CurrentItem.SourceBuilder.CopyDecorations(rebuilt, node, true);
            // Diagnostics run after decorations are copied, so EWIs and comment-outs land on a
            // node that already carries the source positions; the replacement is passed by
            // reference because comment preservation may swap it.
            EmitResolvedDynamicSqlDiagnostics(node, ref rebuilt, ctx);

            // The final hook runs last, so subclass decorations see the replacement after every
            // shared diagnostic.
            PostProcessReplacement(node, rebuilt, ctx);

            result = rebuilt;
            return true;
        }

        /// <summary>
        /// Override to adjust the resolved body expression before the execute statement is built.
        /// Returns the body unchanged by default.
        /// </summary>
        protected virtual SqlExpr PostProcessResolvedBody(SqlExpr bodyExpr, ToSnowContext ctx)
        {
            return bodyExpr;
        }

        /// <summary>
        /// The node-aware overload forwards to the simpler one, so a subclass may override either;
        /// overriding this one bypasses the simpler one.
        /// </summary>
        protected virtual SqlExpr PostProcessResolvedBody(
            ISqlDynamicSqlExecution node,
            ISqlDynamicSqlExpr sqlString,
            SqlExpr bodyExpr,
            ToSnowContext ctx)
        {
            return PostProcessResolvedBody(bodyExpr, ctx);
        }

        /// <summary>
        /// Override in engine-specific extensions to attach additional decorations or annotations
        /// to the final <paramref name="replacement"/> after <see cref="CreateExecuteImmediate"/> and
        /// the shared diagnostics have run. No-op by default.
        /// </summary>
        protected virtual void PostProcessReplacement(
            ISqlDynamicSqlExecution node,
            ICompound replacement,
            ToSnowContext ctx)
        {
        }

        /// <summary>
        /// Shared diagnostics for a replaced Dynamic SQL node: comment preservation, marker and
        /// branch EWIs, dependency-diagnostics hook, conversion-rate penalty and code-unit
        /// context flags.
        /// </summary>
        protected void EmitResolvedDynamicSqlDiagnostics<TResult>(
            ISqlDynamicSqlExecution node,
            ref TResult replacement,
            ToSnowContext ctx)
            where TResult : Compound
        {
            // Preserve the original comments from the source node, except the injected markers.
            MarkerCommentFilter.PreserveOriginalCommentsExceptMarkers(node, ref replacement, ctx, PreserveInnerComments);
            // Order matters: the all-branches check comments the replacement out before later
            // checks run, and the not-parsed check skips bodies whose branches are all commented
            // out.
            EmitMalformedMarkersEwiIfNeeded(node, replacement, ctx);
            EmitAllBranchesCommentedOutIfNeeded(node, replacement, ctx);
            EmitSomeBranchesCommentedOutEwiIfNeeded(node, replacement, ctx);
            EmitDynamicSqlNotParsedIfNeeded(node, replacement, ctx);
            EmitAbandonedBranchUntranslatedIfNeeded(node, replacement, ctx);
            EmitPreservedBranchEwisFallback(node, replacement, ctx);
            EmitInvalidResolvedQueryEwiIfNeeded(node, replacement, ctx);
            EmitMissingDependencyDiagnosticsIfNeeded(node, replacement, ctx);
            // The penalty targets the origin node rather than the replacement, so it does not
            // depend on the decorations added above.
            PenalizeExecutionConversionRateIfNeeded(node, ctx);

            if (node is ISqlCodeUnit)
            {
                codeUnitStateHandler?.UpdateCodeUnitContextFlags(node, replacement, ctx);
            }
        }

        /// <summary>
        /// SC_INVALID_QUERYSTRING when the EXECUTE runs a named variable that the analysis
        /// recorded as an invalid query string.
        /// </summary>
        protected void EmitInvalidResolvedQueryEwiIfNeeded(
            ISqlDynamicSqlExecution node,
            ICompound replacement,
            ToSnowContext ctx)
        {
            // Only a named-variable body of an SqlExecute can match a recorded invalid variable;
            // any other execution form is skipped.
            if (ctx.DynamicSqlInvalidQueryVariables.Count == 0 ||
                node is not SqlExecute { ExecuteBody: SqlExecuteBodyName namedVariable })
            {
                return;
            }
            // The recovered name may be null or empty, in which case no EWI is added.
            var variableName = SqlAstUtils.RecoverGraftedExecuteName(namedVariable, ctx.CurrentFileLocator);
            if (!string.IsNullOrEmpty(variableName) && ctx.DynamicSqlInvalidQueryVariables.Contains(variableName))
            {
                EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.SC_INVALID_QUERYSTRING);
            }
        }

        /// <summary>
        /// Engine-specific hook for additional dependency diagnostics. No-op by default.
        /// </summary>
        protected virtual void EmitMissingDependencyDiagnosticsIfNeeded(
            ISqlDynamicSqlExecution node,
            ICompound replacement,
            ToSnowContext ctx)
        {
        }

        protected static bool DidAnalyzerRun(ToSnowContext ctx) =>
            Decorations.WasAnalyzedForDynamicSql(ctx);

        /// <summary>
        /// When true, a parse error found by the analysis is reported at the execute site even
        /// if no unparsed branch was dropped.
        /// </summary>
        protected virtual bool EmitsDynamicSqlNotParsedAtExecSite => false;

        protected void EmitDynamicSqlNotParsedIfNeeded(
            ISqlDynamicSqlExecution node,
            ICompound replacement,
            ToSnowContext ctx)
        {
            // Reporting requires a parse error recorded by the analysis; either a dropped unparsed
            // branch or the engine's execute-site override then allows it.
            if (node is not ICompound execution ||
                !Decorations.HasDynamicSqlParsingError(execution, ctx.ItemInstance))
            {
                return;
            }

            bool branchDropped = Decorations.DynamicSqlUnparsedBranchDropped(execution, ctx.ItemInstance);
            if (!(EmitsDynamicSqlNotParsedAtExecSite || branchDropped))
            {
                return;
            }

            // Without a dropped branch, only report when the body holds static SQL.
            var body = node.GetDynamicSqlExpression();
            if (body == null || (!branchDropped && !BodyHasStaticSql(body)))
            {
                return;
            }
            // When every branch is commented out, the replacement is already commented out with
            // its own EWI, so this one would be redundant.
            if (Decorations.AllBranchesCommentedOut(body, ctx.ItemInstance))
            {
                return;
            }
            // Skip when a preserved branch already carries the same EWI.
            if (Decorations.GetPreservedBranchEwisFallback(body, ctx.ItemInstance)
                .Any(ewi => ewi.IssueName == IssueName.SC_DYNAMIC_SQL_NOT_PARSED))
            {
                return;
            }

            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.SC_DYNAMIC_SQL_NOT_PARSED);
        }

        /// <summary>
        /// Flags the replacement when any abandoned branch's assignment was not converted.
        /// </summary>
        protected void EmitAbandonedBranchUntranslatedIfNeeded(
            ISqlDynamicSqlExecution node,
            ICompound replacement,
            ToSnowContext ctx)
        {
            if (node is not ICompound execution)
            {
                return;
            }
            var ids = Decorations.GetDynamicSqlAbandonedBranchAssignmentIds(execution, ctx.ItemInstance);
            if (ids == null)
            {
                return;
            }
            // All on an empty id list is true, so an empty list adds no EWI; a null list is
            // handled above.
            if (ids.All(id => IsConvertedAssignment(id, ctx)))
            {
                return;
            }
            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.DYNAMIC_SQL_SET_STATEMENT_UNTRANSLATED);
        }

        /// <summary>
        /// An id equal to the default value 0 never counts as converted, so such an assignment
        /// always triggers the EWI.
        /// </summary>
        private static bool IsConvertedAssignment(int assignmentId, ToSnowContext ctx) =>
            assignmentId != default &&
            Decorations.TryGetBackPropNode(ctx.ItemInstance, assignmentId, out var converted) &&
            converted != null &&
            Decorations.IsEmbeddedSqlConverted(converted, ctx.ItemInstance);

        /// <summary>
        /// True when the body contains at least one SQL literal.
        /// </summary>
        private static bool BodyHasStaticSql(ICompound body)
        {
            // Recursion is depth-first and stops at the first literal; null children are skipped.
            if (body is SqlLiteralExpr)
            {
                return true;
            }
            foreach (var child in body.Children())
            {
                if (child != null && BodyHasStaticSql(child))
                {
                    return true;
                }
            }
            return false;
        }

        protected void EmitMalformedMarkersEwiIfNeeded(
            ISqlDynamicSqlExecution node,
            ICompound replacement,
            ToSnowContext ctx)
        {
            var body = node.GetDynamicSqlExpression();
            if (body == null || !Decorations.HasMalformedMarkers(body, ctx.ItemInstance))
            {
                return;
            }

            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.OPEN_IF_STRING_DROPPED_MARKERS);
        }

        protected void EmitAllBranchesCommentedOutIfNeeded(
            ISqlDynamicSqlExecution node,
            ICompound replacement,
            ToSnowContext ctx)
        {
            var body = node.GetDynamicSqlExpression();
            if (body == null || !Decorations.AllBranchesCommentedOut(body, ctx.ItemInstance))
            {
                return;
            }

            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.DYNAMIC_SQL_ALL_BRANCHES_COMMENTED_OUT);
            // The EWI is added before commenting out so it travels with the commented-out
            // replacement.
            PrettyPrinter.CommentOut(ctx.ItemInstance, replacement);
        }

        protected void EmitSomeBranchesCommentedOutEwiIfNeeded(
            ISqlDynamicSqlExecution node,
            ICompound replacement,
            ToSnowContext ctx)
        {
            var body = node.GetDynamicSqlExpression();
            if (body == null || !Decorations.SomeBranchesCommentedOut(body, ctx.ItemInstance))
            {
                return;
            }

            EwiProcessor.AddEwiDecoration(replacement, ctx, IssueName.DYNAMIC_SQL_SOME_BRANCHES_COMMENTED_OUT);
        }

        protected void EmitPreservedBranchEwisFallback(
            ISqlDynamicSqlExecution node,
            ICompound replacement,
            ToSnowContext ctx)
        {
            EmbeddedSqlEwiHarvester.EmitPreservedBranchEwisFallback(node, replacement, ctx.ItemInstance);
        }

        protected void PenalizeExecutionConversionRateIfNeeded(
            ISqlDynamicSqlExecution node,
            ToSnowContext ctx)
        {
            var body = node.GetDynamicSqlExpression();
            if (body == null)
            {
                return;
            }

            // With no preserved-branch EWIs there is nothing to penalize.
            var preservedBranchEwis = Decorations.GetPreservedBranchEwisFallback(body, ctx.ItemInstance);
            if (preservedBranchEwis.Count == 0)
            {
                return;
            }

            var info = ewiInformation;
            // Without an EWI information service every preserved EWI is treated as an error; with
            // one, only error-level issues cause the penalty.
            if (info != null && !preservedBranchEwis.Any(ewi => info.IsError(ewi.IssueName)))
            {
                return;
            }

            // Mark the origin node of the execution, not the replacement.
            var origin = OriginNodeLocator.FindOriginCounterpart(node, ctx);
            if (origin != null)
            {
                // When the origin counterpart is not found, no penalty is recorded.
                origin.MarkTransformation(ctx, AssessmentStatus.Failed, true, true);
            }
        }

        /// <summary>
        /// Builds the EXECUTE IMMEDIATE statement from its body expression, keeping the source
        /// execute's body options when present. Engine-specific extensions may override it.
        /// </summary>
        protected virtual Compound CreateExecuteImmediate(
            ISqlDynamicSqlExecution node,
            SqlExpr bodyExpr,
            ToSnowContext ctx)
        {
            if (node is SqlExecute execute)
            {
                var executeOptions = execute.ExecuteBody?.ExecuteOptions;
                // Source options are kept only when the list is non-empty; null or empty yields a
                // plain body.
                var body = executeOptions is { Count: > 0 }
                    ? Sql.ExecuteBodyExpr(bodyExpr, executeOptions)
                    : Sql.ExecuteBodyExpr(bodyExpr);
                return execute.Copy(Sql.ExecuteImmediate(), body, ctx);
            }

            // Executions other than SqlExecute get a fresh statement with no options and nothing
            // copied from the source.
            return Sql.Execute(Sql.ExecuteImmediate(), Sql.ExecuteBodyExpr(bodyExpr));
        }
    }
}
