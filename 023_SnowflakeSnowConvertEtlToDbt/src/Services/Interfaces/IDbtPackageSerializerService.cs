namespace Snowflake.SnowConvert.EtlToDbt.Services.Interfaces;

/// <summary>
/// Service responsible for serializing DBT packages to output directories.
/// </summary>
public interface IDbtPackageSerializerService
{
    /// <summary>
    /// Serializes all registered DBT packages to their respective output paths.
    /// </summary>
    void SerializePackages(string etlOutputPath);
}
