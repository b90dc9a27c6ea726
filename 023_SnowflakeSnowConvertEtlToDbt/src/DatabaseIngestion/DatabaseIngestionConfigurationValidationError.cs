/*
 * Pairs a configuration file path with the validation message reported for it.
 */
namespace Snowflake.SnowConvert.EtlToDbt.DatabaseIngestion;

public sealed record DatabaseIngestionConfigurationValidationError(string FilePath, string Message);
