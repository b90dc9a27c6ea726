// Replaces part of the CSnakes.Runtime package (not served by any registry): the Python versions
// that can be asked for from FromRedistributable.
namespace CSnakes.Runtime.Locators;

public enum RedistributablePythonVersion
{
    Python3_10,
    Python3_11,
    Python3_12,
    Python3_13,
}

internal static class RedistributablePythonVersionExtensions
{
    public static Version ToVersion(this RedistributablePythonVersion version) => version switch
    {
        RedistributablePythonVersion.Python3_10 => new Version(3, 10),
        RedistributablePythonVersion.Python3_11 => new Version(3, 11),
        RedistributablePythonVersion.Python3_12 => new Version(3, 12),
        RedistributablePythonVersion.Python3_13 => new Version(3, 13),
        _ => throw new ArgumentOutOfRangeException(nameof(version), version, "Unknown Python version."),
    };
}
