using Snowflake.SnowConvert.Results;

namespace Snowflake.SnowConvert.Cli.Services.Reports;

/// <summary>
/// Reads a data-validation config file produced by scai and returns the
/// per-dialect table count and total row count.
/// </summary>
public interface IDataValidationConfigFileReader
{
    /// <summary>
    /// Reads <paramref name="configFilePath"/> (YAML) and returns aggregate counts.
    /// </summary>
    /// <param name="configFilePath">Absolute path to the data-validation config file.</param>
    /// <returns>
    /// Success with <see cref="DataValidationConfigData"/> when the file was parsed successfully.
    /// Failure when the file is missing, cannot be read, exceeds the size cap, contains no usable
    /// tables (all rows are malformed), or <c>dataValidationTables</c> is absent.
    /// </returns>
    Result<DataValidationConfigData> ReadConfig(string configFilePath);
}
