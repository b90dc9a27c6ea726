/*
 * Internal alignment confidence labels in PascalCase, unlike the snake_case sibling codes, so
 * Absorbed here does not equal AssessmentGap.Absorbed under ordinal comparison.
 */
namespace Snowflake.SnowConvert.Testing.Coverage.Models;

internal static class AlignmentConfidence
{
    public const string High = "High";
    public const string UniqueKey = "UniqueKey";
    public const string OrderedKey = "OrderedKey";
    public const string Unmapped = "Unmapped";
    public const string Unsupported = "Unsupported";
    public const string Absorbed = "Absorbed";
    public const string Unresolved = "Unresolved";
    public const string Removed = "Removed";
}
