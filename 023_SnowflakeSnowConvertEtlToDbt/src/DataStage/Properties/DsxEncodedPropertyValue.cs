using System.Text.RegularExpressions;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage.Properties;

/// <summary>
/// Decodes DataStage's encoding-v1.0.0 property values.
/// A property value that contains an encoded segment is stored as:
/// <code>plain-text \(3)PROPERTY_NAME\(2) ENCODED_VALUE \(2) ENCODED_FLAG \(2)</code>
/// so the payload to surface in the artifact is the encoded segment's value.
/// </summary>
public static class DsxEncodedPropertyValue
{
    private static readonly Regex EncodedValuePattern = new(
        @"\\\(3\)(?<name>[^\\]*)\\\(2\)(?<value>.*?)\\\(2\)",
        RegexOptions.Compiled | RegexOptions.Singleline);

    /// <summary>
    /// Returns the payload of a property value containing an encoded segment:
    /// the (possibly multi-line) content between the first and second
    /// <c>\(2)</c> sequence following the "\(3)PropertyName" token.
    /// Values without that pattern are returned unchanged.
    /// </summary>
    public static string Decode(string rawValue)
    {
        // Null and empty values are passed through as they are, so callers may still receive null.
        if (string.IsNullOrEmpty(rawValue))
        {
            return rawValue;
        }

        var match = EncodedValuePattern.Match(rawValue);
        // Only the first encoded segment is read; any plain text before it and any later segments
        // are discarded.
        return match.Success ? match.Groups["value"].Value : rawValue;
    }
}
