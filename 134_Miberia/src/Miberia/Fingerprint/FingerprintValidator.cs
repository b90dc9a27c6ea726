/*
 * Accepts or rejects a fingerprint by counting comparator pairs whose scaled similarity is below
 * MinSimilarity and allowing up to UnmatchedProfilesTolerance of them. The parameterless
 * constructors use 0.8 and zero tolerated pairs.
 */
using System.Linq;
using Miberia.Fingerprint.Interfaces;

namespace Miberia.Fingerprint;

public class FingerprintValidator : IFingerprintValidator
{
    public SimilitudFingerprintRestrictions SimilitudRestrictions { get; }

    private readonly IFingerprintComparator comparator;

    public FingerprintValidator(SimilitudFingerprintRestrictions restrictions, FingerprintComparator comparator)
    {
        this.SimilitudRestrictions = restrictions;
        this.comparator = comparator;
    }

    public FingerprintValidator(SimilitudFingerprintRestrictions restrictions)
        : this(restrictions, new FingerprintComparator())
    {
    }
    
    public FingerprintValidator()
        : this(new SimilitudFingerprintRestrictions())
    { }

    public bool ValidateFingerprint(Fingerprint currentFingerprint, Fingerprint expectedFingerprint)
    {
        // Rejects before comparing, since the comparator's lone −1 pair would otherwise be counted
        // like any other.
        if (currentFingerprint == Fingerprint.InvalidFingerprint || expectedFingerprint == Fingerprint.InvalidFingerprint)
        {
            return false;
        }

        var results = comparator.Compare(currentFingerprint, expectedFingerprint);

        // Unmatched actual profiles start at −1, but after size scaling one that is small relative
        // to the baseline can still score above MinSimilarity and not count here.
        var exceeds = results.Where(t => t.Item3 < SimilitudRestrictions.MinSimilarity).Count();
        return exceeds <= SimilitudRestrictions.UnmatchedProfilesTolerance;
    }

    public double GetFingerprintsTolerance(Fingerprint currentFingerprint, Fingerprint expectedFingerprint)
    {
        System.Collections.Generic.IEnumerable<System.Tuple<Profile, Profile, double>> results = 
            comparator.Compare(currentFingerprint, expectedFingerprint);

        // Averages only when no pair falls below the minimum; an invalid side gives the lone −1
        // pair and so 0 for any minimum above −1, and an actual with no profiles gives 0/0, which
        // is NaN.
        if (!results.Where(t => t.Item3 < SimilitudRestrictions.MinSimilarity).Any())
        {
            return results.Sum(p => p.Item3) / results.Count();    
        }
        else
        {
            return 0;
        }
    }
}
