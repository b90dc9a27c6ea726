/*
 * Contract for checking a fingerprint against an expected one, as a pass or fail verdict or an
 * averaged score.
 */
namespace Miberia.Fingerprint.Interfaces;

public interface IFingerprintValidator
{
    SimilitudFingerprintRestrictions SimilitudRestrictions { get; }
    bool ValidateFingerprint(Fingerprint currentFingerprint, Fingerprint expectedFingerprint);
    double GetFingerprintsTolerance(Fingerprint currentFingerprint, Fingerprint expectedFingerprint);
}
