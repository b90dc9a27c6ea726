/*
 * Pairs the profiles of two fingerprints greedily by similarity. Every source-target pair is
 * scored, and pairs are taken from the highest score down while both sides are still unused.
 * Leftover source profiles are paired with the empty profile at -1. Each kept score is then
 * rescaled by the share of the target's total size held by the source profile.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Miberia.Common.Contracts.Fingerprint;

#nullable disable
namespace Fingerprinting
{
    /// <summary> Implementation of IFileClassifier that pairs the profiles with the highest similarity. </summary>
    public class PairMatcher : IFileClassifier
    {
        /// <summary>
        /// A null target gives null. If either side equals Fingerprint2.Empty, the result is a
        /// single empty pair scored -1, which skips rescaling. Unmatched target profiles never
        /// appear in the result.
        /// </summary>
        public IEnumerable<Tuple<FingerprintProfile, FingerprintProfile, double>> GetMatchedPairs(Fingerprint2 source, Fingerprint2 target)
        {
            var classificationBase = target;
            if (classificationBase == null)
                return null;

            // On dealing empty fingerprint profiles.
            if (source == Fingerprint2.Empty || classificationBase == Fingerprint2.Empty)
                return new Tuple<FingerprintProfile, FingerprintProfile, double>[] { new Tuple<FingerprintProfile, FingerprintProfile, double>(Fingerprint2.EmptyProfile, Fingerprint2.EmptyProfile, -1) };

            List<FingerprintProfile> remainingSource = new List<FingerprintProfile>(source.ProfileList);
            List<FingerprintProfile> remainingTarget = new List<FingerprintProfile>(classificationBase.ProfileList);
            // Scoring is lazy, but OrderByDescending buffers every pair. Its stable sort keeps
            // ties in source-then-target order, so among equal scores the earlier source profile
            // wins.
            var distT = this.ScorePairs(source.ProfileList, classificationBase);
            var result = distT.OrderByDescending((pair) => pair.Item3);
            var improved = new List<Tuple<FingerprintProfile, FingerprintProfile, double>>();
            foreach (var tpl in result)
            {
                // Removing both profiles on a match keeps each profile in at most one pair.
                if (remainingSource.Contains(tpl.Item1) && remainingTarget.Contains(tpl.Item2))
                {
                    remainingSource.Remove(tpl.Item1);
                    remainingTarget.Remove(tpl.Item2);
                    improved.Add(tpl);
                }
            }

            // Source profiles with no partner still get a -1 score, which RescalePair then raises
            // toward 1.
            foreach (var gen in remainingSource)
                improved.Add(new Tuple<FingerprintProfile, FingerprintProfile, double>(gen, Fingerprint2.EmptyProfile, -1));

            // Select is lazy, so every enumeration by the caller repeats the rescaling.
            return improved.Select(tpl => this.RescalePair(tpl, classificationBase.TotalSize));
        }

        private IEnumerable<Tuple<FingerprintProfile, FingerprintProfile, double>> ScorePairs(List<FingerprintProfile> sourceProfiles, Fingerprint2 target)
        {
            foreach (var profile in sourceProfiles)
            {
                foreach (var other in target.ProfileList)
                {
                    ScoreVector q = profile.ComputeSimilarity(other);
                    yield return new Tuple<FingerprintProfile, FingerprintProfile, double>(profile, other, q.Total);
                }
            }
        }

        private Tuple<FingerprintProfile, FingerprintProfile, double> RescalePair(Tuple<FingerprintProfile, FingerprintProfile, double> iDistial, double totalSize)
        {
            // alpha grows with the target's total size. For 2401 bytes, log7 is 4, 4^1.75 is about
            // 11.31, and alpha is about 10.31. Small totals are held at 1.5.
            double alpha = Math.Max(1.5, (Math.Pow(Math.Log(totalSize, 7), 1.75) - 1));

            double beta = ((double)iDistial.Item1.GetTotalSize()) / totalSize;
            // s2 runs from 0 when beta is 0 toward 1 as beta grows. For alpha 2 and beta 0.5,
            // alpha^-1 is 0.5, so s2 = 2/1.5 - 1 ≈ 0.333.
            double s2 = 2 / (1 + Math.Pow(alpha, -alpha * beta)) - 1;
            // Scores move toward 1 in proportion to 1 - s2. With s2 0.333, a score of 0.4 becomes
            // 0.8 and -1 becomes about 0.333. A zero-size profile always scores 1.
            double newD = 1 - s2 * (1 - iDistial.Item3);
            return new Tuple<FingerprintProfile, FingerprintProfile, double>(iDistial.Item1, iDistial.Item2, newD);
        }
    }
}
#nullable restore
