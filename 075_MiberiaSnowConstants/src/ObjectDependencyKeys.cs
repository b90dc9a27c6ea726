/*
 * Holds four dependency keys; the two identity converter keys are short literals ("CreateTable",
 * "AlterTable"), not their member names.
 */
namespace Miberia.Snow.Constants;

public static class ObjectDependencyKeys
{
    public const string ProceduralIdentifierConverter = nameof(ProceduralIdentifierConverter);
    public const string CreateTableIdentityConverter = "CreateTable";
    public const string AlterTableIdentityConverter = "AlterTable";
    public const string SnowflakeReservedKeywords = nameof(SnowflakeReservedKeywords);
}
