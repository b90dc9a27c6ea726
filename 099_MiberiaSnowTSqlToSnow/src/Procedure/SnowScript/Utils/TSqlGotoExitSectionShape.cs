/*
 * Recognizes a statement list that ends in a return followed by a labeled section reached by
 * forward gotos, and rewrites it as one compound block with an exception section.
 * GetExitSectionLabelName decides whether a body qualifies, and TryRewrite performs the rewrite
 * when the claim accepts the label. Both use TryRead to find the section and the index of the
 * first statement that jumps to it. The rewritten range runs from that index through the return;
 * statements before it are left out, and their count is reported through prefixCount.
 * RaiseAtEachJump swaps each goto for a raise, and BuildBlock puts the raises and the handler
 * together.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using Zenletia.Common.AST;
using Zenletia.Common.Tools;
using Miberia.AnsiSql.AST;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Common;
using Miberia.Transact.Sql.Ast;
using Zenletia.Common.Visitor;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils
{
    /// <summary>
    /// The exit-section form of forward-goto-skip. A body ends with a return and
    /// then a labeled section that the earlier statements jump to. That section is
    /// written as an exception block: a named exception is declared, each jump
    /// raises it, and the section's statements become its handler.
    /// </summary>
    public static class TSqlGotoExitSectionShape
    {
        /// <summary>
        /// The exception is named after the label, so a label spelled like this catch-all condition
        /// is refused.
        /// </summary>
        private const string CatchAllCondition = "OTHER";

        public static string GetExitSectionLabelName(
            IReadOnlyList<ISqlStatement> statements,
            System.Collections.Generic.IReadOnlyDictionary<string, int> jumpsPerLabel,
            ISet<string> variableNames)
        {
            return TryRead(statements, out var section, out var labelName, out var range)
                && jumpsPerLabel.GetValueOrDefault(labelName) >= 2
                && !variableNames.Contains("@" + labelName)
                && !TSqlForwardGotoSkipClaim.SameSpelling(labelName, CatchAllCondition)
                && section.Statements.All(TSqlForwardGotoSkipShape.IsGuardable)
                && CountJumps(statements.Take(statements.Count - 1).Skip(range).ToList(), labelName)
                    == jumpsPerLabel.GetValueOrDefault(labelName)
                && TSqlForwardGotoSkipShape.SelfAndDescendants(
                       statements.Take(statements.Count - 1).Skip(range).ToList())
                   .All(node => IsAllowedInRange(node, labelName))
                ? labelName : null;
        }

        /// <summary>
        /// Inside the range, a goto may only target this label, and labeled sections and
        /// declarations are refused. A try/catch passes only when it holds no jump to this label,
        /// so no raise lands inside it.
        /// </summary>
        private static bool IsAllowedInRange(IAst node, string labelName)
        {
            return node switch
            {
                SqlGoto statement => TSqlForwardGotoSkipClaim.SameSpelling(
                    statement.Label?.GetName(NameFormat.Unescaped), labelName),
                TSqlLabeledMultiStat or SqlDeclareStatement or ISqlDeclarationItem => false,
                TSqlTryCatchStatement nested => CountJumps(new[] { nested }, labelName) == 0,
                _ => true,
            };
        }

        /// <summary>
        /// Each failure returns null with prefixCount left at 0. The caller should only rely on
        /// prefixCount when a block comes back.
        /// </summary>
        public static ISqlStatement TryRewrite(
            IReadOnlyList<ISqlStatement> statements,
            TSqlForwardGotoSkipClaim claim,
            IDecorable instance,
            out int prefixCount)
        {
            prefixCount = 0;
            if (!TryRead(statements, out var section, out var labelName, out var range)
                || !claim.IsExitSection(labelName))
            {
                return null;
            }

            var handler = section.Statements.ToList();
            // The section's statements become the handler body, so they must be able to stay where
            // they are.
            if (!TSqlForwardGotoSkipShape.StaysInPlace(handler, instance))
            {
                return null;
            }

            // Drops the labeled section but keeps the return that comes before it. The return ends
            // up as the last statement of the block body.
            var body = statements.Take(statements.Count - 1).Skip(range).ToList();
            var exceptionName = section.Label.LabelName.GetName(NameFormat.Unescaped);
            var raised = RaiseAtEachJump(
                TSqlForwardGotoSkipShape.TerminateAll(body, instance), labelName, exceptionName);
            // Any goto that survives the replacement would point at a label that no longer exists,
            // so the rewrite is abandoned.
            if (CountJumps(raised, labelName) > 0)
            {
                return null;
            }

            // Only set once the block is certain. The caller keeps statements [0, range) in front
            // of the returned block.
            prefixCount = range;
            return BuildBlock(exceptionName, raised, handler, instance);
        }

        /// <summary>
        /// The block declares the exception and runs the raised statements as its body. One
        /// handler, for that exception alone, runs the section's statements.
        /// </summary>
        public static ISqlStatement BuildBlock(
            string exceptionName,
            IEnumerable<ISqlStatement> raised,
            IEnumerable<ISqlStatement> handlerStatements,
            IDecorable instance)
        {
            var declaration = Sql.DeclareStatement(
                true,
                Sql.DeclarationItemList(new[]
                {
                    Sql.DeclarationItemWithSemiColon(
                        Sf.ExceptionDeclaration(Sql.SimpleName(exceptionName), null)),
                }));
            var handler = Sql.ExceptionHandler(
                true,
                Sequence.Create<SqlExceptionCondition, SqlComma>(
                    Sql.ExceptionOrSequence(Sql.SimpleName(exceptionName), null)),
                true,
                Sequence.Create<ISqlStatement>(TSqlForwardGotoSkipShape.TerminateAll(
                    EmptyBranchGuard.EnsureNonEmpty(handlerStatements, instance), instance)));
            var section = Sql.ExceptionHandlerSection(
                DeclareOrExceptionKeyword.Exception,
                null,
                false,
                new List<SqlExceptionHandler> { handler });
            var compound = Sf.CompoundStat(
                declaration, Sequence.Create<ISqlStatement>(raised.ToArray()), section, null);
            return Sf.Stat(compound, semicolon: true);
        }

        /// <summary>
        /// Reads the shape: the last statement is a labeled section that is not a
        /// loop label, the statement before it is a return, and the range starts at
        /// the first statement that jumps to the section's label.
        /// </summary>
        private static bool TryRead(
            IReadOnlyList<ISqlStatement> statements,
            [NotNullWhen(true)] out TSqlLabeledMultiStat section,
            out string labelName,
            out int rangeStart)
        {
            section = null;
            labelName = string.Empty;
            rangeStart = -1;

            // At least a return and the section are needed, and a loop label is not an exit
            // section.
            if (statements.Count < 2
                || statements[statements.Count - 1] is not TSqlLabeledMultiStat terminal
                || TSqlDecorations.IsLoopLabel(terminal))
            {
                return false;
            }

            // The label name is read unescaped so that later spelling comparisons match the gotos.
            var name = ((SqlBaseLabel)terminal.Label)?.LabelName?.GetName(NameFormat.Unescaped);
            if (name == null
                || TSqlForwardGotoSkipShape.GetStatement(statements[statements.Count - 2]) is not SqlReturnStatement)
            {
                return false;
            }

            // The search stops before the last index so the section is never its own start. For
            // [A, B with goto L, C, RETURN, L:…], the range starts at 1.
            for (var start = 0; start < statements.Count - 1; start++)
            {
                if (CountJumps(new[] { statements[start] }, name) > 0)
                {
                    section = terminal;
                    labelName = name;
                    rangeStart = start;
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// The count of gotos to this label anywhere in the statements and their
        /// descendants.
        /// </summary>
        public static int CountJumps(IEnumerable<ISqlStatement> statements, string labelName)
        {
            return TSqlForwardGotoSkipShape.SelfAndDescendants(statements)
                .Count(node => node is SqlGoto { } jump
                    && TSqlForwardGotoSkipClaim.SameSpelling(jump.Label?.GetName(NameFormat.Unescaped), labelName));
        }

        /// <summary>
        /// Replaces every transfer to the label with the raise that stands for it,
        /// in the place it was.
        /// </summary>
        public static List<ISqlStatement> RaiseAtEachJump(
            IEnumerable<ISqlStatement> range, string labelName, string exceptionName)
        {
            // Handles gotos nested inside other statements, whether they are wrapped as T-SQL or
            // Snowflake statements.
            var searcher = new ReplaceSearcher
            {
                Spec = RSpec<ReplaceState>.New<TSqlStat, ReplaceState, SqlStat[]>(
                           (TSqlStat statement, ReplaceState state) =>
                               RaiseInsteadOfJump(statement, statement, labelName, exceptionName))
                       | RSpec<ReplaceState>.New<SfStat, ReplaceState, SqlStat[]>(
                           (SfStat statement, ReplaceState state) =>
                               RaiseInsteadOfJump(statement, statement, labelName, exceptionName)),
            };

            var result = new List<ISqlStatement>();
            foreach (var item in range)
            {
                // A top-level jump is replaced directly without running the searcher.
                if (item is ISqlStatementWithTermination wrapper && IsJumpTo(wrapper, labelName))
                {
                    result.Add(Raise(exceptionName));
                    continue;
                }

                var statement = item;
                // The searcher may replace the statement through the ref, so the updated value is
                // the one that is added.
                searcher.Execute(ref statement);
                result.Add(statement);
            }

            return result;
        }

        private static SqlStat[] RaiseInsteadOfJump(
            SqlStat statement,
            ISqlStatementWithTermination wrapper,
            string labelName,
            string exceptionName)
        {
            // The replacement is always a one-element array, either the raise or the unchanged
            // statement.
            return IsJumpTo(wrapper, labelName) ? [Raise(exceptionName)] : [statement];
        }

        private static bool IsJumpTo(ISqlStatementWithTermination wrapper, string labelName)
        {
            // Only a goto whose label matches by SameSpelling counts as a jump here.
            return wrapper.GetStatement() is SqlGoto { } jump
                && TSqlForwardGotoSkipClaim.SameSpelling(jump.Label?.GetName(NameFormat.Unescaped), labelName);
        }

        /// <summary>
        /// A raise of the named exception.
        /// </summary>
        private static SqlStat Raise(string exceptionName)
        {
            // Uses the same unescaped name as the declaration so that the raise and the handler
            // condition match.
            return TSql.Stat(Sf.Raise(Sql.SimpleName(exceptionName)), semicolon: true);
        }

        /// <summary>
        /// Shorthand for the shared emitter instances used to build the new nodes.
        /// </summary>
        private static SqlEmit Sql => SqlEmit.Instance;

        private static SfEmit Sf => SfEmit.Instance;

        private static TSqlEmit TSql => TSqlEmit.Instance;
    }
}
