/*
 * Stores the state of one open scope: the variable values before it, the dictionaries of branches
 * already finished, whether it is a loop, and the variables found to refer to themselves.
 */
using System;
using System.Collections.Generic;
using Miberia.AnsiSql.AST;

namespace Miberia.Snow.Common.DynamicSql.Analysis;

internal class ScopeFrame
{
    public ScopeFrame(
        Dictionary<string, IExpressionEvalResult> preBranchSnapshot,
        bool isLoop = false)
    {
        PreBranchSnapshot = preBranchSnapshot;
        CompletedBranches = new List<Dictionary<string, IExpressionEvalResult>>();
        IsLoop = isLoop;
        // Case-insensitive, so a variable name matches however it is cased.
        SelfReferentialVars = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
    }

    public Dictionary<string, IExpressionEvalResult> PreBranchSnapshot { get; }
    public List<Dictionary<string, IExpressionEvalResult>> CompletedBranches { get; }
    public bool IsLoop { get; }
    public HashSet<string> SelfReferentialVars { get; }
}
