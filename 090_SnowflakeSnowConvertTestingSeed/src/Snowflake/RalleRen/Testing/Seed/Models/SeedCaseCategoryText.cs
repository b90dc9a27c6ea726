namespace Snowflake.SnowConvert.Testing.Seed.Models;

/// <summary>The plan-YAML token for a <see cref="SeedCaseCategory"/> bucket.</summary>
internal static class SeedCaseCategoryText
{
    /// <summary>Renders the category as its plan-YAML token. Throws for an out-of-range value.</summary>
    internal static string ToToken(SeedCaseCategory category) => category switch
    {
        SeedCaseCategory.DataDriven => "data_driven",
        SeedCaseCategory.BusinessLogic => "business_logic",
        SeedCaseCategory.EdgeCases => "edge_cases",
        _ => throw new ArgumentOutOfRangeException(nameof(category)),
    };
}
