/*
 * Formats dot-separated version parts to widths that grow by position.
 */
namespace Snowflake.SnowConvert.SparkCommon.Utils;

public static class FormatHelper
{

    /// <summary>
    /// Formats a version number according to the specified format pattern.
    /// Examples: 30100.1.2.2 => 30100.01.002
    /// </summary>    
    public static string ProductVersion(string inputVersion, int length = 3)
    {
        // Blank input or a length below 1 is returned unchanged.
        if (string.IsNullOrWhiteSpace(inputVersion) || length < 1)
        {
            return inputVersion;
        }

        var versions = inputVersion.Split('.');
        var outputVersions = new string[length];

        for (var i = 0; i < length; i++)
        {
            var version = i < versions.Length ? versions[i] : "0";
            // Part i is left-padded to i+1 digits: "30100.1.2.2" gives "30100", "01" and "002".
            // Extra parts are dropped and missing ones become zeros, so "5" gives "5.00.000".
            outputVersions[i] = version.PadLeft(i + 1, '0');
        }

        return string.Join('.', outputVersions);
    }
}
