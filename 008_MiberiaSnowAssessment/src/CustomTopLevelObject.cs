/*
 * Names a custom conversion rate for one top-level type: CustomRateName appends the suffix to the
 * property, so "Tables" with the default gives "TablesConversionRate".
 */
namespace Miberia.Snow.Assessment;

public struct CustomTopLevelObject
{
    public CustomTopLevelObject(TopLevelType type, string property, string suffix = "ConversionRate")
    {
        Type = type;
        Property = property;
        Suffix = suffix;
    }

    public TopLevelType Type { get; }
    public string Property { get; }
    string Suffix { get; }
    public string CustomRateName => Property + Suffix;
}
