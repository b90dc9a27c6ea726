/*
 * Two snake_case string codes that identify coverage mapping rules by value.
 */
namespace Snowflake.SnowConvert.Testing.Coverage.History;

public static class CoverageMappingRule
{
    public const string UniqueExactOperation = "unique_exact_operation";
    public const string AlterAddExpansion = "alter_add_expansion";
}
