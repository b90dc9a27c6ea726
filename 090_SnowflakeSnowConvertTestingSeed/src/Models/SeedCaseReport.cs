using System.Linq;

namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>
/// Auditable output of case generation (UPS-8111008, ADR-0007). Written by <c>seed</c> as its
/// own artifact and attached to the work item (AC5); the next stage's eligibility check
/// (AC4.6) reads it to accept or force semantic cases.
/// </summary>
/// <param name="ObjectName">The script's object name key.</param>
/// <param name="CoverageKnown">False when no <see cref="SeedArm"/> list was available and
/// category presence could not be attested from the repository.</param>
/// <param name="Cases">Every case with its required <c>category</c>.</param>
/// <param name="ArmsMined">Arms reachable in the proc source.</param>
/// <param name="ArmsSeeded">Arms reached by at least one case.</param>
/// <param name="Unseeded">The residual arms, each with a reachability certificate.</param>
/// <param name="Counts">Cases per category, zero-filled.</param>
/// <param name="Sufficient">True when the arm list is known, there is at least one case, every
/// arm is reached and at least one edge case exists.</param>
/// <param name="MissingCategories">The uncovered categories, in declaration order, empty when
/// sufficient. A concurrent composite or an uncovered edge path is its own case (ADR-0009
/// composition law) — there is no separate input category.</param>
internal sealed record SeedCaseReport(
    string ObjectName,
    bool CoverageKnown,
    IReadOnlyList<SeededCase> Cases,
    int ArmsMined,
    int ArmsSeeded,
    IReadOnlyList<SeedArm> Unseeded,
    IReadOnlyDictionary<SeedCaseCategory, int> Counts,
    bool Sufficient,
    IReadOnlyList<SeedCaseCategory> MissingCategories)
{
    /// <summary>
    /// Builds the auditable summary from placed cases and the mined arm list.
    /// </summary>
    internal static SeedCaseReport Build(
        string objectName,
        IReadOnlyList<SeededCase> cases,
        IReadOnlyList<SeedArm>? arms)
    {
        // Every category gets a key even with no cases, so the later lookups by category can index
        // directly without a missing-key failure.
        var counts = Enum.GetValues<SeedCaseCategory>()
            .ToDictionary(c => c, c => cases.Count(x => x.Category == c));
        // Reached arms are collected as a set; an arm hit by several cases still counts once
        // toward ArmsSeeded.
        var reached = cases.SelectMany(c => c.Reaches).ToHashSet();

        // With no arm list nothing can be called unseeded, so the residual is empty rather than
        // unknown.
        var unseeded = arms is null
            ? (IReadOnlyList<SeedArm>)System.Array.Empty<SeedArm>()
            : arms.Where(a => !reached.Contains(new SeedArmRef(a.BranchId, a.Arm))).ToArray();

        // A null arm list yields zero mined arms, so ArmsSeeded is also zero since the residual is
        // empty.
        var armsMined = arms?.Count ?? 0;
        var coverageKnown = arms is not null;
        // Zero cases is never sufficient, even when the arm list itself is empty and nothing is
        // left unseeded.
        var sufficient = coverageKnown && cases.Count > 0 && unseeded.Count == 0
            && counts[SeedCaseCategory.EdgeCases] > 0;
        var missing = new List<SeedCaseCategory>();
        if (!coverageKnown)
        {
            // No arm list: presence is a repository property the tool cannot observe, so
            // attestation is the agent's job (AC10), not a false claim.
            missing.AddRange(Enum.GetValues<SeedCaseCategory>());
        }
        else if (!sufficient)
        {
            // Checks run in enum declaration order so MissingCategories keeps that order; each
            // category is added at most once.
            if (counts[SeedCaseCategory.DataDriven] == 0)
            {
                missing.Add(SeedCaseCategory.DataDriven);
            }

            // Any residual arm marks BusinessLogic missing even when business-logic cases exist.
            if (unseeded.Count > 0)
            {
                // A reachable arm no mined case covers is a business-logic case, whichever
                // category its own placed cases carry (AC10).
                missing.Add(SeedCaseCategory.BusinessLogic);
            }

            if (counts[SeedCaseCategory.EdgeCases] == 0)
            {
                missing.Add(SeedCaseCategory.EdgeCases);
            }
        }

        // ArmsSeeded is derived as mined minus residual, e.g. 7 mined arms with 2 unseeded gives
        // 5.
        return new SeedCaseReport(
            objectName, coverageKnown, cases, armsMined, armsMined - unseeded.Count,
            unseeded, counts, sufficient, missing);
    }
}
