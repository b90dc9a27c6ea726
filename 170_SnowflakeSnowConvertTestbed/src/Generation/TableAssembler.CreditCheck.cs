using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Generation;

internal sealed partial class TableAssembler
{
    /// <summary>
    /// Holds every credited arm against the whole predicate of its branch on its row: an arm the predicate
    /// decides the other way (a satisfying arm on a row it rejects, a negating arm on a row it accepts) is
    /// dropped and recorded, with its 0-based row, in <see cref="CreditCheckOutcome.Dropped"/>. An arm the check
    /// cannot state whole, an undecidable verdict, and an arm whose mechanism does not attribute to its branch are
    /// kept. A row left with no arm is left out.
    /// </summary>
    private static CreditCheckOutcome ReconcileCreditsWithWholePredicate(
        IReadOnlyList<RowBranchProvenance> provenance,
        WholePredicateCheck check)
    {
        var kept = new List<RowBranchProvenance>(provenance.Count);
        var dropped = new HashSet<(string BranchId, int Row)>();
        foreach (var entry in provenance)
        {
            if (entry.BranchArms is not { Count: > 0 } arms)
            {
                kept.Add(entry);
                continue;
            }

            var row = entry.Row - 1;
            var keptArms = new List<RowBranchArm>(arms.Count);
            foreach (var arm in arms)
            {
                if (Contradicts(check, arm, row))
                {
                    dropped.Add((arm.BranchId, row));
                    continue;
                }

                keptArms.Add(arm);
            }

            if (keptArms.Count == arms.Count)
            {
                kept.Add(entry);
                continue;
            }

            if (keptArms.Count == 0)
            {
                continue;
            }

            var keptIds = keptArms.Select(arm => arm.BranchId).ToHashSet(StringComparer.Ordinal);
            kept.Add(entry with
            {
                BranchArms = keptArms,
                BranchIds = [.. entry.BranchIds.Where(keptIds.Contains)],
                Predicate = string.Join(" ; ", keptArms
                    .Select(arm => BranchArmText.Render(
                        BranchArmText.TryParse(arm.Arm).GetValueOrDefault(),
                        arm.Predicate ?? string.Empty))
                    .Distinct(StringComparer.Ordinal)),
            });
        }

        return new CreditCheckOutcome(kept, dropped);
    }

    /// <summary>Whether the branch's whole predicate decides the credited arm's row the other way.</summary>
    private static bool Contradicts(WholePredicateCheck check, RowBranchArm arm, int row)
    {
        if (row < 0
            || CreditMechanismText.TryParse(arm.Mechanism) is { } mechanism && !CreditMechanismRules.AttributesToBranch(mechanism)
            || BranchArmText.TryParse(arm.Arm) is not { } branchArm)
        {
            return false;
        }

        var verdict = check.Evaluate(arm.BranchId, row);
        return branchArm == BranchArm.Negating
            ? verdict == PredicateResult.Satisfied
            : verdict == PredicateResult.Violated;
    }
}
