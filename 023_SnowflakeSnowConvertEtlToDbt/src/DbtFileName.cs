/*
 * Holds the dbt file names of the sources and packages YAML files.
 */
namespace Snowflake.SnowConvert.EtlToDbt;

public static class DbtFileName
{
    public const string SourceYaml = "sources.yml";
    public const string PackagesYaml = "packages.yml";
}
