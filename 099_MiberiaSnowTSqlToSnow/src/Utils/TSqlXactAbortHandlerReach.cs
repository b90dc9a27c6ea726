using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.SymbolTable.Interfaces;
using Miberia.Snow.Common;
using Miberia.Snow.TSqlToSnow.DataTypes;
using Miberia.Snow.TSqlToSnow.Utilities;
using Miberia.Transact.SymbolTable;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Utils
{
    /// <summary>
    /// Folds the handlers each SET XACT_ABORT ON reaches into a verdict for it,
    /// once the tree has been walked.
    /// </summary>
    /// <remarks>
    /// The verdict is needed at the SET statement, but the handlers it has to look
    /// at follow it, and a procedure can call a procedure defined later in the
    /// script.
    /// </remarks>
    public sealed class TSqlXactAbortHandlerReach
    {
        public TSqlXactAbortHandlerReach(Compound root)
        {
            Root = root;
            // The root is the bottom module and is never popped, so Peek in Enter and Exit always
            // finds a module.
            this.openModules.Push(new Module(root));
        }

        /// <summary>
        /// The root of the walked tree: the module for every statement outside a
        /// procedure or trigger.
        /// </summary>
        public Compound Root { get; }

        public void Enter(Compound node, TSqlPreProcessContext ctx)
        {
            Module current = this.openModules.Peek();
            switch (node)
            {
                // A procedure or trigger given as the root stays the root module instead of
                // opening a second one.
                case SqlCreateProcedure or SqlCreateTrigger when node != Root:
                    Module procedure = new(node)
                    {
                        DatabaseKey = TSqlUseDatabaseTypeResolver.GetDatabaseKey(node, ctx.ItemInstance)
                    };
                    this.openModules.Push(procedure);
                    // Recorded on entry, so a call can be resolved to a procedure declared later
                    // in the script once the walk is over.
                    RecordProcedure(procedure);
                    break;
                case TSqlTryCatchStatement tryCatch:
                    Handler handler = Classify(
                        tryCatch,
                        this.position,
                        ctx,
                        inProcedure: current.Statement is SqlCreateProcedure);
                    current.Handlers.Add(handler);
                    this.openHandlers.Push(handler);
                    // Handlers that roll back first do not observe the error; every other kind is
                    // counted in the module and in the total that DecideOnce compares them by.
                    if (handler.Kind != HandlerKind.RollbackFirstRethrow && handler.Kind != HandlerKind.RollbackFirst)
                    {
                        current.ObservingHandlerCount++;
                        this.observingHandlerCount++;
                    }
                    break;
                case ISqlLoopStatement:
                    if (current.OpenLoopCount == 0)
                    {
                        current.OutermostOpenLoopPosition = this.position;
                    }
                    current.OpenLoopCount++;
                    break;
                case SqlBaseIf:
                    current.OpenBranchCount++;
                    break;
                case SqlGoto:
                    current.HasGoto = true;
                    break;
                // The not null pattern lets the rest of the case run only for a real node;
                // transaction control counts wherever it sits in the module.
                case not null when TSqlCatchShape.IsTransactionControl(node):
                    current.HasTransactionStatement = true;
                    break;
                // EXECUTE AS is a context switch, not a call, so it adds no call and does not move
                // LastCallPosition.
                case SqlExecuteBody execute when execute is not TSqlExecuteAsBody:
                    current.LastCallPosition = this.position;
                    current.Calls.Add(new Call(
                        this.position,
                        TSqlXactAbortCalleeGuard.Classify(execute, ctx.SymbolResolver, current.DatabaseKey),
                        GetCalleeName(execute)));
                    // Once any trigger makes a call, every procedure or trigger may be re-entered,
                    // which CouldReenter reads for all of them.
                    this.triggerCallsModule |= current.Statement is SqlCreateTrigger;
                    break;
                default:
                {
                    if (IsXactAbortSet(node, out bool isOn))
                    {
                        // An OFF is kept only as a flag; it stops an XACT_STATE() guard in the
                        // module being read as certainly under ON.
                        if (!isOn)
                        {
                            current.HasXactAbortOff = true;
                        }
                        else
                        {
                            int start = this.position;
                            // Inside a loop the statement runs again on the next pass, so what it
                            // reaches starts where the outermost open loop began.
                            if (current.OpenLoopCount > 0)
                            {
                                start = current.OutermostOpenLoopPosition;
                            }
                            // Only a statement outside every loop, IF and TRY/CATCH of its module
                            // surely runs before what follows it.
                            bool unconditional = current.OpenLoopCount == 0
                                && current.OpenBranchCount == 0
                                && current.OpenHandlerCount == 0;
                            this.optionStatements.Add(new OptionStatement(
                                node,
                                current,
                                this.position,
                                start,
                                unconditional));
                        }
                    }
                    break;
                }
            }

            // Counted after the switch, so the TRY/CATCH node itself does not count as inside a
            // handler; only its children do.
            if (node is TSqlTryCatchStatement)
            {
                current.OpenHandlerCount++;
            }
            // Positions count nodes in the order Enter sees them, so a larger number means later
            // in the walk, starting at 0.
            this.position++;
        }

        public void Exit(Compound node)
        {
            Module current = this.openModules.Peek();
            switch (node)
            {
                // The node is checked against the open module so an unmatched exit does not pop
                // another module, and the root is never popped.
                case SqlCreateProcedure or SqlCreateTrigger when node == current.Statement && node != Root:
                    this.openModules.Pop();
                    break;
                // A handler is closed only when it is the one on top; LastPosition then becomes
                // the last node inside it, as position already points past it.
                case TSqlTryCatchStatement
                    when this.openHandlers.Count > 0 && node == this.openHandlers.Peek().Statement:
                    this.openHandlers.Pop().LastPosition = this.position - 1;
                    current.OpenHandlerCount--;
                    break;
                // The guards keep the counts from going negative when an exit has no matching
                // enter.
                case ISqlLoopStatement when current.OpenLoopCount > 0:
                    current.OpenLoopCount--;
                    break;
                case SqlBaseIf when current.OpenBranchCount > 0:
                    current.OpenBranchCount--;
                    break;
            }
        }

        /// <summary>
        /// Decides every SET XACT_ABORT ON. Call after the walk.
        ///
        /// Yields the statement together with its verdict for every SET XACT_ABORT ON.
        /// </summary>
        public IEnumerable<(Compound Statement, TSqlXactAbortVerdict Verdict)> GetVerdicts()
        {
            // Verdicts are cached in Decide, so calling this more than once, or together with
            // GetXactStateCallsInEffect, decides each statement only once.
            return this.optionStatements.Select(
                statement => (statement.Statement, Verdict: Decide(statement)));
        }

        /// <summary>
        /// The XACT_STATE() calls tested by the transaction-state branches that a
        /// SET XACT_ABORT ON with a not-applicable verdict reaches and is certainly
        /// in effect for.
        /// </summary>
        /// <remarks>
        /// Returned as the call expressions, not the statements.
        /// </remarks>
        public IEnumerable<SqlFunctionExpr> GetXactStateCallsInEffect()
        {
            return this.optionStatements
                .Where(statement => Decide(statement) == TSqlXactAbortVerdict.NotApplicable)
                .SelectMany(
                    statement => GetReachedHandlers(statement)
                        .Where(handler => handler.Kind == HandlerKind.XactStateBranch
                            && IsCertainlyInEffect(statement, handler)))
                .SelectMany(handler => handler.XactStateCalls)
                .Distinct();
        }

        /// <summary>
        /// The modules that hold a SET XACT_ABORT ON.
        ///
        /// Root stands for the statements outside any procedure or trigger.
        /// </summary>
        public IEnumerable<Compound> GetModulesSettingOption()
        {
            return this.optionStatements
                .Select(statement => statement.Module.Statement)
                .Distinct();
        }

        /// <summary>
        /// These kinds roll back or leave the transaction alone before rethrowing, so the option
        /// changes nothing they do.
        /// </summary>
        private static bool EndsDoomedTransaction(HandlerKind kind)
            => kind is HandlerKind.RollbackFirstRethrow
                or HandlerKind.RollbackFirst
                or HandlerKind.ReadOnlyRethrow;

        private static bool IsXactAbortSet(
            Compound node,
            out bool isOn)
        {
            switch (node)
            {
                case TSqlSimpleSetStatement simpleSet
                    when TSqlSimpleSetStatementUtils.IsOption(simpleSet, "XACT_ABORT"):
                    isOn = TSqlSetOptionIssues.IsOnState(
                        simpleSet.Argument,
                        out string _);
                    return true;
                // A compound SET that names XACT_ABORT among other options counts, unless it was
                // parsed as an error.
                case TSqlCompoundSetStatement compoundSet when
                    !compoundSet.IsError && compoundSet.Values.Any(IsXactAbort):
                    isOn = TSqlSetOptionIssues.IsOnState(
                        compoundSet.Argument,
                        out string _);
                    return true;
                default:
                    isOn = false;
                    return false;
            }
        }

        /// <summary>
        /// Whether the option named is XACT_ABORT, in any case.
        /// </summary>
        private static bool IsXactAbort(SqlName option)
            => option.GetName(NameFormat.DefaultParameterStyle)
                .Equals("XACT_ABORT", StringComparison.OrdinalIgnoreCase);

        private static IReadOnlyList<string>? GetCalleeName(SqlExecuteBody body)
        {
            // A call through a variable name or sp_executesql has no name to resolve, so it gets
            // null and TryGetProcedure fails it.
            if (body is not TSqlExecuteBody
                {
                    ModuleName.Name: not TSqlAtName
                } tsqlExecute
                || tsqlExecute is TSqlExecuteSpExecSqlBody)
            {
                return null;
            }

            return TSqlRoutineName.Parts(
                tsqlExecute.ModuleName.Name.GetName(NameFormat.DefaultParameterStyle));
        }

        private static Handler Classify(
            TSqlTryCatchStatement tryCatch,
            int startPosition,
            ISymbolResolverContext ctx,
            bool inProcedure)
        {
            // @@TRANCOUNT counts only when it is the session global and not a local with that
            // name.
            Func<TSqlAtNameExpr, bool> isTranCount =
                name => TSqlToSSAtNameBinding.IsTranCount(name)
                    && TSqlSystemVariableUtils.IsSessionGlobal(name, ctx);
            bool writesFirst = WritesBeforeRollback(tryCatch, isTranCount);

            // The order matters: the narrowest shapes are tried first, and RollbackFirstRethrow
            // must win over RollbackFirst for the same block.
            if (IsRollbackFirstRethrow(tryCatch, isTranCount))
            {
                return new Handler(
                    tryCatch,
                    startPosition,
                    HandlerKind.RollbackFirstRethrow,
                    writesFirst,
                    []);
            }

            if (TSqlCatchShape.RollsBackFirst(tryCatch, isTranCount))
            {
                return new Handler(
                    tryCatch,
                    startPosition,
                    HandlerKind.RollbackFirst,
                    writesFirst,
                    []);
            }

            // Only in a procedure.
            if (inProcedure && IsReadOnlyRethrow(tryCatch))
            {
                return new Handler(
                    tryCatch,
                    startPosition,
                    HandlerKind.ReadOnlyRethrow,
                    writesFirst,
                    []);
            }

            // Tried last because its shape overlaps the ones above, but it needs BEGIN TRANSACTION
            // at the start of the TRY.
            if (TryGetXactStateBranchCalls(tryCatch, isTranCount, out List<SqlFunctionExpr> calls))
            {
                return new Handler(
                    tryCatch,
                    startPosition,
                    HandlerKind.XactStateBranch,
                    writesFirst,
                    calls);
            }

            return new Handler(tryCatch, startPosition, HandlerKind.Other, writesFirst, []);
        }

        /// <summary>
        /// Whether the catch block writes, or calls a procedure, before it rolls
        /// the session's transaction back.
        /// </summary>
        private static bool WritesBeforeRollback(
            TSqlTryCatchStatement tryCatch,
            Func<TSqlAtNameExpr, bool> isTranCount)
        {
            foreach (ISqlStatement statement in tryCatch.CatchStatement)
            {
                // Scanning stops at the first rollback; writes after it are not counted.
                if (TSqlCatchShape.IsFullRollback(statement)
                    || TSqlCatchShape.IsTransactionRollbackGuard(statement, isTranCount))
                {
                    return false;
                }

                ISqlStatement inner = TSqlCatchShape.Unwrap(statement);
                // A statement that neither writes nor calls, and holds no write or call below it,
                // is passed over.
                if (inner is not ISqlTransactionalDml
                    && inner is not SqlExecute
                    && (inner is not ICompound compound
                        || !compound.Descendants(includeSelf: false).Any(
                            node => node is ISqlTransactionalDml or SqlExecute)))
                {
                    continue;
                }

                return true;
            }
            return false;
        }

        /// <summary>
        /// A catch block that rolls the transaction back under a guard, then only
        /// writes, and ends with a bare THROW.
        /// </summary>
        private static bool IsRollbackFirstRethrow(
            TSqlTryCatchStatement tryCatch,
            Func<TSqlAtNameExpr, bool> isTranCount)
        {
            Sequence<ISqlStatement> catchStatements = tryCatch.CatchStatement;
            // At least the guard and the THROW are needed; a THROW with arguments raises a new
            // error rather than rethrowing.
            if (catchStatements.Count < 2
                || !TSqlCatchShape.IsTransactionRollbackGuard(catchStatements[0], isTranCount)
                || TSqlCatchShape.Unwrap(catchStatements[^1]) is not TSqlThrowStatement throwStatement
                || throwStatement.ExprSequence.Any())
            {
                return false;
            }
            // Only the statements between the guard and the THROW are checked, so two statements
            // make an empty middle.
            for (int i = 1; i < catchStatements.Count - 1; i++)
            {
                if (TSqlCatchShape.Unwrap(catchStatements[i]) is not ISqlTransactionalDml)
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// A catch block of reads only, ending with a bare THROW.
        /// </summary>
        private static bool IsReadOnlyRethrow(TSqlTryCatchStatement tryCatch)
        {
            Sequence<ISqlStatement> catchStatements = tryCatch.CatchStatement;
            // An empty catch block fails; a block holding only the bare THROW passes.
            if (catchStatements.Count == 0
                || TSqlCatchShape.Unwrap(catchStatements[^1]) is not TSqlThrowStatement throwStatement
                || throwStatement.ExprSequence.Any())
            {
                return false;
            }
            for (int i = 0; i < catchStatements.Count - 1; i++)
            {
                if (TSqlCatchShape.Unwrap(catchStatements[i])
                    is not SqlSelect select)
                {
                    return false;
                }
                if (!OnlyReads(select))
                {
                    return false;
                }
            }
            return true;
        }

        /// <summary>
        /// That the select writes no table, variable or sequence.
        /// </summary>
        private static bool OnlyReads(SqlSelect select)
        {
            // SELECT INTO, an assignment to a variable and NEXT VALUE FOR each write something, so
            // any of them fails the read-only test.
            return !select.DescendentCompounds(includeSelf: false).Any(
                node => node is SqlInto or TSqlLocalVariableAssignExpression or SqlNextValueExpr);
        }

        /// <summary>
        /// A TRY/CATCH that starts with BEGIN TRANSACTION and whose catch block tests
        /// XACT_STATE() against 1 or -1, rolling back first on -1. The calls tested
        /// are collected.
        /// </summary>
        /// <remarks>
        /// Other statements are accepted only after the -1 test, or PRINT statements
        /// before it, and none of them may use XACT_STATE().
        /// </remarks>
        private static bool TryGetXactStateBranchCalls(
            TSqlTryCatchStatement tryCatch,
            Func<TSqlAtNameExpr, bool> isTranCount,
            out List<SqlFunctionExpr> calls)
        {
            calls = [];
            if (!TSqlCatchShape.StartsWithBeginTransaction(tryCatch))
            {
                return false;
            }

            // Set once the -1 test has started with a full rollback; any further test or statement
            // is then accepted if it does not use XACT_STATE().
            bool passedCommitTest = false;
            foreach (ISqlStatement statement in tryCatch.CatchStatement)
            {
                ISqlStatement inner = TSqlCatchShape.Unwrap(statement);
                if (inner is not SqlBaseIf branch
                    || !TryGetXactStateTest(branch, out SqlFunctionExpr? call, out string state))
                {
                    // Before the -1 test only PRINT is allowed, so nothing can run ahead of the
                    // rollback.
                    if (!ContainsXactState(inner) && (passedCommitTest || inner is TSqlPrint))
                    {
                        continue;
                    }

                    return false;
                }

                if (branch.Statements.Any(ContainsXactState))
                {
                    return false;
                }

                calls.Add(call);
                // Only the first -1 test has to begin with the rollback; a -1 test after it, or a
                // 1 test, is only collected.
                bool isRollbackTest = !passedCommitTest && state == UncommittableState;
                if (isRollbackTest && !StartsWithFullRollback(branch.Statements, isTranCount))
                {
                    return false;
                }

                passedCommitTest |= isRollbackTest;
            }

            // A block with no -1 test, or only tests against 1, is not this shape.
            return passedCommitTest;
        }

        /// <summary>
        /// An IF without ELSE or ELSE IF whose condition compares XACT_STATE() for
        /// equality with 1 or -1, on either side.
        /// </summary>
        private static bool TryGetXactStateTest(
            SqlBaseIf branch,
            [NotNullWhen(true)] out SqlFunctionExpr? call,
            out string state)
        {
            call = null;
            state = string.Empty;
            // A branch with ELSE or ELSE IF has another path and is refused.
            if (branch is not
                {
                    Else.HasValue: false,
                    ElseIf.Count: 0
                }
                || TSqlCatchShape.Unparenthesize(branch.ConditionalExpression) is not SqlEql eql)
            {
                return false;
            }

            SqlExpr left = TSqlCatchShape.Unparenthesize(eql.Left);
            SqlExpr right = TSqlCatchShape.Unparenthesize(eql.Right);
            // Both orders are accepted, so XACT_STATE() = -1 and -1 = XACT_STATE() give the same
            // call and state.
            if (left is SqlFunctionExpr xactStateLeft
                && TSqlCatchShape.IsXactStateCall(xactStateLeft)
                && TryGetStateLiteral(right, out state))
            {
                call = xactStateLeft;
                return true;
            }

            if (right is SqlFunctionExpr xactStateRight
                && TSqlCatchShape.IsXactStateCall(xactStateRight)
                && TryGetStateLiteral(left, out state))
            {
                call = xactStateRight;
                return true;
            }
            return false;
        }

        private static bool TryGetStateLiteral(SqlExpr expression, out string state)
        {
            // A negated literal and a signed literal with a minus sign both give a leading minus;
            // a plus sign gives an empty state, so +1 is refused.
            state = expression switch
            {
                SqlNegate { Expr: SqlLiteralExpr { Literal: { } nested } }
                    => "-" + nested.Text,
                SqlSignedNumericLiteral
                {
                    Sign: { HasValue: true },
                    Sign.Value: SqlMinusOperator,
                    Literal: { } signed
                } => "-" + signed.Text,
                SqlSignedNumericLiteral { Sign.HasValue: true } => string.Empty,
                SqlLiteralExpr { Literal: { Kind: LiteralKind.Integer } literal } => literal.Text,
                _ => string.Empty,
            };
            // For example "-1" from SqlNegate is accepted, while "01" or "2" is not.
            return state == "1" || state == "-1";
        }

        private static bool StartsWithFullRollback(
            IEnumerable<ISqlStatement> statements,
            Func<TSqlAtNameExpr, bool> isTranCount)
        {
            List<ISqlStatement> list = statements.ToList();

            // A branch whose only statement is a block without an exception
            // section is read through that block.
            if (list.Count == 1
                && TSqlCatchShape.Unwrap(list[0]) is SqlCompoundStat { Exception.HasValue: false } block)
            {
                list = block.Statements.ToList();
            }

            // PRINT statements ahead of the rollback are skipped.
            ISqlStatement? first = list.FirstOrDefault(
                statement => TSqlCatchShape.Unwrap(statement) is not TSqlPrint);
            // With no statement left, first is null and the check is given null.
            return TSqlCatchShape.IsFullRollback(first)
                || TSqlCatchShape.IsTransactionRollbackGuard(first, isTranCount);
        }

        private static bool ContainsXactState(ISqlStatement statement)
        {
            // Only the descendants are searched; a statement that is not a compound holds no call.
            return (statement as ICompound)?.Descendants(includeSelf: false).Any(
                TSqlCatchShape.IsXactStateCall) == true;
        }

        /// <summary>
        /// Whether the statement is certainly in effect whenever the handler below
        /// runs, which is what an XACT_STATE() guard inside it lets be read.
        /// </summary>
        private static bool IsCertainlyInEffect(
            OptionStatement statement,
            Handler handler)
        {
            // The handler must start after the statement, in a module with no OFF and no GOTO, and
            // the statement must run unconditionally.
            return statement.IsUnconditional
                && handler.StartPosition > statement.Position
                && !statement.Module.HasXactAbortOff
                && !statement.Module.HasGoto;
        }

        /// <summary>
        /// Whether a caller naming the candidate unqualified may resolve to it: a
        /// procedure with no schema, in dbo, or in the caller's own schema.
        /// </summary>
        private static bool IsLookedUpFrom(Module caller, Module candidate)
        {
            // For example dbo.p or a bare p is found from any caller, while s.p is found from a
            // caller named s.q.
            string? calleeSchema = GetSchema(candidate.Name);
            if (string.IsNullOrEmpty(calleeSchema)
                || TSqlRoutineName.Comparer.Equals(calleeSchema, "dbo"))
            {
                return true;
            }

            string? callerSchema = GetSchema(caller.Name);
            return callerSchema != null
                && TSqlRoutineName.Comparer.Equals(calleeSchema, callerSchema);
        }

        private static string? GetSchema(IReadOnlyList<string>? name)
        {
            // For ["db","s","p"] the schema is "s"; a one-part name has none.
            return name is { Count: > 1 } ? name[^2] : null;
        }

        private TSqlXactAbortVerdict Decide(OptionStatement statement)
        {
            // The cache uses reference equality, because two statements with equal fields are
            // still different statements.
            if (this.verdicts.TryGetValue(statement, out TSqlXactAbortVerdict existing))
            {
                return existing;
            }

            TSqlXactAbortVerdict verdict = DecideOnce(statement);
            this.verdicts[statement] = verdict;
            return verdict;
        }

        private TSqlXactAbortVerdict DecideOnce(OptionStatement statement)
        {
            Module module = statement.Module;

            // A handler that observes the error outside this module may see the
            // option's effect differently.
            if (this.observingHandlerCount > module.ObservingHandlerCount)
            {
                return TSqlXactAbortVerdict.NotSupported;
            }

            // Through a GOTO or a re-entry of the module, every call in it is
            // reached, not only those at or after the statement.
            bool reachesEverything = module.HasGoto
                || CouldReenter(module, statement.FirstReachedPosition);

            // Calls before the first reached position are left out unless the module can be
            // reached again.
            List<TSqlXactAbortCallReach> bodyReaches = module.Calls
                .Where(call =>
                    reachesEverything || call.Position >= statement.FirstReachedPosition)
                .Select(call => GetReach(module, call))
                .ToList();

            if (bodyReaches.Contains(TSqlXactAbortCallReach.Unsafe))
            {
                return TSqlXactAbortVerdict.NotSupported;
            }

            List<Handler> handlers = GetReachedHandlers(statement).ToList();

            // Also true when no handler is reached at all.
            if (handlers.All(handler => handler.Kind == HandlerKind.RollbackFirstRethrow))
            {
                return TSqlXactAbortVerdict.NotApplicable;
            }

            // A procedure that opens no transaction of its own, calls only safe
            // procedures and whose handlers do not write before rolling back.
            if (statement.Module.Statement is SqlCreateProcedure
                && !statement.Module.HasTransactionStatement
                && bodyReaches.All(reach => reach == TSqlXactAbortCallReach.Safe)
                && !handlers.Any(handler => handler.WritesBeforeRollback))
            {
                return TSqlXactAbortVerdict.NotApplicableOutsideCallerTransaction;
            }

            // The remaining handlers all end the doomed transaction, or test
            // XACT_STATE() where the statement is certainly in effect.
            if (handlers.All(handler =>
                EndsDoomedTransaction(handler.Kind)
                || (handler.Kind == HandlerKind.XactStateBranch
                    && IsCertainlyInEffect(statement, handler))))
            {
                return TSqlXactAbortVerdict.NotApplicable;
            }

            return TSqlXactAbortVerdict.NotSupported;
        }

        private void RecordProcedure(Module procedure)
        {
            // Triggers get no name; they are never the target of a call.
            if (procedure.Statement is not SqlCreateProcedure { } procedureStatement)
            {
                return;
            }

            IReadOnlyList<string>? name = TSqlRoutineName.Parts(
                procedureStatement.GetName()?.GetName(NameFormat.DefaultParameterStyle));
            if (name == null)
            {
                return;
            }
            procedure.Name = name;

            string identity = name[^1];
            // A second declaration with the same last part marks that identity as repeated, and
            // the first one stays in the dictionary.
            if (!this.proceduresByIdentity.TryAdd(identity, procedure))
            {
                this.repeatedProcedureIdentities.Add(identity);
            }
        }

        private TSqlXactAbortCallReach GetReach(Module caller, Call call)
        {
            // A reach that was settled when the call was recorded is kept; only unresolved calls
            // are looked up here.
            if (call.Reach != TSqlXactAbortCallReach.Unresolved)
            {
                return call.Reach;
            }

            if (!TryGetProcedure(caller, call.CalleeName, out Module? callee))
            {
                return TSqlXactAbortCallReach.Unsafe;
            }

            // Cached by callee, so every caller of a procedure shares one walk.
            if (!this.sameScriptReaches.TryGetValue(callee, out TSqlXactAbortCallReach reach))
            {
                reach = WalkSameScriptCallees(callee);
                this.sameScriptReaches[callee] = reach;
            }
            return reach;
        }

        /// <summary>
        /// The effects anywhere below a same-script procedure, which become the
        /// effects of the call that reaches it.
        /// </summary>
        private TSqlXactAbortCallReach WalkSameScriptCallees(Module start)
        {
            // The seen set stops the walk on recursion, so a cycle of procedures ends.
            HashSet<Module> seen = new() { start };
            Stack<Module> pending = new();
            pending.Push(start);
            bool opensTransactionOfItsOwn = false;

            while (pending.Count > 0)
            {
                Module current = pending.Pop();
                // A handler that does not end the doomed transaction anywhere below makes the
                // whole call unsafe.
                if (current.Handlers.Any(handler => !EndsDoomedTransaction(handler.Kind)))
                {
                    return TSqlXactAbortCallReach.Unsafe;
                }
                opensTransactionOfItsOwn |= current.HasTransactionStatement;

                foreach (Call call in current.Calls)
                {
                    switch (call.Reach)
                    {
                        // Safe calls add nothing, and the walk returns at the first unsafe one.
                        case TSqlXactAbortCallReach.Unsafe:
                            return TSqlXactAbortCallReach.Unsafe;
                        case TSqlXactAbortCallReach.SafeControllingTransaction:
                            opensTransactionOfItsOwn = true;
                            break;
                        case TSqlXactAbortCallReach.Unresolved:
                            if (!TryGetProcedure(current, call.CalleeName, out Module? callee))
                            {
                                return TSqlXactAbortCallReach.Unsafe;
                            }
                            if (seen.Add(callee))
                            {
                                pending.Push(callee);
                            }
                            break;
                    }
                }
            }

            return opensTransactionOfItsOwn
                ? TSqlXactAbortCallReach.SafeControllingTransaction
                : TSqlXactAbortCallReach.Safe;
        }

        /// <summary>
        /// The same-script procedure a call names, when the name resolves to exactly
        /// one declaration.
        /// </summary>
        private bool TryGetProcedure(
            Module caller,
            IReadOnlyList<string>? calleeName,
            [NotNullWhen(true)] out Module? procedure)
        {
            procedure = null;
            // An empty name would make calleeName[^1] throw; GetCalleeName gives null or the parts
            // instead.
            if (calleeName == null
                || this.repeatedProcedureIdentities.Contains(calleeName[^1])
                || !this.proceduresByIdentity.TryGetValue(calleeName[^1], out Module? candidate))
            {
                return false;
            }

            // A one-part name must be one the caller can find unqualified.
            if (calleeName.Count == 1 && !IsLookedUpFrom(caller, candidate))
            {
                return false;
            }

            // A qualified name must match the declared name part by part, so a declaration without
            // a recorded name is refused.
            if (calleeName.Count > 1
                && (candidate.Name == null
                    || !candidate.Name.SequenceEqual(calleeName, TSqlRoutineName.Comparer)))
            {
                return false;
            }

            procedure = candidate;
            return true;
        }

        /// <summary>
        /// The handlers control from the statement can reach.
        /// </summary>
        /// <remarks>
        /// Those not closed before the statement, or every handler of the module
        /// when a GOTO or a re-entry of the module can lead back to them.
        /// </remarks>
        private IEnumerable<Handler> GetReachedHandlers(OptionStatement option)
        {
            Module module = option.Module;
            bool reachesEveryHandler = module.HasGoto
                || CouldReenter(module, option.FirstReachedPosition);
            // A still open handler keeps int.MaxValue as its LastPosition, so it always passes
            // this test.
            return module.Handlers.Where(
                handler => reachesEveryHandler
                    || handler.LastPosition >= option.FirstReachedPosition);
        }

        /// <summary>
        /// Whether a procedure or trigger can be entered again after the statement:
        /// a trigger calls a module, or the module calls one after the statement.
        /// Never for Root.
        /// </summary>
        private bool CouldReenter(Module module, int firstReachedPosition)
        {
            // The root batch runs once, so no call or trigger brings it back.
            if (module.Statement == Root)
            {
                return false;
            }

            // A call at the first reached position itself does not count, only one strictly after
            // it.
            return this.triggerCallsModule || module.LastCallPosition > firstReachedPosition;
        }

        /// <summary>
        /// A procedure, a trigger or the root batch, with what the walk found in it.
        /// </summary>
        private sealed class Module(Compound statement)
        {
            public Compound Statement { get; } = statement;

            /// <summary>
            /// The procedure's name, for a procedure — what the caller names it by.
            /// </summary>
            public IReadOnlyList<string>? Name { get; set; }

            public ISymbolKey? DatabaseKey { get; init; }

            public List<Handler> Handlers { get; } = [];

            public List<Call> Calls { get; } = [];

            /// <summary>
            /// How many of this module's handlers observe the error rather than
            /// only rolling back first.
            /// </summary>
            public int ObservingHandlerCount { get; set; }

            public bool HasGoto { get; set; }

            /// <summary>
            /// Whether the module holds a transaction control statement of its own.
            /// </summary>
            public bool HasTransactionStatement { get; set; }

            /// <summary>
            /// Whether some SET XACT_ABORT inside the module is OFF.
            /// </summary>
            public bool HasXactAbortOff { get; set; }

            /// <summary>
            /// The position of the last call statement, or -1.
            /// </summary>
            public int LastCallPosition { get; set; } = -1;

            public int OpenLoopCount { get; set; }

            public int OpenBranchCount { get; set; }

            /// <summary>
            /// Handlers open around the current node; Enter counts a TRY/CATCH only after reading
            /// this for the statement itself.
            /// </summary>
            public int OpenHandlerCount { get; set; }

            /// <summary>
            /// The position where the outermost open loop began.
            /// </summary>
            public int OutermostOpenLoopPosition { get; set; }
        }

        /// <summary>
        /// A TRY/CATCH block and how its catch block handles the error.
        /// </summary>
        private sealed class Handler(
            Compound statement,
            int startPosition,
            HandlerKind kind,
            bool writesBeforeRollback,
            List<SqlFunctionExpr> xactStateCalls)
        {
            public Compound Statement { get; } = statement;

            public int StartPosition { get; } = startPosition;

            public HandlerKind Kind { get; } = kind;

            /// <summary>
            /// Whether the catch block writes, or calls a procedure, before it rolls
            /// the session's transaction back.
            /// </summary>
            public bool WritesBeforeRollback { get; } = writesBeforeRollback;

            /// <summary>
            /// The XACT_STATE() calls a transaction-state branch tests, or empty for
            /// any other handler.
            /// </summary>
            public List<SqlFunctionExpr> XactStateCalls { get; } = xactStateCalls;

            /// <summary>
            /// The last position inside the block, or int.MaxValue while it is open.
            /// </summary>
            public int LastPosition { get; set; } = int.MaxValue;
        }

        /// <summary>
        /// A procedure call statement, whether EXEC or EXECUTE.
        /// </summary>
        private sealed record Call(
            int Position,
            TSqlXactAbortCallReach Reach,
            IReadOnlyList<string>? CalleeName);

        private sealed record OptionStatement(
            Compound Statement,
            Module Module,
            int Position,
            int FirstReachedPosition,
            bool IsUnconditional);

        /// <summary>
        /// What a catch block does with the error, which is what decides the verdict.
        /// </summary>
        private enum HandlerKind
        {
            /// <summary>
            /// A guarded rollback, then only writes, then a bare THROW.
            /// </summary>
            RollbackFirstRethrow,

            /// <summary>
            /// Rolls the transaction back first, as
            /// <see cref="TSqlCatchShape.RollsBackFirst"/> reads it.
            /// </summary>
            RollbackFirst,

            /// <summary>
            /// Reads only, then a bare THROW, inside a procedure.
            /// </summary>
            ReadOnlyRethrow,

            /// <summary>
            /// Tests XACT_STATE() against 1 or -1, rolling back first on -1.
            /// </summary>
            XactStateBranch,

            Other,
        }

        /// <summary>
        /// Not read; only UncommittableState decides anything.
        /// </summary>
        private const string CommittableState = "1";

        private const string UncommittableState = "-1";

        /// <summary>
        /// The position of the next node in the walk.
        /// </summary>
        private int position;

        /// <summary>
        /// How many handlers that observe the error there are anywhere.
        /// </summary>
        private int observingHandlerCount;

        /// <summary>
        /// Whether a trigger calls a module.
        /// </summary>
        private bool triggerCallsModule;

        private readonly Stack<Module> openModules = new();

        private readonly Stack<Handler> openHandlers = new();

        private readonly List<OptionStatement> optionStatements = [];

        /// <summary>
        /// Procedure declarations indexed by the last part of their name.
        /// </summary>
        private readonly Dictionary<string, Module> proceduresByIdentity =
            new(TSqlRoutineName.Comparer);

        /// <summary>
        /// Identities of more than one declaration, which a call cannot then be
        /// resolved to.
        /// </summary>
        private readonly HashSet<string> repeatedProcedureIdentities =
            new(TSqlRoutineName.Comparer);

        /// <summary>
        /// Keyed by module reference, since Module keeps the default equality.
        /// </summary>
        private readonly Dictionary<Module, TSqlXactAbortCallReach> sameScriptReaches = new();

        private readonly
            Dictionary<OptionStatement, TSqlXactAbortVerdict>
            verdicts = new(ReferenceEqualityComparer.Instance);
    }
}
