/*
 * Pairs each actual profile with one baseline profile by greedy best similarity, then rescales
 * every pair's score by that profile's size relative to the whole baseline. All actual × baseline
 * pairs are scored, sorted high to low, and a pair is kept only while both of its profiles are
 * still unclaimed. Actual profiles left over are paired with NullProfile at -1; leftover baseline
 * profiles are not reported.
 */
using System.Collections.Generic;
using System.Linq;
using Miberia.Fingerprint.Interfaces;

namespace Miberia.Fingerprint;

public class FingerprintComparator : IFingerprintComparator
{
    public IEnumerable<System.Tuple<Profile, Profile, double>> Compare(Fingerprint actual, Fingerprint baseline)
    {
        // A null baseline yields null rather than an empty sequence.
        if (baseline == null)
        {
            return null;
        }

        if (actual == Fingerprint.InvalidFingerprint || baseline == Fingerprint.InvalidFingerprint)
        {
            // This pair skips the size scaling applied at the end.
            return new[] { new System.Tuple<Profile, Profile, double>(Fingerprint.NullProfile, Fingerprint.NullProfile, -1) };
        }
        var actualProfiles = new List<Profile>(actual.Profiles);
        var baselineProfiles = new List<Profile>(baseline.Profiles);

        // OrderBy is stable, so equal scores keep actual-then-baseline order and the earlier pair
        // wins the claim.
        var sortedResult = from result in CompareAllProfiles(actual.Profiles, baseline)
            orderby result.Item3 descending
            select result;

        List<System.Tuple<Profile, Profile, double>> resultsComparison = new();
        foreach (System.Tuple<Profile, Profile, double> sortedTuple in sortedResult)
        {
            // Contains and Remove use Profile's default reference equality.
            if (actualProfiles.Contains(sortedTuple.Item1) && baselineProfiles.Contains(sortedTuple.Item2))
            {
                actualProfiles.Remove(sortedTuple.Item1);
                baselineProfiles.Remove(sortedTuple.Item2);

                resultsComparison.Add(sortedTuple);
            }
        }

        // Adding profiles that are in actual but are not in baseline
        foreach (Profile missed in actualProfiles)
        {
            resultsComparison.Add(new (missed, Fingerprint.NullProfile, -1));
        }

        return resultsComparison.Select(x => ApplyProfileSizeTolerance(x, baseline.TotalSize));
    }

    private IEnumerable<System.Tuple<Profile, Profile, double>> CompareAllProfiles(List<Profile> profiles, Fingerprint baseline)
    {
        foreach (Profile p1 in profiles)
        {
            foreach (Profile p2 in baseline.Profiles)
            {
                ComparisonResults result = p1.CompareTo(p2);

                yield return new(p1, p2, result.Similarity);
            }
        }
    }

    private System.Tuple<Profile, Profile, double> ApplyProfileSizeTolerance(System.Tuple<Profile, Profile, double> tuple, double totalBaselineSize)
    {
        // Steepness grows with baseline size: 49 gives Log7=2, 2^1.75−1≈2.36; 2401 gives
        // 4^1.75−1≈10.31; small baselines floor at 1.5.
        var T = System.Math.Max(
            1.5,
            System.Math.Pow(System.Math.Log(totalBaselineSize, 7), 1.75) - 1);
        var S = tuple.Item1.GetTotalSize() / totalBaselineSize;

        // E runs from 0 at S=0 toward 1 as S grows; with T=10.31 and S=1, T^(−10.31) is tiny, so
        // E≈1.
        var E = 2 / (1 + System.Math.Pow(T, -T * S)) - 1;

        // A small profile (E near 0) is pushed toward 1, a large one keeps its raw score; a −1
        // pair becomes 1−2E.
        var p = 1 - E * (1 - tuple.Item3);

        return new System.Tuple<Profile, Profile, double>(tuple.Item1, tuple.Item2, p);
    }
}
