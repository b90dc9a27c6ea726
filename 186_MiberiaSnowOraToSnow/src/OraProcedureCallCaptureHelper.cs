using System.Collections.Generic;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.Common.Collections;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.SnowFlake.Sql.Ast;

namespace Miberia.Snow.OraToSnow
{
    /// <summary>
    /// Anchors the capture statements of wrapped procedure-call expressions to the
    /// statement that evaluates them, so the capture statements ride the emitted statement.
    /// </summary>
    public static class OraProcedureCallCaptureHelper
    {
        /// <summary>
        /// Shared emitter for the Snowflake nodes built when ELSIF branches are nested and when
        /// captures are wrapped into statements.
        /// </summary>
        private static readonly SfEmit Sf = SfEmit.Instance;

        /// <summary>
        /// True when the wrapped call site sits in a position whose capture statements can
        /// be inserted before the emitted statement.
        /// Ancestors are walked innermost-out (per <see cref="SearchState.GetParents"/>),
        /// skipping sequences. Until an anchor is reached, every level must evaluate the
        /// child exactly once: an actual argument of a call, an operand of a fixed
        /// arithmetic, comparison or boolean form, or a select column. The anchor is the
        /// assigned value of an assignment, the condition of an <c>IF</c>, the value of a
        /// <c>RETURN</c>, or the body of a single-row <c>SELECT ... INTO</c>. An
        /// <c>ELSIF</c> condition is accepted only when its branch belongs to an
        /// <c>IF</c> statement. Above the anchor, the next level must be a terminated
        /// statement that is a direct member of the statement list of the container
        /// above it.
        /// </summary>
        /// <param name="callSite">
        /// The wrapped <c>oracleProcedureCall(...)</c> expression being rewritten by
        /// the caller.</param>
        /// <param name="ctx">
        /// Supplies the visit-time ancestor chain (<see cref="SearchState.GetParents"/>);
        /// <see cref="OraToSnowContext.IsInsidePipelinedTableFunction"/> refuses any
        /// capture inside a pipelined table function.</param>
        /// <returns>True when the ancestry preserves the capture; false refuses the
        /// capture.</returns>
        public static bool IsCapturablePosition(object callSite, OraToSnowContext ctx)
        {
            // Captures are never anchored inside a pipelined table function, whatever the
            // ancestry.
            if (ctx.IsInsidePipelinedTableFunction)
            {
                return false;
            }
            ArrayList<Compound>.Array parents = ctx.GetParents();
            object child = callSite;
            // Set when an argument list is crossed and read one level up by the function node that
            // owns that list. It stays -1 until an argument list has been seen, so a function
            // reached without one is refused.
            int argumentIndex = -1;
            bool reachedAnchor = false;
            // Once set, the walk only has to confirm that the next container lists this exact
            // statement.
            ISqlStatementWithTermination captureHostSource = null;
            for (int index = 0; index < parents.Count; index++)
            {
                Compound parent = parents[index];
                if (parent is ISequence<object>)
                {
                    continue;
                }
                // This is the level above the host statement. Its statement list must hold the
                // host by reference, so the captures can be spliced in directly before it.
                if (captureHostSource != null)
                {
                    object owner = null;
                    // The owner is passed so that a loop body is accepted only under a qualifying
                    // loop. At the top of the chain there is no owner.
                    if (index + 1 < parents.Count)
                    {
                        owner = parents[index + 1];
                    }

                    IEnumerable<ISqlStatement> injected = InjectedStatements(parent, owner);
                    if (injected != null)
                    {
                        return injected.Any(statement => ReferenceEquals(statement, captureHostSource));
                    }

                    return false;
                }
                // Directly above the anchor there must be a terminated statement. An anchor nested
                // in any other node has no place to receive the captures.
                if (reachedAnchor)
                {
                    if (parent is not ISqlStatementWithTermination statement)
                    {
                        return false;
                    }

                    captureHostSource = statement;
                    continue;
                }
                // This check comes before the anchor test because an ELSIF condition is never an
                // anchor. Its captures are placed by TryNestCapturingElseIfs, which needs an
                // enclosing IF statement.
                if (parent is SqlElseIf elseIf && elseIf.ConditionalExpression == child)
                {
                    // A capturing ELSIF branch is only splice-safe when it belongs to an
                    // IF statement that can nest it as an ELSE branch.
                    return NextNonSequenceParent(parents, index + 1) is SqlIfStatement;
                }
                if (IsCaptureAnchor(parent, child))
                {
                    reachedAnchor = true;
                    continue;
                }
                switch (parent)
                {
                    case SqlArgumentList:
                        // Records the argument position for the function check at the next level.
                        // A child that is not a direct argument of the list is refused.
                        argumentIndex = IndexOfArgument((SqlArgumentList)parent, child);
                        if (argumentIndex < 0)
                        {
                            return false;
                        }
                        break;
                    default:
                        if (!EvaluatesOperandOnce(parent, child, argumentIndex, ctx))
                        {
                            return false;
                        }
                        break;
                }
                // Each accepted level becomes the child that the next ancestor is tested against.
                child = parent;
            }

            // The chain ran out before an anchor and its host container were both found.
            return false;
        }

        /// <summary>
        /// True when the nearest query on the ancestor chain is a direct
        /// <c>SELECT ... INTO</c> (a single-row fetch from DUAL: no ordering or limiting)
        /// whose enclosing statement is a terminated statement.
        /// </summary>
        /// <param name="ctx">
        /// Supplies the ancestor chain through <see cref="SearchState.GetParents"/>.</param>
        /// <returns>True when the nearest query on the ancestor chain is a
        /// single-row <c>SELECT ... INTO</c> written straight into variables.</returns>
        public static bool IsInSingleRowSelectIntoStatement(OraToSnowContext ctx)
        {
            ArrayList<Compound>.Array parents = ctx.GetParents();
            for (int index = 0; index < parents.Count; index++)
            {
                Compound parent = parents[index];
                // Non-query ancestors such as expressions or sequences are passed over until the
                // first query is reached.
                if (!CommonUtils.IsQuery(parent))
                {
                    continue;
                }

                // Only the NEAREST enclosing query decides.
                return parent is SqlSelect select && IsSingleRowSelectInto(select)
                    && NextNonSequenceParent(parents, index + 1) is ISqlStatementWithTermination;
            }

            return false;
        }

        /// <summary>
        /// Nests any captured ELSIF branches as an ELSE branch holding a nested IF,
        /// starting from the first branch whose condition owns captures, so that each
        /// capturing condition's captures are emitted right before its nested IF.
        /// </summary>
        public static bool TryNestCapturingElseIfs(
            Sequence<SqlElseIf> elseIfs,
            Option<SqlElse> elseBranch,
            IDecorable instance,
            out Sequence<SqlElseIf> keptElseIfs,
            out SqlElse nestedElse)
        {
            keptElseIfs = elseIfs;
            nestedElse = null;

            // Example: with branches A, B, C, D where only B and D own captures, start is 1. D
            // becomes IF D with no ELSIF branches and the original ELSE. Then B becomes IF B with
            // ELSIF C and ELSE (captures of D, IF D). The kept list is just A.
            List<SqlElseIf> branches = elseIfs.ToList();
            List<bool> owns = branches
                .Select(branch => OwnsCaptures(branch.ConditionalExpression, instance))
                .ToList();
            // Branches before the first capturing one stay as ordinary ELSIF branches. With no
            // capturing branch the chain is left untouched and the out values keep their inputs.
            int start = owns.IndexOf(true);
            if (start < 0)
            {
                return false;
            }

            SqlElse current = null;
            if (elseBranch.HasValue)
            {
                current = elseBranch.Value;
            }

            // No ELSIF AST clones: every kept branch keeps its original node and
            // statement list.
            int built = branches.Count;
            for (int pos = branches.Count - 1; pos >= start; pos--)
            {
                // A non-capturing branch is not nested on its own. It is picked up as an ELSIF of
                // the next capturing branch before it.
                if (!owns[pos])
                {
                    continue;
                }

                SqlElseIf branch = branches[pos];

                // The capturing branch becomes a nested IF whose ELSIF branches are the
                // following branches not yet nested, wrapped in an ELSE preceded by the
                // branch condition's captures.
                SfIfStatement inner = Sf.IfStatement(
                    branch.ConditionalExpression,
                    branch.Statements,
                    Sequence.Create(branches.GetRange(pos + 1, built - pos - 1)),
                    current);
                // WithCaptures puts the condition's captures ahead of the nested IF inside the
                // ELSE. This runs them only when every earlier condition was false, which keeps
                // the original evaluation order.
                current = SqlEmit.Instance.Else(Sequence.Create<ISqlStatement>(WithCaptures([Sf.Stat(inner, true)], instance)));
                // Branches from pos onward are now inside current.
                built = pos;
            }

            keptElseIfs = Sequence.Create(branches.GetRange(0, start));
            nestedElse = current;
            return true;
        }

        /// <summary>
        /// Records the capture statements of the procedure-call <paramref name="reference"/>
        /// (via <see cref="OraDecorations.AddProcedureCallCapture"/>).
        /// </summary>
        /// <param name="reference">The active procedure-call expression key.</param>
        /// <param name="captureStatements">Capture statements to attach, in order.</param>
        /// <param name="ctx">Target-instance context.</param>
        public static void RecordCapture(
            SqlExpr reference, IEnumerable<ISqlStatement> captureStatements, OraToSnowContext ctx)
        {
            // Each statement is recorded separately, and the order of the sequence is preserved.
            foreach (ISqlStatement captureStatement in captureStatements)
            {
                OraDecorations.AddProcedureCallCapture(reference, ctx.ItemInstance, captureStatement);
            }
        }

        /// <summary>
        /// Appends to <paramref name="statements"/> the capture statements recorded for
        /// the nodes owned by <paramref name="owner"/>, each capture preceded by the
        /// captures of the nodes it owns in turn. Every node contributes its captures once.
        /// </summary>
        /// <param name="statements">Synthesized statement list to receive captures.</param>
        /// <param name="owner">Host owner whose owned nodes supply the captures.</param>
        /// <param name="instance">Target-instance context for registry lookups.</param>
        public static void InjectCaptures(List<ISqlStatement> statements, ICompound owner, IDecorable instance)
            => InjectOwned(statements, owner, instance, withHoistedBinds: false);

        /// <summary>
        /// Produces a statement list with each statement preceded by its captures.
        /// </summary>
        /// <param name="statements">Normally produced replacement statements.</param>
        /// <param name="instance">Target-instance context for statement ownership.</param>
        /// <returns>The replacement statements with captures injected.</returns>
        public static List<ISqlStatement> WithCaptures(
            IEnumerable<ISqlStatement> statements, IDecorable instance)
        {
            List<ISqlStatement> result = new List<ISqlStatement>();
            foreach (ISqlStatement statement in statements)
            {
                // Captures go before the statement because the statement reads the values they
                // produce.
                InjectCaptures(result, statement, instance);
                result.Add(statement);
            }

            return result;
        }

        /// <summary>
        /// Like <see cref="WithCaptures"/>, applied to the statements after their
        /// USING-clause bind declarations have been hoisted.
        /// </summary>
        public static List<ISqlStatement> WithHoistedBindsAndCaptures(
            IEnumerable<ISqlStatement> statements, IDecorable instance)
            => WithCaptures(
                OraUsingClauseBindHoistHelper.WithHoistedBinds(statements, instance), instance);

        /// <summary>
        /// Like <see cref="InjectCaptures"/>, but every owned node's recorded
        /// USING-clause bind declarations are emitted first, ahead of all captures.
        /// </summary>
        public static void InjectHoistedBindsAndCaptures(
            List<ISqlStatement> statements, ICompound owner, IDecorable instance)
            => InjectOwned(statements, owner, instance, withHoistedBinds: true);

        private static void InjectOwned(
            List<ISqlStatement> statements, ICompound owner, IDecorable instance, bool withHoistedBinds)
        {
            HashSet<ICompound> expanded = new HashSet<ICompound>(ReferenceEqualityComparer.Instance);
            List<ISqlStatement> found = new List<ISqlStatement>();
            // Bind declarations are written as each owned node is visited. Captures are only
            // collected here and emitted after the loop, so every bind precedes every capture.
            foreach (ICompound owned in OraUsingClauseBindHoistHelper.OwnedNodes(owner))
            {
                if (withHoistedBinds)
                {
                    foreach (SqlStat bind
                        in OraDecorations.GetUsingClauseBindDeclarations(owned, instance) ?? new List<SqlStat>())
                    {
                        statements.Add(Sf.Stat(bind, true));
                    }
                }

                CollectCaptures(owned, found, expanded, instance);
            }

            // The same expanded set is passed on, so a node already collected here is not expanded
            // again while nested captures are emitted.
            EmitCaptures(statements, found, expanded, instance);
        }

        /// <summary>
        /// Adds the captures recorded for <paramref name="owned"/>, only the first time
        /// the node is seen.
        /// </summary>
        private static void CollectCaptures(
            ICompound owned, List<ISqlStatement> captures,
            HashSet<ICompound> expanded, IDecorable instance)
        {
            List<ISqlStatement> captureList
                = OraDecorations.GetProcedureCallCaptures(owned, instance);
            // A node is marked as seen only when it has captures. Deduplication therefore applies
            // only to nodes that contribute statements.
            if (captureList != null && expanded.Add(owned))
            {
                captures.AddRange(captureList);
            }
        }

        /// <summary>
        /// Emits the captures in order, each one preceded by the captures recorded for
        /// the nodes it owns (expanded depth-first).
        /// </summary>
        private static void EmitCaptures(
            List<ISqlStatement> statements, List<ISqlStatement> captures,
            HashSet<ICompound> expanded, IDecorable instance)
        {
            // An entry holds either a node whose owned captures still need expanding (Bind is
            // null) or a capture ready to emit (Owned is null).
            Stack<(ICompound Owned, ISqlStatement Bind)> work
                = new Stack<(ICompound, ISqlStatement)>();
            Push(captures);

            // For every capture, its expansion marker is popped before the capture
            // itself, so its own captures are emitted first.
            void Push(List<ISqlStatement> found)
            {
                // Pushing in reverse index order makes the stack pop the captures in their
                // original order.
                for (int index = found.Count - 1; index >= 0; index--)
                {
                    work.Push((null, found[index]));
                    // The capture statement itself is treated as an owner node. Its marker is
                    // pushed last so it pops first, and any captures recorded inside it are
                    // emitted before it.
                    work.Push((found[index], null));
                }
            }

            while (work.Count > 0)
            {
                (ICompound owned, ISqlStatement bind) = work.Pop();
                if (bind != null)
                {
                    statements.Add(Sf.Stat(bind, true));
                }
                else if (owned != null)
                {
                    List<ISqlStatement> childCaptures = new List<ISqlStatement>();
                    foreach (ICompound child in OraUsingClauseBindHoistHelper.OwnedNodes(owned))
                    {
                        CollectCaptures(child, childCaptures, expanded, instance);
                    }

                    // Child captures are pushed above the pending entries, so they are expanded
                    // depth-first.
                    Push(childCaptures);
                }
            }
        }

        private static bool IsCaptureAnchor(object parent, object child)
            => parent switch
            {
                // Only the assigned VALUE is a capture anchor for an assignment.
                OraPlAssignmentStatement assignment => assignment.Expression == child,
                SqlIfStatement condition => condition.ConditionalExpression == child,
                SqlReturnStatement returned
                    => returned.ReturnValue.HasValue && returned.ReturnValue.Value == child,
                SqlSelect select => select.SelectBody == child && IsSingleRowSelectInto(select),
                _ => false
            };

        /// <summary>
        /// True for a direct <c>SELECT ... INTO</c> from DUAL without start options,
        /// ordering, offset, fetch-first or bulk collect, and with no other clauses.
        /// </summary>
        private static bool IsSingleRowSelectInto(SqlSelect select)
        {
            // Any start option, ordering, offset or fetch-first clause refuses the query.
            if (select.SelectBody is not { } body || body.StartOptions.Count != 0
                || select.OrderBy.HasValue || select.ResultOffset.HasValue
                || select.FetchFirstClause.HasValue)
            {
                return false;
            }

            bool hasInto = false;
            bool hasDualSource = false;
            foreach (SqlSelectBodyClause clause in body.SelectBodyClauses)
            {
                switch (clause)
                {
                    // BULK COLLECT can fetch many rows, so it is refused.
                    case OraPlBulkCollectIntoClause:
                        return false;
                    case SqlInto:
                        hasInto = true;
                        break;
                    // Only a FROM with a single table reference named DUAL, compared
                    // case-insensitively, counts as the DUAL source. When several FROM clauses
                    // appear, the last one decides.
                    case SqlFromClause from when from.SingleTableSource is ISqlSingleTableReference table:
                        hasDualSource = string.Equals(
                            table.GetBaseTableName()?.GetName(NameFormat.NameOnly), "DUAL", System.StringComparison.OrdinalIgnoreCase);
                        break;
                    // Any other clause, such as WHERE or GROUP BY, refuses the query.
                    default:
                        return false;
                }
            }

            return hasInto && hasDualSource;
        }

        /// <summary>
        /// True when a branch condition owns at least one recorded procedure-call
        /// capture; such a branch is the only reason an ELSIF chain is rewritten.
        /// </summary>
        private static bool OwnsCaptures(SqlExpr condition, IDecorable instance)
            => OraUsingClauseBindHoistHelper.OwnedNodes(condition)
                .Any(owned => OraDecorations.GetProcedureCallCaptures(owned, instance)?.Count > 0);

        /// <summary>
        /// Sequences are transparent wrappers, so they are skipped when locating the real parent.
        /// Null means no such parent exists.
        /// </summary>
        private static Compound NextNonSequenceParent(ArrayList<Compound>.Array parents, int start)
        {
            for (int index = start; index < parents.Count; index++)
            {
                if (parents[index] is not ISequence<object>)
                {
                    return parents[index];
                }
            }

            return null;
        }

        private static bool EvaluatesOperandOnce(object parent, object child, int argumentIndex, OraToSnowContext ctx)
            => parent switch
            {
                SqlArgument argument => argument.Expr == child,
                SqlNamedArgument argument => argument.Expr == child,
                SqlFunctionExpr function => function.ArgumentList == child
                    && EvaluatesArgument(function, argumentIndex, ctx),
                SqlAnd and => and.Left == child,
                SqlOr or => or.Left == child,
                SqlComparisonOperation or SqlPlus or SqlMinus or SqlMult or SqlDiv or SqlMod
                    or SqlConcatenation or SqlNegate or SqlPositive or SqlNot
                    or SqlParenthesizedBooleanValueExpression => true,
                SqlParenthesizedExpr parenthesized => parenthesized.Expr.Count == 1,
                SqlSelectBody body => body.Columns.Any(column => ReferenceEquals(column, child)),
                _ => false
            };

        private static bool EvaluatesArgument(SqlFunctionExpr function, int argumentIndex, OraToSnowContext ctx)
        {
            // The first argument is always evaluated.
            if (argumentIndex == 0)
            {
                return true;
            }

            if (argumentIndex < 0)
            {
                return false;
            }

            string name = CommonUtils.StripIdentifierDelimiters(
                function.GetName()?.GetName(NameFormat.NameOnly) ?? function.GetNodeName());
            // Later arguments are accepted only for NVL and user-defined function calls. Other
            // functions are refused at this position.
            return string.Equals(name, "NVL", System.StringComparison.OrdinalIgnoreCase)
                || OraUdfTransformationService.IsUserDefinedFunctionCall(function, ctx);
        }

        private static int IndexOfArgument(SqlArgumentList argumentList, object child)
        {
            int index = 0;
            // The position counts every argument, positional or named, in list order.
            foreach (SqlArgumentBase argument in argumentList.Arguments)
            {
                if (argument == child)
                {
                    return index;
                }

                index++;
            }

            // -1 signals that the child is not a direct argument, and the caller refuses the
            // capture.
            return -1;
        }

        /// <summary>
        /// Returns the statement list of a container that can receive captures before
        /// one of its statements. Loop bodies qualify only when their owner is a
        /// <c>LOOP</c>, a <c>WHILE</c>, or an injected loop.
        /// </summary>
        private static IEnumerable<ISqlStatement> InjectedStatements(object node, object owner) => node switch
        {
            OraPlBody body => body.Stats,
            SqlIfStatement conditional => conditional.Statements,
            SqlElseIf elseIf => elseIf.Statements,
            SqlElse elseBranch => elseBranch.Statements,
            SqlBaseLoopBody loopBody when owner is SqlLoop or SqlWhile
                || OraUsingClauseBindHoistHelper.IsInjectedLoop(owner) => loopBody.Statements,
            _ => null
        };
    }
}
