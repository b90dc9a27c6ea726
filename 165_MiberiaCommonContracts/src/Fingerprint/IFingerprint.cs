/*
 * Summarizes a project's files as named profiles with sizes, and can serialize to a file or to
 * bytes.
 */
namespace Miberia.Common.Contracts.Fingerprint
{
    public interface IFingerprint
    {
        IEnumerable<IFingerprintProfile> Profiles { get; }
        long TotalSize { get; }
        int NProfiles { get; }

        void SerializeToFile(string filename);
        byte[] SerializeToBytes();
    }
}
