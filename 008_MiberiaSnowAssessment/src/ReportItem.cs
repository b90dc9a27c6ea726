using System.Text;

namespace Miberia.Snow.Assessment;

/// <summary>
/// Base for report rows that compare by properties and print every property for diagnostics.
/// </summary>
public class ReportItem : IReportField
{
    /// <summary>
    /// Used in tests for omitting properties in the Equals operation.
    /// </summary>
    protected const string IgnoreStringValue = "<SC_IGNORE>";

    /// <summary>
    /// The hash is constant, because the ignore marker lets items with different property
    /// values compare equal.
    /// </summary>
    public override int GetHashCode() => 0;

    public override string ToString()
    {
        var type = GetType();
        var properties = type.GetProperties();
        var sb = new StringBuilder();
        sb.AppendLine("-----------------------------------------------------");
        foreach (var property in properties)
        {
            sb.AppendLine($"\t{property.Name}: {property.GetValue(this)}");
        }
        sb.AppendLine("-----------------------------------------------------");
        return sb.ToString();
    }

    /// <summary>
    /// Null and empty are treated as the same value; the ignore marker matches any value.
    /// </summary>
    protected static bool IsPropertyEqual(string? selfProperty, string? otherProperty)
    {
        if (string.IsNullOrEmpty(selfProperty) && string.IsNullOrEmpty(otherProperty)) return true;
        if (selfProperty == IgnoreStringValue || otherProperty == IgnoreStringValue) return true;
        return selfProperty?.Equals(otherProperty) ?? false;
    }
}
