/*
 * Replaces a dynamic SQL expression with a block of parsed branches under the
 * DynamicSqlAnalysisContract delegate contract. NewNode evaluates the expression through the scope
 * handler, parses candidate SQL branches with ParseBranches, and marks the context when no branch
 * was recovered. Assignments whose values fed the text are decorated as absorbed. When member
 * fields were looked into and the value resolves to one literal, that literal's source is flagged
 * as an invalid resolved query instead. Imported graft policies, chosen by source language, decide
 * whether a branch is abandoned and which untranslated marks are recorded. Static helpers test
 * branch text for comment-only content, missing nodes and bare-variable markers.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Linq;
using Miberia.Snow.Common.Tasks.DynamicSqlAnalysis;
using Miberia.Snow.Assessment.Decorations;
using Zenletia.Common.AST;
using Zenletia.Common.Tools.Composition;
using Zenletia.Common.Tools.PrettyPrinter;
using Zenletia.JavaScript.AST;
using Miberia.AnsiSql.AST;
using Miberia.Common.Contracts;
using Miberia.Common.SymbolTable;
using Miberia.Ora.Sql.Ast;
using Miberia.Snow.Common.DynamicSql.Analysis;
using Miberia.SnowFlake.Script.Ast;
using Miberia.SnowFlake.Sql.Ast;
using Miberia.Snow.Assessment.Models;
using Miberia.Snow.Common.DynamicSql;
using Miberia.Snow.Common.DynamicSql.Tree;

namespace Miberia.Snow.Common.Delegates.DynamicSqlAnalysis
{
    [Export("DynamicSqlAnalysisContract", typeof(IExtensibleAstDelegate))]
    public partial class DynamicSqlExprReplacer : SingleReplaceAstDelegate<ISqlDynamicSqlExpr, ISqlDynamicSqlExpr, DynamicSqlAnalysisContext>
    {
        [ImportingConstructor]
        public DynamicSqlExprReplacer(
            ISqlLoader loader
            , [ImportMany] IEnumerable<IDynamicSqlBranchGraftPolicy> graftPolicies)
        {
            this.loader = loader;
            // The policies are copied into a list, so their order is fixed; in AbandonBranch the
            // first policy that handles the language decides.
            this.graftPolicies = graftPolicies.ToList();
        }

        private readonly ISqlLoader loader;
        private readonly IReadOnlyList<IDynamicSqlBranchGraftPolicy> graftPolicies;

        protected override bool IsApplicable(ISqlDynamicSqlExpr node, DynamicSqlAnalysisContext context)
        {
            // Only expressions decorated as dynamic SQL are rewritten.
            return Decorations.IsDynamicSqlExpression(node, context.ItemInstance);
        }

        protected override ISqlDynamicSqlExpr NewNode(ISqlDynamicSqlExpr node, DynamicSqlAnalysisContext ctx)
        {
            var evaluator = CreateEvaluationContext(ctx);
            var evaluated = evaluator.EvaluateExpression(node);

            var bareVarName = TryGetBareVarName(node);

            var branchSqls = ParseBranches(evaluated, ctx, bareVarName, out var lookedDownMemberFields);

            // This runs before the empty-branch check, so a single resolved literal's source is
            // flagged even when no branch parsed.
            if (lookedDownMemberFields && IsSingleResolvedLiteral(evaluated))
            {
                StampInvalidResolvedQuery(evaluated, ctx);
            }

            // When no branch was recovered, the context is marked and the original expression
            // stays in place.
            if (branchSqls.Count == 0)
            {
                ctx.MarkDynamicSqlTextNotRecovered();
                return node;
            }

            // Absorbed sources are marked only when no member fields were looked into, so the two
            // decorations exclude each other for one expression.
            if (!lookedDownMemberFields)
                MarkAbsorbedSources(evaluated, ctx);

            return new SqlDynamicSqlBlockExpr.Builder(null)
            {
                Branches = (Sequence<ICompound>)branchSqls
            }.Build();
        }

        private static void MarkIfAllBranchesCommentOnly(List<string> branchSqls, DynamicSqlAnalysisContext ctx)
        {
            if (AllBranchesAreCommentOnly(branchSqls))
                ctx.MarkDynamicSqlCommentOnly();
        }

        /// <summary>
        /// Blank branches are ignored. The result is true only when at least one non-blank branch
        /// exists and every non-blank branch is comment-only; for example, ["", "-- x"] gives true
        /// and ["  "] gives false.
        /// </summary>
        private static bool AllBranchesAreCommentOnly(List<string> branchSqls)
        {
            var sawContent = false;
            foreach (var branchSql in branchSqls)
            {
                if (string.IsNullOrWhiteSpace(branchSql))
                    continue;
                sawContent = true;
                if (!IsCommentOnly(branchSql))
                    return false;
            }
            return sawContent;
        }

        private static readonly char[] NewLineChars = { '\r', '\n' };

        private static bool IsCommentOnly(string sql)
        {
            int i = 0;
            while (i < sql.Length)
            {
                char c = sql[i];
                if (char.IsWhiteSpace(c))
                {
                    i++;
                    continue;
                }
                if (c == '-' && i + 1 < sql.Length && sql[i + 1] == '-')
                {
                    // Finds the first CR or LF; an LF after a CR is skipped as whitespace on the
                    // next pass.
                    int newline = sql.IndexOfAny(NewLineChars, i);
                    if (newline < 0) return true;
                    i = newline + 1;
                    continue;
                }
                if (c == '/' && i + 1 < sql.Length && sql[i + 1] == '*')
                {
                    int close = sql.IndexOf("*/", i + 2, StringComparison.Ordinal);
                    if (close < 0) return true;
                    i = close + 2;
                    continue;
                }
                return false;
            }
            return true;
        }

        private bool ShouldAbandonBranch(string sql, DynamicSqlAnalysisContext ctx)
        {
            return AbandonBranch(sql, ctx, (policy, branch) => policy.ShouldAbandonUnparseableBranch(branch), branchFailedToParse: true);
        }

        private bool ShouldAbandonParsedBranch(string sql, DynamicSqlAnalysisContext ctx)
        {
            return AbandonBranch(sql, ctx, (policy, branch) => policy.ShouldAbandonParsedBranch(branch), branchFailedToParse: false);
        }

        /// <summary>
        /// Only the first policy that handles the source language is asked. If it does not abandon
        /// the branch the result is false, and later policies are not consulted. When no policy
        /// handles the language the branch is kept. The text-left-untranslated mark applies only to
        /// branches that failed to parse.
        /// </summary>
        private bool AbandonBranch(
            string sql,
            DynamicSqlAnalysisContext ctx,
            Func<IDynamicSqlBranchGraftPolicy, string, bool> shouldAbandon,
            bool branchFailedToParse)
        {
            foreach (var policy in graftPolicies)
            {
                if (!policy.Handles(ctx.SourceLanguage))
                    continue;
                if (!shouldAbandon(policy, sql))
                    return false;
                if (policy.AbandonedBranchRunsUntranslated(sql, out var index))
                    ctx.MarkDynamicSqlAbandonedBranchUntranslated(index);
                if (branchFailedToParse && policy.LeavesAbandonedBranchUntranslated(sql, ctx.CurrentDynamicSqlExecution))
                    ctx.MarkDynamicSqlTextLeftUntranslated();
                return true;
            }
            return false;
        }

        /// <summary>
        /// True when the printed branch contains the literal text "&lt;MISSING&gt;".
        /// </summary>
        private static bool PrintedBranchHasMissingNode(string printed) =>
            printed.Contains("<MISSING>", StringComparison.Ordinal);

        /// <summary>
        /// True when any descendant compound is an if statement that is marked as an error.
        /// </summary>
        private static bool HasErrorRecoveredIf(ICompound root) =>
            root.DescendentCompounds().Any(compound => compound is SqlBaseIf && compound.IsError);

        private static bool PrintedBranchHasBareWrap(string printed, string bareVarName)
        {
            // The marker counts only when the variable name is not continued by further name
            // characters, so a longer variable name sharing this prefix does not match.
            var marker = "/*<<BARE:" + bareVarName;
            var start = printed.IndexOf(marker, StringComparison.Ordinal);
            // The search resumes one character past each rejected match, so later occurrences are
            // still checked, and a marker at the very end of the text counts.
            while (start >= 0)
            {
                var end = start + marker.Length;
                if (end >= printed.Length || !DynamicSqlBlockMarker.IsNamePart(printed[end]))
                    return true;
                start = printed.IndexOf(marker, start + 1, StringComparison.Ordinal);
            }
            return false;
        }

        private static void StampInvalidResolvedQuery(IExpressionEvalResult evaluated, DynamicSqlAnalysisContext ctx)
        {
            var singleLiteral = ResolveSingleLiteralSegment(evaluated);
            // An origin id of 0 is skipped, the same as in StampById.
            if (singleLiteral == null || singleLiteral.OriginAssignmentId == 0)
                return;

            var source = ctx.ScopeHandler.GetSourceValueExpr(singleLiteral.OriginAssignmentId);
            if (source == null)
                return;

            Decorations.SetHasInvalidResolvedQuery(source, ctx.ItemInstance);
        }

        private static bool IsSingleResolvedLiteral(IExpressionEvalResult evaluated) =>
            ResolveSingleLiteralSegment(evaluated) != null;

        /// <summary>
        /// Follows certain results that have exactly one segment, through variable references,
        /// until it reaches a literal. For example, w := v with v := 'x' leads from w's reference
        /// to v's state and returns the 'x' literal. A replaced variable reference, any other
        /// segment kind, an uncertain state, or zero or several segments give null.
        /// </summary>
        private static LiteralSegment? ResolveSingleLiteralSegment(IExpressionEvalResult evaluated)
        {
            var cur = evaluated;
            while (cur.IsCertain() && cur.Segments is [var only])
            {
                switch (only)
                {
                    case LiteralSegment literal:
                        return literal;
                    case ReplacedVariableRefSegment:
                        return null;
                    case VariableRefSegment varRef:
                        cur = varRef.State;
                        break;
                    default:
                        return null;
                }
            }
            return null;
        }

        /// <summary>
        /// A depth-first walk over evaluation states that stamps the origin ids of states and
        /// segments. Variable references are followed only beneath a branching state or when the
        /// referenced state branches itself. Visited entries pair each state with that flag, so a
        /// state reached both ways is handled once per flag. The shared id set stamps each id only
        /// once.
        /// </summary>
        private static void MarkAbsorbedSources(IExpressionEvalResult evaluated, DynamicSqlAnalysisContext ctx)
        {
            var ids = new HashSet<int>();
            var visited = new HashSet<(IExpressionEvalResult State, bool ThroughBranchChain)>();
            var stack = new Stack<(IExpressionEvalResult State, bool ThroughBranchChain)>();
            stack.Push((evaluated!, false));

            while (stack.Count > 0)
            {
                var (state, throughBranchChain) = stack.Pop();
                if (state == null || !visited.Add((state, throughBranchChain)))
                    continue;

                if (state is IBackPropOrigin own)
                    StampById(own.OriginAssignmentId, ctx, ids);
                // The flag is raised before the segments are read, so variables captured by a
                // branching state are followed too.
                if (state.BranchResults != null)
                    throughBranchChain = true;

                if (state.Segments != null)
                {
                    foreach (var segment in state.Segments)
                    {
                        if (segment is IBackPropOrigin origin)
                            StampById(origin.OriginAssignmentId, ctx, ids);
                        if (segment is VariableRefSegment { State: { } captive } && (throughBranchChain || captive.BranchResults != null))
                            stack.Push((captive, throughBranchChain));
                    }
                }

                if (state.BranchResults != null)
                {
                    foreach (var arm in state.BranchResults)
                        stack.Push((arm, throughBranchChain));
                }
            }
        }

        private static void StampById(int id, DynamicSqlAnalysisContext ctx, HashSet<int> visited)
        {
            // An id of 0 and ids already seen are ignored, and so is an id with no source
            // expression.
            if (id == 0 || !visited.Add(id))
                return;
            var source = ctx.ScopeHandler.GetSourceValueExpr(id);
            if (source == null)
                return;

            Decorations.SetIsAbsorbedByDynamicSqlAnalyzer(source, ctx.ItemInstance);
        }

        private static DynamicSqlEvaluationContext CreateEvaluationContext(DynamicSqlAnalysisContext ctx)
        {
            return new DynamicSqlEvaluationContext(ctx.ScopeHandler, 0, ctx.PlusWithStringLiteralBuildsString)
            {
                EvaluatesExecutionArgument = true
            };
        }

        /// <summary>
        /// Null when the expression is not a name or its full name is empty;
        /// PrintedBranchHasBareWrap builds its marker from this name.
        /// </summary>
        private static string? TryGetBareVarName(ISqlDynamicSqlExpr node)
        {
            if (node is not ISqlName sqlName)
                return null;
            var name = sqlName.GetName(NameFormat.Fullname);
            return string.IsNullOrEmpty(name) ? null : name;
        }
    }
}
