/*
 * Contract for pairing two fingerprints' profiles, each pair with a score.
 */
using System.Collections.Generic;

namespace Miberia.Fingerprint.Interfaces;

public interface IFingerprintComparator
{
    IEnumerable<System.Tuple<Profile, Profile, double>> Compare(Fingerprint actual, Fingerprint baseline);
}
