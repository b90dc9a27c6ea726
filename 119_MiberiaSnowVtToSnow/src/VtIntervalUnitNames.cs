/*
 * Shared string constants for the JulianYear and JulianKiloYear interval units.
 */
namespace Miberia.Snow.VtToSnow
{
    public static class VtIntervalUnitNames
    {
        public const string JulianYear = "JulianYear";
        public const string JulianKiloYear = "JulianKiloYear";
    }
}
