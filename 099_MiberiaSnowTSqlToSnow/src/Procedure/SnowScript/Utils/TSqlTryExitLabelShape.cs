using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.AnsiSql.AST;
using Miberia.Transact.Sql.Ast;

namespace Miberia.Snow.TSqlToSnow.Procedure.SnowScript.Utils;

/// <summary>
/// Finds the try-catch blocks whose labels are reached only by jumps from inside the block
/// and builds the label claims for them.
/// </summary>
public static class TSqlTryExitLabelShape
{
    /// <summary>
    /// The names of the labeled statements directly in the list, seen through their
    /// termination.
    /// </summary>
    private static IEnumerable<string> DirectLabels(IEnumerable<ISqlStatement> statements)
    {
        foreach (var statement in statements)
        {
            ISqlStatement? node = statement;
            if (statement is ISqlStatementWithTermination withTermination)
            {
                // A termination wrapper that yields null leaves node null, and the statement is
                // then skipped.
                node = withTermination.GetStatement();
            }

            if (node is TSqlLabeledMultiStat { Label.LabelName: { } label })
            {
                yield return label.GetName(NameFormat.FullyQualifiedName);
            }
        }
    }

    /// <summary>
    /// Claims the labels of every candidate list none of whose labels is claimed elsewhere;
    /// with nothing left the claim is empty.
    /// </summary>
    public static TSqlBatchExitLabelClaim Collect(TSqlTryExitLabelCandidateSet candidates, Func<string, bool> isClaimedElsewhere)
    {
        System.Collections.Generic.List<string> labels = new();
        foreach (var list in candidates?.TryLists ?? new List<List<string>>())
        {
            // A list is dropped whole when any one of its labels is claimed elsewhere, so no try
            // block gets a partial claim.
            if (!list.Any(isClaimedElsewhere))
            {
                labels.AddRange(list);
            }
        }

        if (labels.Count == 0)
        {
            return TSqlBatchExitLabelClaim.None;
        }

        return new TSqlBatchExitLabelClaim(labels);
    }

    /// <summary>
    /// The part of the claim made of labels the try block itself declares at its top level.
    /// </summary>
    public static TSqlBatchExitLabelClaim ClaimFor(TSqlTryCatchStatement tryCatch, TSqlBatchExitLabelClaim claim)
    {
        if (claim == null || claim.IsEmpty)
        {
            return TSqlBatchExitLabelClaim.None;
        }

        // Only labels directly in the try part count; labels nested deeper in blocks inside it are
        // ignored.
        var labels = DirectLabels(tryCatch.TryStatement).Where(claim.ContainsLabel).ToList();
        if (labels.Count == 0)
        {
            return TSqlBatchExitLabelClaim.None;
        }

        return new TSqlBatchExitLabelClaim(labels);
    }

    /// <summary> The local variable declarations with an initial value found from the first jump of each claimed try block. </summary>
    public static IEnumerable<SqlLocalVariableDeclare> InitializedDeclarationsToRunInPlace(IEnumerable<(TSqlTryCatchStatement TryCatch, TSqlBatchExitLabelClaim Claim)> tryLists)
    {
        foreach (var candidate in tryLists)
        {
            foreach (var declaration in TSqlBatchExitLabelShape.DeclarationsFromFirstJump(candidate.TryCatch.TryStatement.ToList()) ?? Enumerable.Empty<ISqlDeclarationItem>())
            {
                if (declaration is SqlLocalVariableDeclare { AssignExpression: { HasValue: true } } initialized)
                {
                    yield return initialized;
                }
            }
        }
    }

    /// <summary>
    /// The try-catch blocks with a non-empty label claim where every jump to each claimed
    /// label comes from inside the block. A body that declares a nested batch yields none.
    /// </summary>
    public static List<(TSqlTryCatchStatement TryCatch, TSqlBatchExitLabelClaim Claim)> CollectTryLists(TSqlTryExitLabelJumpRecord jumps)
    {
        var candidates = new List<(TSqlTryCatchStatement TryCatch, TSqlBatchExitLabelClaim Claim)>();
        // A nested batch disables every candidate, since jumps could cross batch boundaries.
        if (jumps == null || jumps.HoldsNestedBatch)
        {
            return candidates;
        }

        foreach (var tryCatch in jumps.TryBlocks)
        {
            var claim = TSqlBatchExitLabelShape.Collect(tryCatch.TryStatement, true);
            if (!claim.IsEmpty)
            {
                var inside = jumps.TargetsInside(tryCatch);
                // Every jump to the label must come from inside this block: if a label is targeted
                // 3 times overall and 3 times from inside, it qualifies; 3 against 2 rejects the
                // whole block.
                if (claim.Labels.All(label => CountTargeting(jumps.Targets, label) == CountTargeting(inside, label)))
                {
                    candidates.Add((tryCatch, claim));
                }
            }
        }
        return candidates;
    }

    private static int CountTargeting(IReadOnlyList<string> targets, string label)
        => targets.Count(target => TSqlForwardGotoSkipClaim.SameSpelling(target, label));
}
