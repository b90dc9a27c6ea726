namespace Snowflake.SnowConvert.Cli.Commands.TestGen.Doctor;

using System;

/// <summary>
/// Shared display mapping for <c>scai test doctor</c> findings.
/// </summary>
internal static class TestDoctorDisplay
{
    /// <summary>
    /// Area/category mapping from the finding id prefix.
    /// </summary>
    public static string GetArea(string findingId)
    {
        // Order matters: the specific "testing.bteq." and "testing.isolation" prefixes must be
        // tested before the general "testing." one, or they would fall into "Testing".
        if (findingId.StartsWith("testing.bteq.", StringComparison.Ordinal))
        {
            return "Testing — BTEQ";
        }

        // No trailing dot, so any id starting with "testing.isolation", such as
        // "testing.isolationX", also maps here.
        if (findingId.StartsWith("testing.isolation", StringComparison.Ordinal))
        {
            return "Testing — Isolation";
        }

        if (findingId.StartsWith("testing.", StringComparison.Ordinal))
        {
            return "Testing";
        }

        // Ids outside the "testing." namespace still get an area instead of failing.
        return "Other";
    }
}
