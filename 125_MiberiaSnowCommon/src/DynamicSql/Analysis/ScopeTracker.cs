using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

/// <summary>
/// Tracks variable state across block scopes during path-sensitive dynamic SQL analysis.
/// Encapsulates the scope stack, snapshot/restore, and merge logic.
/// </summary>
internal class ScopeTracker
{
    private readonly Func<List<IExpressionEvalResult>, IExpressionEvalResult>
        conditionalFactory;

    /// <summary>
    /// Each frame holds the pre-scope snapshot and the states of finished branches, so nested
    /// IF/loop bodies merge innermost first.
    /// </summary>
    private readonly Stack<ScopeFrame> scopeStack = new();

    /// <summary>
    /// Creates a new ScopeTracker.
    /// </summary>
    /// <param name="conditionalFactory">
    /// Factory that creates a conditional result from multiple branch paths.
    /// Defaults to EvaluatedExpression.Builder.Conditional(branches, 0).
    /// </param>
    public ScopeTracker(
        Func<List<IExpressionEvalResult>, IExpressionEvalResult>? conditionalFactory = null)
    {
        this.conditionalFactory = conditionalFactory ??
                                  (branches =>
                                      EvaluatedExpression.Builder.Conditional(branches, 0));
    }

    /// <summary>
    /// Pushes a new scope frame and snapshots the current variable state.
    /// </summary>
    public void PushScope(Dictionary<string, IExpressionEvalResult> variables,
        bool isLoop = false)
    {
        // The snapshot is a copy, so later edits to the live dictionary do not alter the
        // pre-branch values that each branch restarts from.
        var frame = new ScopeFrame(CopyDictionary(variables), isLoop);
        this.scopeStack.Push(frame);
    }

    /// <summary>
    /// Returns true if the current scope is a loop body.
    /// </summary>
    public bool IsInLoopScope =>
        this.scopeStack.TryPeek(out var top) && top.IsLoop;

    /// <summary>
    /// Records that a variable was self-referentially modified in the current loop scope.
    /// Only effective when IsInLoopScope is true.
    /// </summary>
    public void RecordSelfReference(string varName)
    {
        if (!this.IsInLoopScope)
        {
            return;
        }

        this.scopeStack.Peek().SelfReferentialVars.Add(varName);
    }

    /// <summary>
    /// Transitions to the next branch: saves current state for merge, restores pre-branch state.
    /// </summary>
    public void TransitionBranch(Dictionary<string, IExpressionEvalResult> variables)
    {
        // Unbalanced calls with no open scope are ignored rather than throwing.
        if (this.scopeStack.Count == 0)
        {
            return;
        }

        var frame = this.scopeStack.Peek();
        // A copy is stored because the live dictionary is about to be cleared and refilled.
        frame.CompletedBranches.Add(CopyDictionary(variables));

        // Restore pre-branch state for the next branch
        RestoreDictionary(variables, frame.PreBranchSnapshot);
    }

    /// <summary>
    /// Pops the scope and merges all branch results back into the variables dictionary.
    /// Unchanged variables keep their pre-branch values. Changed variables get conditional wrappers.
    /// </summary>
    public void PopAndMerge(Dictionary<string, IExpressionEvalResult> variables)
    {
        if (this.scopeStack.Count == 0)
        {
            return;
        }

        var frame = this.scopeStack.Pop();

        // Save the final branch's state
        frame.CompletedBranches.Add(CopyDictionary(variables));

        // If there's only one branch (no else), add the pre-branch state as the "else"
        if (frame.CompletedBranches.Count == 1)
        {
            // A lone branch means the body may not run, so the untouched pre-scope state stands as
            // the implicit other path; e.g. IF sets @s='a' from '' and the merge gets ['a',''].
            frame.CompletedBranches.Add(CopyDictionary(frame.PreBranchSnapshot));
        }

        // Merge: for each variable, compare across branches
        this.MergeBranches(variables, frame);
    }

    /// <summary>
    /// Names compare case-insensitively, matching the comparer used by every copied dictionary.
    /// </summary>
    private void MergeBranches(Dictionary<string, IExpressionEvalResult> variables,
        ScopeFrame frame)
    {
        // Collect all variable names from all branches + pre-branch snapshot
        var allVarNames = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (var key in frame.CompletedBranches.SelectMany(branch => branch.Keys))
        {
            allVarNames.Add(key);
        }

        foreach (var key in frame.PreBranchSnapshot.Keys)
        {
            allVarNames.Add(key);
        }

        foreach (string varName in allVarNames)
        {
            // Variables that didn't exist before the scope stay removed
            if (!frame.PreBranchSnapshot.ContainsKey(varName))
            {
                // A variable declared inside the scope is removed from the live dictionary once
                // the scope ends.
                variables.Remove(varName);
                continue;
            }

            // For loop scopes: if a self-referential variable was modified to Unresolvable
            // inside the loop body, accept Unresolvable — it's the correct "execution could not
            // complete" signal. Only for self-referential variables to avoid false positives.
            if (frame.IsLoop && frame.SelfReferentialVars.Contains(varName))
            {
                // Only the first completed branch is checked; for a loop with no second path that
                // entry is the loop body state, since the second is the added pre-loop copy.
                var firstBranch = frame.CompletedBranches.Count > 0
                    ? frame.CompletedBranches[0].GetValueOrDefault(varName)
                    : null;
                if (firstBranch != null &&
                    ExpressionEvalResultExtensions.IsUnresolvable(firstBranch))
                {
                    variables[varName] = EvaluatedExpression.Builder.Unresolvable(0);
                    continue;
                }
            }

            var preBranchValue = frame.PreBranchSnapshot[varName];
            var branchValues = new List<IExpressionEvalResult>();
            var anyDifferent = false;

            // Branch values keep branch order, so the conditional lists paths in the order they
            // were completed, with the implicit pre-scope path last.
            foreach (var branchDict in frame.CompletedBranches)
            {
                if (branchDict.TryGetValue(varName, out var branchValue))
                {
                    branchValues.Add(branchValue);
                    if (!ExpressionEvalResultComparer.AreEquivalent(branchValue,
                            preBranchValue))
                    {
                        anyDifferent = true;
                    }
                }
                else
                {
                    // Variable was removed in a branch — treat as pre-branch value
                    branchValues.Add(preBranchValue);
                }
            }

            // Equivalence is against the pre-branch value only; two branches that both set the
            // same new value still give a conditional.
            if (!anyDifferent)
            {
                // Variable unchanged across all branches — keep pre-branch value
                variables[varName] = preBranchValue;
            }
            else
            {
                // Variable changed in at least one branch — wrap in conditional
                variables[varName] = this.conditionalFactory(branchValues);
            }
        }
    }

    private static Dictionary<string, IExpressionEvalResult> CopyDictionary(
        Dictionary<string, IExpressionEvalResult> source)
    {
        // The explicit cast selects the copy constructor that takes an IDictionary plus a
        // comparer, so the copy uses OrdinalIgnoreCase.
        return new Dictionary<string, IExpressionEvalResult>((IDictionary<string,
                IExpressionEvalResult>)source,
            StringComparer.OrdinalIgnoreCase);
    }

    private static void RestoreDictionary(Dictionary<string, IExpressionEvalResult> target,
        Dictionary<string, IExpressionEvalResult> source)
    {
        // Clear first so variables added in the finished branch do not leak into the next one.
        target.Clear();
        foreach (var kvp in source)
        {
            target[kvp.Key] = kvp.Value;
        }
    }
}
