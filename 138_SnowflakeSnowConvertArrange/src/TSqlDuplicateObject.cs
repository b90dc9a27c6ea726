namespace Snowflake.SnowConvert.Arrange;

/// <summary>
/// Two or more different sources wrote the same database/schema/section/object.
/// </summary>
public sealed record TSqlDuplicateObject(
    string Database,
    string Schema,
    string ObjectFolder,
    string ObjectName,
    IReadOnlyList<string> Sources);
