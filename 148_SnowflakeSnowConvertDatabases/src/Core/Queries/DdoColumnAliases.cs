namespace Snowflake.SnowConvert.Databases.Core.Queries;

/// <summary>
/// Column aliases the metadata queries give the parent names of each listed object; the metadata
/// operations read them back by these names.
/// </summary>
public static class DdoColumnAliases
{
    public const string ParentDatabaseColumn = "objex_parentdatabase";

    public const string ParentSchemaColumn = "objex_parentschema";
}
