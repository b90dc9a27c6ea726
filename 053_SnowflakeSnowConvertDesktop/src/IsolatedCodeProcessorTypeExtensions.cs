/*
 * Gives display text for a processor kind: Python gets a product label, and every other kind gets
 * its enum member name.
 */
namespace Snowflake.SnowConvertDesktop;

public static class IsolatedCodeProcessorTypeExtensions
{
    public static string ToFriendlyName(this IsolatedCodeProcessorType type) => type switch
    {
        IsolatedCodeProcessorType.Python => "Snowpark Migration Accelerator",
        _ => type.ToString()
    };
}
