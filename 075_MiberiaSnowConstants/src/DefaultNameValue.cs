/*
 * Holds fallback strings such as "N/A" and severity labels; the class is excluded from coverage.
 */
using System.Diagnostics.CodeAnalysis;

namespace Miberia.Snow.Constants;

[ExcludeFromCodeCoverage]
public static class DefaultNameValue
{
    public const string NotApplicable = "N/A";
    public const string Medium = "Medium";
    public const string Critical = "Critical";
    public const string None = "None";
    /// <summary>
    /// This value is lowercase, unlike the other values.
    /// </summary>
    public const string PlaceholderDatabase = "defaultdb";
}
