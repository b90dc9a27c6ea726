namespace Miberia.Snow.TSqlToSnow.DynamicSql
{
    using System;
    using System.Collections.Generic;
    using System.Diagnostics.CodeAnalysis;
    using Zenletia.Common.Tools;
    using Zenletia.Common.Tools.Composition;
    using Zenletia.Common.Tools.Transform;
    using System.Linq;
    using System.ComponentModel.Composition;
    using Zenletia.Common.AST;
    using Miberia.Snow.Assessment.Models;
    using Miberia.Snow.Common;
    using Miberia.Snow.Common.DynamicSql;
    using Miberia.Snow.Common.DynamicSql.Replacers;
    using Miberia.Snow.Common.DynamicSql.Tree;
    using Miberia.Snow.Issues;
    using Miberia.Snow.TSqlToSnow.Procedure;
    using Miberia.Snow.TSqlToSnow.Utilities;
    using Miberia.AnsiSql.AST;
    using Miberia.Transact.Script.Ast;
    using Miberia.Transact.Sql.Ast;

    /// <summary>
    /// T-SQL-flavored dynamic SQL replacer. Owns the T-SQL signals the generic
    /// <see cref="DynamicSqlBlockReplacer"/> avoids (removed-partition
    /// <c>ALTER TABLE</c> recognition, no-op statement filtering).
    /// </summary>
    [Export("Sy->Snow", typeof(IExtensibleAstDelegate))]
    [Export("TSql->Snow", typeof(IExtensibleAstDelegate))]
    public class TSqlDynamicSqlBlockReplacer : DynamicSqlBlockReplacer
    {
        /// <summary>
        /// Initializes the replacer with the procedure variable transformation provider.
        /// </summary>
        /// <param name="variableTransformationProvider">Provider defining the semantics of procedure variable declarations and assignments.</param>
        /// <param name="ewiInformation">EWI bus; optional.</param>
        [ImportingConstructor]
        public TSqlDynamicSqlBlockReplacer(
            [Import(typeof(IProcedureVariableTransformationProvider), AllowDefault = true)] IProcedureVariableTransformationProvider variableTransformationProvider,
            [Import(typeof(IEwiInformationService), AllowDefault = true)]  IEwiInformationService ewiInformation)
            : base(variableTransformationProvider, ewiInformation)
        {
        }

        /// <summary>
        /// T-SQL recovery replaces an ERROR-flagged branch with a comment marker,
        /// which is exactly how the script author kills an unreachable branch.
        /// </summary>
        protected override bool ErrorRecoveredBranchIsExecutable => true;

        /// <summary>
        /// Records a runtime <c>EXEC</c> block's statement-parameter context before its
        /// children are reconstructed: the executed variable's <c>SET</c> body belongs to the
        /// seed the grafted block declared, whose parameter declarations bind the body's
        /// numbered <c>:P1</c>/<c>:Pn</c> placeholders. Pushed onto a stack because the
        /// generic pass recurses into nested <c>EXEC</c> string blocks within this one.
        /// </summary>
        /// <param name="node">The block that is about to reconstruct its children.</param>
        /// <param name="ctx">The replacement context.</param>
        protected override void BeforeChildren(SqlDynamicSqlBlockExpr node, ToSnowContext ctx)
        {
            // The base hook runs first so the generic pass has set up its own block state before
            // the T-SQL stacks are pushed; AfterChildren mirrors this by calling the base last.
            base.BeforeChildren(node, ctx);

            // Only the T-SQL context carries the string-flag and parameter stacks, so other
            // contexts get the generic behavior alone.
            if (ctx is not TSqlToSnowContext tsqlContext)
            {
                return;
            }

            // The push here and the TryPop in AfterChildren both test IsRuntimeStatementBlock, so
            // the stack stays balanced only while that answer stays the same for a node between
            // the two hooks.
            if (IsRuntimeStatementBlock(node, tsqlContext))
            {
                // The executed variable's body is analyzed as T-SQL, so its
                // quote-doubled string literals are over-escaped when lifted out
                // of the dollar-quoted Snowflake string and must be de-doubled.
                tsqlContext.RuntimeStatementOuterStringFlags.Push(tsqlContext.IsStringForExecuteStatement);
                tsqlContext.IsStringForExecuteStatement = true;
            }

            // Always pushes a frame, even when nothing binds, so ExitStatementParameters can pop
            // exactly once per block.
            EnterStatementParameters(node, tsqlContext);
        }

        /// <summary>
        /// Closes the block opened by <see cref="BeforeChildren"/>.
        /// </summary>
        /// <param name="node">The block whose children were just reconstructed.</param>
        /// <param name="ctx">The replacement context.</param>
        protected override void AfterChildren(SqlDynamicSqlBlockExpr node, ToSnowContext ctx)
        {
            // The exit order is the reverse of the entry order: parameters are restored before the
            // string flag, then the base hook runs.
            if (ctx is TSqlToSnowContext tsqlContext)
            {
                ExitStatementParameters(node, tsqlContext);
                if (IsRuntimeStatementBlock(node, tsqlContext) &&
                    tsqlContext.RuntimeStatementOuterStringFlags.TryPop(out var outerStringFlag))
                {
                    tsqlContext.IsStringForExecuteStatement = outerStringFlag;
                }
            }

            base.AfterChildren(node, ctx);
        }

        /// <summary>
        /// A runtime <c>EXEC</c> block's statement-text parameters are bound from the
        /// executed variable's <c>SET</c> body — the seed the grafted block declared — so the
        /// block's own reconstruct-time graft still serves its preserved <c>EXECUTE IMMEDIATE</c>.
        /// The outer context is saved and restored by <see cref="ExitStatementParameters"/>,
        /// so nested string blocks are bound from their own executed variables.
        /// </summary>
        /// <param name="node">The block about to reconstruct its children.</param>
        /// <param name="ctx">The replacement context.</param>
        private static void EnterStatementParameters(SqlDynamicSqlBlockExpr node, TSqlToSnowContext ctx)
        {
            // Both stay null for fragments that are not the statement argument of an
            // sp_executesql-style call; a null frame still restores the outer parameters on exit.
            string executedVariable = null;
            TSqlExecutedStringParameters parameters = null;
            if (TryGetStatementExecute(node, ctx, out _) &&
                TSqlDynamicSqlDropIndexRecognizer.TryGetExecutedVariable(node, out executedVariable))
            {
                parameters = TSqlParameterizedSpExecuteSqlScope.FindStatementParameters(executedVariable, ctx);
            }

            // The outer ExecutedStringParameters is saved in the frame whether or not this block
            // binds its own, so a nested block can never leak its parameters to its parent.
            ctx.GraftedStatementParameters.Push(
                (executedVariable, parameters, ctx.ExecutedStringParameters));

            // With no parameters found, the block inherits the enclosing block's parameters rather
            // than clearing them.
            if (parameters != null)
            {
                ctx.ExecutedStringParameters = parameters;
            }
        }

        /// <summary>
        /// Restores the outer context saved by <see cref="EnterStatementParameters"/> once the
        /// block's children have been reconstructed, and records fully bound statement bodies
        /// for consumer-side recovery keyed by the statement variable.
        /// </summary>
        /// <param name="node">The block whose children were just reconstructed.</param>
        /// <param name="ctx">The replacement context.</param>
        private static void ExitStatementParameters(SqlDynamicSqlBlockExpr node, TSqlToSnowContext ctx)
        {
            // An empty stack means no matching Enter ran, so there is nothing to restore.
            if (!ctx.GraftedStatementParameters.TryPop(out var saved))
            {
                return;
            }

            // Restored before the early returns so the outer context comes back even when nothing
            // is recorded.
            ctx.ExecutedStringParameters = saved.OuterParameters;
            // Only the first block seen for a statement variable is recorded; later blocks for the
            // same variable leave the earlier entry as it is.
            if (saved.StatementVariable == null || saved.BoundParameters == null ||
                ctx.ParameterizedStatementBlocks.ContainsKey(saved.StatementVariable))
            {
                return;
            }

            // A body counts as fully bound only when every branch ran as a batch; for example, 3
            // runnable batches against 3 branches is fully bound, 2 against 3 is not.
            var fullyBound = !saved.BoundParameters.HasUnrunnableBatch &&
                             saved.BoundParameters.RunnableBlockBatches == node.Branches.Count;
            TSqlDynamicSqlDropIndexRecognizer.RecordParameterizedStatementBlock(
                saved.StatementVariable,
                fullyBound,
                ctx);
        }

        /// <summary>
        /// Reconstructs the dynamic SQL string while capturing EWIs emitted inside a runtime
        /// <c>EXEC()</c> statement block. If the reconstructed argument resolves later through
        /// that captured EWI instead of a local backprop literal, that EWI belongs to the dropped
        /// argument expression rather than the reconstructed <c>EXECUTE IMMEDIATE</c> result.
        /// </summary>
        /// <param name="node">The dynamic SQL block being replaced.</param>
        /// <param name="ctx">The replacement context.</param>
        /// <param name="result">The reconstructed expression.</param>
        /// <returns>True when replacement committed.</returns>
        protected override bool Replace(SqlDynamicSqlBlockExpr node, ToSnowContext ctx, out SqlExpr result)
        {
            // The backprop table is snapshotted here so that only the keys added by this block's
            // reconstruction are encoded afterwards.
            var anchor = ctx.CurrentItem.SourceBuilder?.Origin?.Root;
            var tableKeysBefore = anchor == null ? new HashSet<int>() : Decorations.GetBackPropTable(anchor, ctx.ItemInstance)?.Keys.ToHashSet() ?? new HashSet<int>();
            var replaced = ReconstructArgument(node, ctx, out result);
            // This runs on the raw result, before literal encoding can replace the node that
            // carries the comment-out flags.
            MarkRemovedPartitionAlterBlock(node, result, ctx);
            var escapeInNewScriptTypeToken = ctx.OriginalNode is SqlDynamicSqlBlockExpr originalText &&
                                             originalText.HoldsBackslashDynamicSqlText(ctx.ItemInstance);
            SpellBackPropagatedValues(anchor, tableKeysBefore, escapeInNewScriptTypeToken, GetNumberedBindDeclarations(node, ctx), ctx);
            // When encoding returns a new node, its decorations are copied from the old result so
            // EWIs and comment-out marks survive the swap.
            var literalizedResult = TSqlDynamicSqlTextLiteralEncoder.Encode(result, escapeInNewScriptTypeToken, ctx);
            if (!ReferenceEquals(literalizedResult, result))
            {
                ctx.CurrentItem.SourceBuilder?.CopyDecorations(literalizedResult, result, true);
                result = literalizedResult;
            }

            // The transaction and runtime-value marks are copied from the original block onto the
            // result; a runtime-value mark is copied only together with a transaction mark.
            if (ctx.OriginalNode is SqlDynamicSqlBlockExpr originalBlock &&
                originalBlock.HoldsDynamicSqlTransaction(ctx.ItemInstance))
            {
                ((ICompound)result)?.MarkHoldsDynamicSqlTransaction(ctx.ItemInstance);
                if (originalBlock.HoldsDynamicSqlRuntimeValue(ctx.ItemInstance))
                {
                    ((ICompound)result)?.MarkHoldsDynamicSqlRuntimeValue(ctx.ItemInstance);
                }
            }

            return replaced;
        }

        /// <summary>
        /// Encodes the back-propagated values added during reconstruction as dynamic SQL text
        /// literals and binds their numbered placeholders to the given declarations.
        /// </summary>
        private static void SpellBackPropagatedValues(
            Zenletia.Common.AST.ICompound anchor,
            HashSet<int> tableKeysBefore,
            bool escapeSplicedValues,
            IReadOnlyList<TSqlSpExecuteSqlNativeLowering.ParameterDeclaration> boundDeclarations,
            ToSnowContext ctx)
        {
            var table = anchor == null ? null : Decorations.GetBackPropTable(anchor, ctx.ItemInstance);
            if (table == null)
            {
                return;
            }

            var changed = false;
            // Keys present before reconstruction were spelled by an earlier block and are left
            // untouched, so no value is encoded twice.
            var keysAdded = table.Keys.Where(key => !tableKeysBefore.Contains(key)).ToList();
            foreach (var key in keysAdded)
            {
                var spelled = TSqlDynamicSqlTextLiteralEncoder.Encode(
                    table[key],
                    escapeSplicedValues,
                    ctx);
                if (boundDeclarations != null)
                {
                    spelled = TSqlDynamicSqlParameterBinder.Bind(spelled, boundDeclarations, ctx);
                }

                // The table is written back only when some value actually changed identity.
                if (!ReferenceEquals(spelled, table[key]))
                {
                    table[key] = spelled;
                    changed = true;
                }
            }

            if (changed)
            {
                Decorations.SetBackPropTable(anchor, ctx.ItemInstance, table);
            }
        }

        private bool ReconstructArgument(SqlDynamicSqlBlockExpr node, ToSnowContext ctx, out SqlExpr result)
        {
            if (ctx is not TSqlToSnowContext tsqlContext ||
                !IsRuntimeStatementBlock(node, tsqlContext) ||
                ctx.CurrentItem.SourceBuilder?.Origin?.Root is not { } anchor)
            {
                return base.Replace(node, ctx, out result);
            }

            // This is a second snapshot, narrower than the one in Replace, that covers only the
            // base reconstruction.
            var tableKeysBefore = Decorations.GetBackPropTable(anchor, ctx.ItemInstance)?.Keys.ToHashSet() ?? new HashSet<int>();
            var replaced = base.Replace(node, ctx, out result);
            var table = Decorations.GetBackPropTable(anchor, ctx.ItemInstance);
            if (table == null)
            {
                return replaced;
            }

            var keysAdded = table.Keys.Where(key => !tableKeysBefore.Contains(key)).ToList();
            // A backprop entry absorbed by the dynamic SQL analyzer means the argument was rebuilt
            // structurally, so the EWIs captured for it are kept.
            var hasStructuralArgumentPath = keysAdded.Any(key =>
                Decorations.TryGetBackPropNode(ctx.ItemInstance, key, out var backPropNode) &&
                backPropNode != null &&
                Decorations.IsAbsorbedByDynamicSqlAnalyzer(backPropNode, ctx.ItemInstance));
            if (hasStructuralArgumentPath)
            {
                return replaced;
            }

            // Otherwise the added entries belong to the dropped argument expression, so they are
            // removed from both the table and the expected ids; leaving them would attach them to
            // the EXECUTE IMMEDIATE result.
            foreach (var key in keysAdded)
            {
                table.Remove(key);
            }

            Decorations.SetBackPropTable(anchor, ctx.ItemInstance, table);
            var expectedBackPropIds = Decorations.GetExpectedBackPropIds(anchor, ctx.ItemInstance);
            if (expectedBackPropIds != null)
            {
                expectedBackPropIds.ExceptWith(keysAdded);
                Decorations.SetExpectedBackPropIds(anchor, ctx.ItemInstance, expectedBackPropIds);
            }

            return replaced;
        }

        /// <summary>
        /// A recovered <c>ALTER TABLE</c> inside a dynamic SQL string can contain a partition
        /// expression that belongs to a removed T-SQL partitioning object. The generic assembler
        /// keeps the useful reconstructed statement; this T-SQL pass marks only EWI-bearing removed
        /// partition fragments so generated Snowflake code keeps the statement commented out.
        /// </summary>
        private void MarkRemovedPartitionAlterBlock(SqlDynamicSqlBlockExpr node, SqlExpr result, ToSnowContext ctx)
        {
            // A result that is already partly commented out has been decided elsewhere and is left
            // unchanged.
            if (result is not ICompound resultNode ||
                resultNode.SomeBranchesCommentedOut(ctx.ItemInstance))
            {
                return;
            }

            var preserveCommentedResult = resultNode.AllBranchesCommentedOut(ctx.ItemInstance);
            var fallbackEwis = resultNode.GetPreservedBranchEwisFallback(ctx.ItemInstance);
            // Work continues only when a PartitionsRemoved EWI is present or the whole result is
            // already commented out.
            if (!preserveCommentedResult &&
                !fallbackEwis.Any(ewi => ewi.IssueName == IssueName.PartitionsRemoved))
            {
                return;
            }

            // Every branch must be recognized as a removed-partition ALTER; a single other branch
            // leaves the result unmarked.
            var executedVariables = new List<string>();
            foreach (var branch in node.Branches)
            {
                string reconstructedText;
                try
                {
                    reconstructedText = PrettyPrintBranchForReconstruction(branch, ctx);
                }
                catch (NullReferenceException)
                {
                    // A branch that cannot be printed stops the marking, and the result keeps its
                    // current flags.
                    return;
                }

                var assembler = DynamicSqlBlockAssembler.From(reconstructedText, null, null);
                if (!TSqlDynamicSqlPartitionAlterRecognizer.IsRemovedPartitionAlter(reconstructedText) &&
                    !IsUnresolvedRemovedPartitionAlterValue(assembler, ctx))
                {
                    return;
                }

                if (assembler.GetBareVarName() is { } executedVariable)
                {
                    executedVariables.Add(executedVariable);
                }
            }

            // Full comment-out is used only when every write to the executed variables is tracked
            // by the enclosing batch; otherwise only some branches are marked.
            var hasOnlyTrackedWrites =
                ctx is TSqlToSnowContext tsqlContext &&
                HasOnlyTrackedWrites(executedVariables, tsqlContext);

            if (preserveCommentedResult)
            {
                if (!hasOnlyTrackedWrites)
                {
                    // EWI-preserved fragments still need the removed-partition comment-out
                    // unless every write to the executed variables is tracked.
                    resultNode.ClearAllBranchesCommentedOut(ctx.ItemInstance);
                    resultNode.SetSomeBranchesCommentedOut(ctx.ItemInstance);
                }
                return;
            }

            if (hasOnlyTrackedWrites)
            {
                resultNode.SetAllBranchesCommentedOut(ctx.ItemInstance);
            }
            else
            {
                resultNode.SetSomeBranchesCommentedOut(ctx.ItemInstance);
            }

            // The PartitionsRemoved EWIs are consumed here by the comment-out, so they are dropped
            // from the fallback list to avoid reporting them a second time.
            resultNode.SetPreservedBranchEwisFallback(
                ctx.ItemInstance,
                fallbackEwis.Where(ewi => ewi.IssueName != IssueName.PartitionsRemoved).ToList());
        }

        /// <summary>
        /// Recognizes an outer wrapper around a variable whose back-propagated value already
        /// resolved to a removed partition <c>ALTER TABLE</c> literal.
        /// </summary>
        private static bool IsUnresolvedRemovedPartitionAlterValue(
            DynamicSqlBlockAssembler assembler,
            ToSnowContext ctx)
        {
            return assembler.GetBareVarName() is not null &&
                   assembler.GetOuterWrapId() is { } outerWrapId &&
                   Decorations.TryGetBackPropNode(ctx.ItemInstance, outerWrapId, out var backPropNode) &&
                   backPropNode is SqlExpr sqlExpr &&
                   TSqlDynamicSqlPartitionAlterRecognizer.IsRemovedPartitionAlter(sqlExpr);
        }

        private static bool HasOnlyTrackedWrites(List<string> executedVariables, TSqlToSnowContext ctx)
        {
            // With no executed variables there is nothing untracked, so the writes count as
            // tracked.
            if (executedVariables.Count == 0)
            {
                return true;
            }

            var parents = ctx.GetParents();
            // The walk goes from the innermost parent outward, and only the nearest batch decides.
            for (var index = parents.Count - 1; index >= 0; index--)
            {
                if (parents[index] is TSqlsBatch batch)
                {
                    var untrackedWrites = batch.GetUntrackedWriteVariables(ctx.ItemInstance);
                    // A batch with no untracked-write set counts as untracked; names are compared
                    // without their leading '@'.
                    return untrackedWrites != null &&
                           !executedVariables.Any(variable => untrackedWrites.Contains(variable.TrimStart('@')));
                }
            }

            // Without any enclosing batch, the writes cannot be shown to be tracked.
            return false;
        }

        /// <summary>
        /// The declarations the numbered <c>:P1</c>/<c>:Pn</c> placeholders of the analyzed body
        /// bind to. The block's runtime <c>EXEC</c> lowering is its single source of truth; null
        /// for blocks that lowered as compile-time pseudo-calls or native batches.
        /// </summary>
        private static IReadOnlyList<TSqlSpExecuteSqlNativeLowering.ParameterDeclaration> GetNumberedBindDeclarations(
            SqlDynamicSqlBlockExpr node,
            ToSnowContext ctx)
        {
            if (ctx is TSqlToSnowContext tsqlContext &&
                TryGetStatementExecute(node, tsqlContext, out var execute) &&
                tsqlContext.RuntimeSpExecuteSqlPlans.TryGetValue(execute, out var plan) &&
                plan.NumberedBinds)
            {
                return plan.Declarations;
            }

            return null;
        }

        private static bool IsRuntimeStatementBlock(SqlDynamicSqlBlockExpr node, TSqlToSnowContext ctx) =>
            TryGetStatementExecute(node, ctx, out var execute) &&
            ctx.RuntimeSpExecuteSqlPlans.ContainsKey(execute);

        /// <summary>
        /// The concrete dynamic <c>EXEC</c> that runs this dynamic SQL block, or null for
        /// dynamic SQL fragments that are not bound as a statement.
        /// </summary>
        private static bool TryGetStatementExecute(
            SqlDynamicSqlBlockExpr node,
            TSqlToSnowContext ctx,
            [NotNullWhen(true)] out SqlExecute execute)
        {
            execute = null;
            var parents = ctx.GetParents();
            // The block must be the first argument of an sp_executesql body that has at least
            // three parameters, and it must not sit under INSERT ... EXEC.
            if (parents.FirstOfType<TSqlExecuteProcedureArg>(ctx) is { } arg &&
                parents.FirstOfType<SqlExecute>(ctx) is { ExecuteBody: TSqlExecuteSpExecSqlBody {
                    Parameters.Count: >= 3,
                } body } candidate &&
                ReferenceEquals(body.Parameters[0], arg) &&
                !parents.HasOfType<TSqlInsertIntoExecute>(ctx))
            {
                execute = candidate;
                return true;
            }

            return false;
        }

        /// <summary>
        /// A non-error <c>DROP INDEX</c> inside a procedure has no useful runtime effect in this
        /// T-SQL-to-Snowflake translation, so it is treated as a no-op statement.
        /// </summary>
        protected override bool IsNoOpStatement(ICompound statement, ToSnowContext ctx) =>
            statement is TSqlDropIndex dropIndex &&
            !dropIndex.IsError &&
            ctx is TSqlToSnowContext tsqlContext && tsqlContext.IsInsideProcedure;

        protected override bool IncludeBranchEwiFallback(Ewi ewi)
        {
            // Bulk-with transformation EWIs are kept out of the branch fallback, matched by the
            // suffix of the node type name.
            if (ewi.IssueName == IssueName.TransformedBlockWithIssues &&
                ewi.NodeType.EndsWith("TSqlBulkWith", System.StringComparison.Ordinal))
            {
                return false;
            }

            return true;
        }
    }
}
