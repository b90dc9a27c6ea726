/*
 * Judges whether two fingerprints match by counting classifier pairs scored below the configured
 * threshold, and averages pair scores. The options and classifier are fixed at construction, and
 * the shorter constructors chain down with defaults.
 */
using System;
using System.Linq;
using Miberia.Common.Contracts.Fingerprint;

#nullable disable
namespace Fingerprinting
{
    public class ProfileComparer : IFingerprintComparer
    {
        private readonly IFileClassifier classifier;
        private readonly ClassifierOptions options;
        public ProfileComparer(ClassifierOptions clasOpt, PairMatcher mFileTypeClassifier)
        {
            options = clasOpt;
            classifier = mFileTypeClassifier;
        }
        public ProfileComparer(ClassifierOptions clasOpt) : this(clasOpt, new PairMatcher())
        {

        }

        public ProfileComparer() : this(new ClassifierOptions())
        {

        }

        public ClassifierOptions Config
        {
            get { return options; }
        }

        public bool IsWithinThreshold(Fingerprint2 src, Fingerprint2 target)
        {
            // A comparison against the empty fingerprint never counts as a match, whatever the
            // limits.
            if (src == Fingerprint2.Empty || target == Fingerprint2.Empty)
                return false;

            // A match allows up to MaxMismatches pairs below SimilarityThreshold. For example, a
            // limit of 0 requires every pair to reach the threshold.
            return (from pair in classifier.GetMatchedPairs(src, target) where IsMismatch(pair) select pair).Count() <= Config.MaxMismatches;
        }

        private bool IsMismatch(Tuple<FingerprintProfile, FingerprintProfile, double> distT)
        {
            return distT.Item3 < Config.SimilarityThreshold;
        }

        /// <summary>
        /// The result is 0 as soon as any pair falls below the threshold, otherwise the mean score.
        /// For threshold 0.5, scores 0.9 and 0.7 give 0.8, while 0.9 and 0.4 give 0. The empty case
        /// yields its -1 pair, which falls below any threshold above -1.
        /// </summary>
        public double AverageScore(Fingerprint2 src, Fingerprint2 target)
        {
            var distances = classifier.GetMatchedPairs(src, target);
            var avgDist = distances.Where(IsBelowThreshold);
            if (avgDist.Any())
                return 0;

            return distances.Sum(dist => dist.Item3) / distances.Count();
        }

        bool IsBelowThreshold(Tuple<FingerprintProfile, FingerprintProfile, double> distT)
        {
            return distT.Item3 < Config.SimilarityThreshold;
        }
    }
}
#nullable restore
