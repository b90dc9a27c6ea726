namespace Snowflake.SnowConvert.EtlToDbt.Constants;

/// <summary>
/// Constants that point to paths in our etl projects
/// </summary>
public static class EtlConstants
{
    /// <summary>
    /// File Name of the project file
    /// </summary>
    public const string DbtProjectFileName = "dbt_project.yml";
}
