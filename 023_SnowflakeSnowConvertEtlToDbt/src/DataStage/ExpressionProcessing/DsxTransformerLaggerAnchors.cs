using System;
using System.Collections.Generic;
using Ds = Snowflake.Ds.DsBasicExpr.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.ExpressionProcessing;

/// <summary>
/// Locates, within one transformer's ordered stage-variable list, the current-row
/// variables that are referenced by an earlier sibling (the anchors) together with the
/// names reachable from them through sibling references (the closure).
/// </summary>
internal static class DsxTransformerLaggerAnchors
{
    /// <summary>
    /// Result of <see cref="Find"/>: AnchorNames are the anchors, ClosureNames the names
    /// reachable from them.
    /// </summary>
    internal sealed record Pattern1Set(IReadOnlySet<string> AnchorNames, IReadOnlySet<string> ClosureNames);

    /// <summary>
    /// Computes the anchors and their closure over one transformer's ordered stage-variable
    /// list: a variable is an anchor when it is of kind CurrentRow, is referenced by a
    /// sibling declared before it, and every name reachable from it is of kind CurrentRow.
    /// </summary>
    internal static Pattern1Set Find(IReadOnlyList<DsxTransformerStageVariable> variables)
    {
        var indexByName = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < variables.Count; i++)
        {
            // With duplicate names the last declaration wins, so every later lookup resolves to
            // the highest index.
            indexByName[variables[i].Name] = i;
        }

        // Per-variable sibling edge list (names only, single pass).
        var siblingNamesByIndex = new List<string>[variables.Count];
        for (int i = 0; i < variables.Count; i++)
        {
            siblingNamesByIndex[i] = SiblingNames(variables[i].Expression, indexByName);
        }

        // Every sibling referenced by a variable declared before it (case-insensitive
        // matching after qualifier-prefix removal).
        var elastic = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < variables.Count; i++)
        {
            foreach (string name in siblingNamesByIndex[i])
            {
                // Names in the edge lists always come from indexByName, so this lookup cannot
                // miss. A strictly greater index means a forward reference; a variable naming
                // itself is not counted.
                if (indexByName[name] > i)
                {
                    elastic.Add(name);
                }
            }
        }

        var kindByName = new Dictionary<string, DsxTransformerStageVariableKind>(StringComparer.OrdinalIgnoreCase);
        foreach (var v in variables)
        {
            kindByName[v.Name] = v.Kind;
        }

        var anchors = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var closure = new HashSet<string>(StringComparer.OrdinalIgnoreCase);

        for (int anchorIndex = 0; anchorIndex < variables.Count; anchorIndex++)
        {
            var anchor = variables[anchorIndex];
            // Only forward-referenced CurrentRow variables can be anchors; a backward reference
            // alone never qualifies.
            if (!elastic.Contains(anchor.Name) || anchor.Kind != DsxTransformerStageVariableKind.CurrentRow)
            {
                continue;
            }

            // The closure is computed per anchor, so a shared chain is walked again for each
            // anchor that reaches it.
            HashSet<string> reachable = TransitiveClosure(anchorIndex, siblingNamesByIndex, indexByName);
            // One non-CurrentRow member anywhere in the chain rejects the whole anchor, and none
            // of its reachable names enter the closure.
            if (!AllCurrentRow(reachable, kindByName))
            {
                continue;
            }

            anchors.Add(anchor.Name);
            // Closures of different anchors are merged, so the result can hold names reached only
            // through another anchor.
            foreach (string name in reachable)
            {
                closure.Add(name);
            }
        }

        return new Pattern1Set(anchors, closure);
    }

    /// <summary>
    /// True when the expression references at least one sibling declared after the
    /// given index and every such reference names an anchor; false when the expression
    /// does not parse.
    /// </summary>
    internal static bool LaterNamesArePattern1Anchors(
        string expression,
        int index,
        IReadOnlyList<DsxTransformerStageVariable> variables,
        IReadOnlySet<string> pattern1AnchorNames)
    {
        if (DsBasicExpressionAst.TryParse(expression) is not { } ast)
        {
            return false;
        }

        // Qualified references resolve by their last segment.
        var indexByName = new Dictionary<string, int>(StringComparer.OrdinalIgnoreCase);
        for (int i = 0; i < variables.Count; i++)
        {
            indexByName[variables[i].Name] = i;
        }

        bool peerReferenced = false;
        foreach (string reference in DsBasicExpressionAst.CollectIdentifierTexts(ast))
        {
            string unqualified = UnqualifiedName(reference);
            // References to earlier or same-index siblings, and identifiers that are not siblings,
            // neither count nor disqualify.
            if (!indexByName.TryGetValue(unqualified, out int referenced) || referenced <= index)
            {
                continue;
            }

            peerReferenced = true;
            if (!pattern1AnchorNames.Contains(unqualified))
            {
                return false;
            }
        }

        // An expression with no forward sibling reference returns false even though nothing
        // disqualified it.
        return peerReferenced;
    }

    /// <summary>
    /// Distinct sibling names referenced by the expression, in order of first appearance,
    /// after qualifier-prefix removal; identifiers that name no sibling are ignored and an
    /// unparsable expression yields no names.
    /// </summary>
    private static List<string> SiblingNames(string expression, IReadOnlyDictionary<string, int> indexByName)
    {
        var names = new List<string>();
        if (DsBasicExpressionAst.TryParse(expression) is not { } ast)
        {
            return names;
        }

        var seen = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        foreach (string identifier in DsBasicExpressionAst.CollectIdentifierTexts(ast))
        {
            string name = UnqualifiedName(identifier);
            // seen keeps each name once per expression, so repeated references add no duplicate
            // edges.
            if (!indexByName.ContainsKey(name) || !seen.Add(name))
            {
                continue;
            }

            names.Add(name);
        }

        return names;
    }

    /// <summary>
    /// Breadth-first closure of the names reachable from the start variable through
    /// sibling references (the start variable itself is included only if reached).
    /// </summary>
    private static HashSet<string> TransitiveClosure(
        int startIndex,
        List<string>[] siblingNamesByIndex,
        IReadOnlyDictionary<string, int> indexByName)
    {
        var visited = new HashSet<string>(StringComparer.OrdinalIgnoreCase);
        var frontier = new Queue<int>();
        // Seeding from the start's neighbours rather than the start itself leaves the start out
        // unless a cycle leads back to it.
        foreach (string name in siblingNamesByIndex[startIndex])
        {
            if (visited.Add(name))
            {
                frontier.Enqueue(indexByName[name]);
            }
        }

        while (frontier.Count > 0)
        {
            foreach (string name in siblingNamesByIndex[frontier.Dequeue()])
            {
                // visited stops cycles, so each variable is expanded at most once.
                if (visited.Add(name))
                {
                    frontier.Enqueue(indexByName[name]);
                }
            }
        }

        return visited;
    }

    /// <summary>
    /// Every reached member must be known and of kind CurrentRow.
    /// </summary>
    private static bool AllCurrentRow(
        HashSet<string> closure,
        IReadOnlyDictionary<string, DsxTransformerStageVariableKind> kindByName)
    {
        foreach (string name in closure)
        {
            // A name with no declared kind counts as not CurrentRow.
            if (!kindByName.TryGetValue(name, out var kind) || kind != DsxTransformerStageVariableKind.CurrentRow)
            {
                return false;
            }
        }

        return true;
    }

    /// <summary>
    /// The text after the last '.'; an identifier without a dot, or ending in one, is
    /// returned unchanged.
    /// </summary>
    private static string UnqualifiedName(string identifier)
    {
        int dot = identifier.LastIndexOf('.');
        // For example "lnk.Col" gives "Col", while "Col." stays "Col." because nothing follows the
        // dot.
        return dot >= 0 && dot < identifier.Length - 1 ? identifier[(dot + 1)..] : identifier;
    }
}
