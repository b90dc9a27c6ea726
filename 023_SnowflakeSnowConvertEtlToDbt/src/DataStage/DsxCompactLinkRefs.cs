using System;
using System.Collections.Generic;
using Snowflake.SnowConvert.Dsx.AST;

namespace Snowflake.SnowConvert.EtlToDbt.DataStage;

/// <summary>
/// Decodes DataStage's CStage link-reference properties.
/// </summary>
/// <remarks>
/// A CStage's "InputPins" and "OutputPins" carry link references as "{linkId}.{linkName}"
/// tokens separated by "\V".
/// </remarks>
internal static class DsxCompactLinkRefs
{
    /// <summary>
    /// True for a record whose OLEType is "CStage".
    /// </summary>
    public static bool IsCompactStage(DsxRecord record) => string.Equals(record.Property("OLEType"), "CStage", StringComparison.Ordinal);

    /// <summary>Splits compact link-reference text on its "\V" separator.</summary>
    public static string[] Split(string? value) => string.IsNullOrEmpty(value)
        ? Array.Empty<string>()
        : value.Split("\\V", StringSplitOptions.RemoveEmptyEntries);

    /// <summary>
    /// The "\V"-separated pin links declared by the given CStage property, or an empty sequence
    /// when the property is absent.
    /// </summary>
    public static IEnumerable<string> ForProperty(DsxRecord record, string propertyName) => Split(record.Property(propertyName));

    /// <summary>
    /// The link id of a "{linkId}.{linkName}" token (the text before the first '.').
    /// A token with no '.' is returned whole.
    /// </summary>
    public static string PinIdOf(string linkRef)
    {
        // Only the first '.' splits, so "12.A.B" gives id "12" and name "A.B".
        var separator = linkRef.IndexOf('.');
        return separator < 0 ? linkRef : linkRef.Substring(0, separator);
    }

    /// <summary>
    /// The link name of a "{linkId}.{linkName}" token (the text after the first '.').
    /// A token with no '.' is returned whole.
    /// </summary>
    public static string LinkNameOf(string linkRef)
    {
        var separator = linkRef.IndexOf('.');
        return separator < 0 ? linkRef : linkRef.Substring(separator + 1);
    }
}
