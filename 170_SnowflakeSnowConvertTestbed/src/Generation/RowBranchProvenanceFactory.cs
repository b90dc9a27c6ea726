using Snowflake.SnowConvert.Testbed.Emit;

namespace Snowflake.SnowConvert.Testbed.Generation;

/// <summary>
/// Projects the credits of one generated row into its <see cref="RowBranchProvenance"/>: the branch
/// arms, the ids of the branches the row is attributed to, and the " ; "-joined summary annotation.
/// </summary>
internal static class RowBranchProvenanceFactory
{
    /// <summary>
    /// Builds one row's provenance from its credits, deduplicated by credit equality in first-seen
    /// order. Attributed branch ids and the rendered summary entries are distinct by ordinal comparison.
    /// </summary>
    internal static RowBranchProvenance Build(IReadOnlyList<BranchCredit> credits, int oneBasedRow)
    {
        // Linear Contains keeps first-seen order and uses the credit's own equality; credit lists
        // are per row, so the quadratic scan stays small.
        var distinct = new List<BranchCredit>(credits.Count);
        foreach (var credit in credits)
        {
            if (!distinct.Contains(credit))
            {
                distinct.Add(credit);
            }
        }

        var arms = new List<RowBranchArm>();
        arms.AddRange(distinct.Select(c =>
            new RowBranchArm(BranchArmText.ToToken(c.Arm), c.BranchId, CreditMechanismText.ToToken(c.Mechanism),
                c.Predicate, c.FillVerified)));

        // Only mechanisms that attribute to a branch count, and a branch credited by several arms
        // is listed once.
        var attributions = new List<string>();
        attributions.AddRange(distinct
            .Where(c => CreditMechanismRules.AttributesToBranch(c.Mechanism))
            .Select(c => c.BranchId)
            .Distinct(StringComparer.Ordinal));

        // Two credits can render the same arm text, so the summary is deduplicated after rendering
        // rather than relying on credit equality.
        var branches = string.Join(" ; ",
            distinct.Select(c => BranchArmText.Render(c.Arm, c.Predicate)).Distinct(StringComparer.Ordinal));

        return new RowBranchProvenance(arms, attributions, branches, oneBasedRow);
    }
}
