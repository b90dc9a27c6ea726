/*
 * Writes a dbt package to an output path and returns success as a bool.
 */
namespace Snowflake.SnowConvert.EtlToDbt.Dbt.Writers;

public interface IDbtPackageWriter
{
    bool WritePackage(DbtPackage package, string packageOutputPath);
}
