namespace Snowflake.SnowConvert.Jobs.Orchestrators.CodeDeployment.Models;

/// <summary>Custom registry <c>extensions.conversion</c> keys. Plugin-owned extension fields,
/// distinct from standard CodeUnit columns.</summary>
public static class CodeUnitExtensionKeys
{
    /// <summary><c>midwayEntry</c> — conversion-lifecycle marker of the top-level
    /// midway-entry unit.</summary>
    public const string MidwayEntry = "midwayEntry";
}
