/*
 * One named fingerprint profile with its file count and total size.
 */
namespace Miberia.Common.Contracts.Fingerprint
{
    public interface IFingerprintProfile
    {
        string Name { get; }
        long FileCount { get; }

        double GetTotalSize();
    }
}
