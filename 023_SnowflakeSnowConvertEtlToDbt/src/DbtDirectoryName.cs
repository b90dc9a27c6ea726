/*
 * Holds the dbt directory names for the models and shared-project folders.
 */
namespace Snowflake.SnowConvert.EtlToDbt;

public static class DbtDirectoryName
{
    public const string Models = "models";
    public const string SharedProjects = "shared_projects";
}
