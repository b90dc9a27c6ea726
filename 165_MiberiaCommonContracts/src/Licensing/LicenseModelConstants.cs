/*
 * Sentinel values: -1 units means unlimited, and DateTime.MaxValue means the license never
 * expires.
 */
namespace Miberia.Common.Contracts.Licensing;

public static class LicenseModelConstants
{
    public const int UnlimitedUnits = -1;
    public static readonly DateTime NoExpirationDate = DateTime.MaxValue;
}
